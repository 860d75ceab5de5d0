/*
 * Validates the adjusted-advance rows and their amendment rows of a GSTR-4 upload, and switches
 * the invoice, unregistered-purchase and import grids between error-only and full views. Each
 * validator walks the rows not flagged "U" and resets their field flags and message. It then runs
 * duplicate, missing-value, state-code and tax-head checks. A failing check sets the field flags
 * to 2, marks the row "V", appends to its ErrorMessage and records an ErrorModel through
 * AddErrorToValidationErrorList, which numbers errors with the shared ErrorSNo counter. The filter
 * buttons rely on those "V" marks and warn when blnDataValidationCompleted is still false.
 */
#region Imports

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data;
using Syncfusion.SfSkinManager;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using GroupColumnDescription = Syncfusion.UI.Xaml.Grid.GroupColumnDescription;
using MessageBox = System.Windows.MessageBox;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Validates DataSource.AdvanceAdjusted row by row. It then colours TabAtadj and regroups
        /// the sfAdadj grid by ctlUploadFlag according to whether any row failed. Being async void,
        /// callers cannot await it or see its exceptions, so every failure is handled by the catch
        /// below.
        /// </summary>
        public async void ValidateAtadj()
        {
            try
                {
                    // Yields to the caller first; the validation itself runs after the delay, on
                    // the captured context when started from the UI thread.
                    await Task.Delay(100);


                    #region Local Validation Variables
                    // Becomes false as soon as any check fails on any row and is never set back to
                    // true, so a single bad row turns the whole tab red.
                    bool blnAtAdjValid = true;

                    #endregion Local Validation Variables


                    #region Begin Actual ATADJ Validation

                    #region initialization       

                    // A null or empty list skips everything, including the tab colour and
                    // grouping, so they keep whatever state a previous run left.
                    if (DataSource.AdvanceAdjusted?.Count > 0)
                    {
                        // Rows flagged "U" are neither reset nor checked, but they are still
                        // counted by the duplicate checks below. Rows marked "V" by an earlier run
                        // are revalidated from scratch.
                        foreach (var item in DataSource.AdvanceAdjusted.Where(x =>x.ctlUploadFlag != "U"))
                        {
                            // Holds the message of the most recent failing check, so the same text
                            // goes both to the row and to the shared error list.
                            string ValidationError="";
                            // Resets every field flag before the checks, so a flag of 2 afterwards
                            // always comes from this run.
                            item.ErrorMessage = "";
                            item.ActionFlagValidationFlag = 0;
                            item.CGSTAmtValidationFlag = 0;
                            item.IGSTAmtValidationFlag = 0;
                            item.InvCessAmtValidationFlag = 0;
                            item.POSValidationFlag = 0;
                            item.RateValidationFlag = 0;
                            item.SGSTAmtValidationFlag = 0;
                            item.SupplyTypeValidationFlag = 0;

                            // A row that passes every check ends with an empty ctlUploadFlag. Any
                            // failure overwrites it with "V", which the grouping and the
                            // error-filter buttons key on.
                            item.ctlUploadFlag = "";


                            // In a view mode containing "Save", ActionFlag is blanked on every row
                            // that is validated.
                            if (DataSource.ViewMode.Contains("Save"))
                                item.ActionFlag = "";




                            #region Check for POS and SupplyType Duplicate

                               // Counts the rows across the whole list, including the current one,
                               // that share POS, SupplyType and Rate, so more than one means a
                               // real duplicate. For example, two rows with POS "27", SupplyType
                               // "INTRA" and Rate 18 each give a count of 2 and are both flagged.
                               if ((DataSource?.AdvanceAdjusted?.Where(x =>
                                    x.POS == item.POS &&
                                    x.SupplyType == item.SupplyType &&
                                    x.Rate == item.Rate
                                )?.Count() ?? 0) > 1)
                               {
                                   blnAtAdjValid               = false;
                                   item.ctlUploadFlag          = "V";
                                   item.POSValidationFlag      = 2;
                                   item.SupplyTypeValidationFlag = 2;
                                   ValidationError             = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                                   item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                   // Empty GSTIN and InvNoteNo are passed because these rows carry
                                   // neither; the POS identifies the row in the error list.
                                   AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                               }

                            #endregion



                            #region Check for SupplyType validity

                                // Null and empty strings both count as missing. Whitespace-only
                                // text passes this check.
                                if (string.IsNullOrEmpty(item.SupplyType))
                                {
                                    blnAtAdjValid               = false;
                                    item.ctlUploadFlag          = "V";
                                    item.SupplyTypeValidationFlag = 2;
                                    ValidationError             = "SupplyType is not given. ";
                                    item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                }
                             

                            #endregion


                            #region Check for POS and Rate Duplicate

                                // Uses the same POS, SupplyType and Rate predicate as the earlier
                                // duplicate check, so a duplicated row always gets both messages.
                                // Its ErrorMessage then starts with the "Duplicate POS" text
                                // followed by this one, and two list entries are recorded.
                                if ((DataSource?.AdvanceAdjusted?.Where(x =>
                                         x.POS == item.POS &&
                                         x.SupplyType == item.SupplyType &&
                                         x.Rate == item.Rate
                                     )?.Count() ?? 0) > 1)
                                {
                                    blnAtAdjValid               = false;
                                    item.ctlUploadFlag          = "V";
                                    item.RateValidationFlag      = 2;
                                    item.POSValidationFlag       = 2;
                                    ValidationError             = "Do the Rate wise consolidate entry for same POS. ";
                                    item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                }

                            #endregion



                            #region Check for POS validity

                                // A missing POS gets only this message. The state-list lookup in
                                // the else branch runs only when a POS is present, and the
                                // tax-head checks below are skipped for it.
                                if (string.IsNullOrEmpty(item.POS))
                                {
                                    blnAtAdjValid               = false;
                                    item.ctlUploadFlag          = "V";
                                    item.POSValidationFlag      = 2;
                                    ValidationError             = "Place of supply is not given. ";
                                    item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                }
                                else
                                {


                                    // Matches POS against the state codes by exact string
                                    // equality, so the code must match in case and padding. Any
                                    // value not in SharedLists.StateCodeList is rejected.
                                    if (SharedLists.StateCodeList.Where(x => x.Code == item.POS)
                                            .Count() == 0)
                                        {
                                            blnAtAdjValid               = false;
                                            item.ctlUploadFlag          = "V";
                                            item.POSValidationFlag      = 2;
                                            ValidationError             = "Invalid Place of supply Or not given. ";
                                            item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                            AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                        }

                                }

                            #endregion


                            #region Check for POS aginst IGST invalid 

                                // Without a POS there is no way to tell intra-state from
                                // inter-state supply, so the tax-head checks are skipped.
                                if (!string.IsNullOrEmpty(item.POS))
                                {
                                    // The supply counts as intra-state when POS equals the first
                                    // two characters of GSTIN or SupplyType is "INTRA". In that
                                    // case any positive IGST is an error. Example: GSTIN beginning
                                    // "27", POS "27", IGSTAmt 500 → flagged. A GSTIN shorter than
                                    // two characters makes Substring throw, which ends the run in
                                    // the catch.
                                    if ((item.POS == GSTIN.Substring(0, 2) ||
                                         (item?.SupplyType       ?? "") == "INTRA") &&
                                        (item?.IGSTAmt ?? 0)        > 0)
                                    {
                                        blnAtAdjValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        ValidationError = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + ValidationError;
                                        AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                    }
                                }

                                #endregion


                            #region Check for POS against SGST and CGST

                                // The supply counts as inter-state when POS differs from the
                                // GSTIN's first two characters or SupplyType is "INTER". The row
                                // is flagged only when both CGST and SGST are positive. Example:
                                // POS "29" with CGST 9 and SGST 9 → flagged; CGST 9 and SGST 0 →
                                // passes.
                                if (!string.IsNullOrEmpty(item.POS))
                                    if (item.POS != GSTIN.Substring(0, 2) ||
                                        (item?.SupplyType ?? "") == "INTER")
                                        if ((item?.CGSTAmt ?? 0) > 0 &&
                                            (item?.SGSTAmt ?? 0) > 0)
                                        {
                                            blnAtAdjValid = false;
                                            item.ctlUploadFlag = "V";
                                            item.CGSTAmtValidationFlag = 2;
                                            item.SGSTAmtValidationFlag = 2;
                                            ValidationError = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                                            AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                        }

#endregion


                        }

                        // Decided once after all rows are checked.
                        if (!blnAtAdjValid)
                        {
                            TabAtadj.Foreground = System.Windows.Media.Brushes.Red;

                            #region modidfying Groups for display

                            // Lets the user regroup the grid. With auto-expansion off, groups
                            // start collapsed except the one expanded below.
                            sfAdadj.ShowGroupDropArea = true;
                            sfAdadj.AutoExpandGroups  = false;

                            // Clearing first leaves ctlUploadFlag as the only grouping, even when
                            // validation runs again.
                            sfAdadj.GroupColumnDescriptions.Clear();
                            sfAdadj.GroupColumnDescriptions.Add(new GroupColumnDescription()
                            {
                                ColumnName = "ctlUploadFlag"
                            });


                            Group group = null;
                            // Expands the last group in the view. If the view has no groups, the
                            // index -1 throws and the catch logs it.
                            group = sfAdadj.View.Groups[sfAdadj.View.Groups.Count - 1] as Group;
                            sfAdadj.ExpandGroup(group);

                            #endregion
                        }
                        else
                        {
                            // A clean run restores the black header and removes the grouping. It
                            // leaves ShowGroupDropArea and any filters as they were.
                            TabAtadj.Foreground = System.Windows.Media.Brushes.Black;
                            sfAdadj.GroupColumnDescriptions.Clear();

                        }
                    }



                    #endregion

                    #endregion Begin Actual ATADJ Validation
                }
            catch (Exception ex)
            {
                // An exception stops the loop part-way. Rows already processed keep their new
                // flags, and the remaining rows keep their old ones.
                Logger.DBError(ex, ProgressPanel);
            }

        }



        /// <summary>
        /// Runs the same checks as ValidateAtadj over the amendment rows. It also resets
        /// OriginalMonthValidationFlag. The duplicate counts here are taken over
        /// DataSource.AdvanceAdjustedAmedment, and errors are recorded under section "ATADJ".
        /// </summary>
        public async void ValidateAtAadj()
        {
            try
                {
                    // Same deferral as in ValidateAtadj; the amendment checks run after this
                    // delay.
                    await Task.Delay(100);


                    #region Local Validation Variables

                    // Set false by any failing amendment row and never reset during the run.
                    bool blnAtAmendmentValid = true;

                    #endregion Local Validation Variables


                    #region Begin Actual ATADJ Validation

                    #region initialization       
                    
                    // Nothing happens for a null or empty amendment list, including the tab and
                    // grid state.
                    if (DataSource.AdvanceAdjustedAmedment?.Count > 0)
                    {

                        // Rows flagged "U" are skipped here too, yet the duplicate counts below
                        // still include them.
                        foreach (var item in DataSource.AdvanceAdjustedAmedment.Where(x => x.ctlUploadFlag != "U"))
                        {
                            string ValidationError = "";
                            item.ErrorMessage = "";
                            // This flag is only cleared. None of the checks in this method sets
                            // it.
                            item.OriginalMonthValidationFlag = 0;
                            item.ActionFlagValidationFlag = 0;
                            item.CGSTAmtValidationFlag = 0;
                            item.IGSTAmtValidationFlag = 0;
                            item.InvCessAmtValidationFlag = 0;
                            item.POSValidationFlag = 0;
                            item.RateValidationFlag = 0;
                            item.SGSTAmtValidationFlag = 0;
                            item.SupplyTypeValidationFlag = 0;

                            // Cleared so that only a failure in this run can mark the row "V".
                            item.ctlUploadFlag = "";


                            // Blanks ActionFlag on amendment rows in a "Save" view mode, as for
                            // the adjusted rows.
                            if (DataSource.ViewMode.Contains("Save"))
                                item.ActionFlag = "";




                            #region Check for POS and SupplyType Duplicate

                            // The count includes the current row, so a value above one means
                            // another amendment row shares its POS, SupplyType and Rate.
                            if ((DataSource?.AdvanceAdjustedAmedment?.Where(x =>
                                    x.POS        == item.POS &&
                                    x.SupplyType == item.SupplyType &&
                                    x.Rate       == item.Rate
                                )?.Count() ?? 0) > 1)
                            {
                                blnAtAmendmentValid         = false;
                                item.ctlUploadFlag          = "V";
                                item.POSValidationFlag      = 2;
                                item.SupplyTypeValidationFlag = 2;
                                ValidationError             = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                                item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                            }

                            #endregion



                            #region Check for SupplyType validity

                            // Only null or empty counts as missing.
                            if (string.IsNullOrEmpty(item.SupplyType))
                            {
                                blnAtAmendmentValid         = false;
                                item.ctlUploadFlag          = "V";
                                item.SupplyTypeValidationFlag = 2;
                                ValidationError             = "SupplyType is not given. ";
                                item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                            }


                            #endregion


                            #region Check for POS and Rate Duplicate

                            // The predicate is the same as in the first duplicate check, so both
                            // messages are added together for a duplicated amendment row.
                            if ((DataSource?.AdvanceAdjustedAmedment?.Where(x =>
                                     x.POS        == item.POS &&
                                     x.SupplyType == item.SupplyType &&
                                     x.Rate       == item.Rate
                                 )?.Count() ?? 0) > 1)
                            {
                                blnAtAmendmentValid         = false;
                                item.ctlUploadFlag          = "V";
                                item.RateValidationFlag     = 2;
                                item.POSValidationFlag      = 2;
                                ValidationError             = "Do the Rate wise consolidate entry for same POS. ";
                                item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                            }

                            #endregion



                            #region Check for POS validity

                            // A missing POS skips the state-list lookup and both tax-head checks.
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                blnAtAmendmentValid         = false;
                                item.ctlUploadFlag          = "V";
                                item.POSValidationFlag      = 2;
                                ValidationError             = "Place of supply is not given. ";
                                item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                            }
                            else
                            {


                                // Exact string match against SharedLists.StateCodeList codes.
                                if (SharedLists.StateCodeList.Where(x => x.Code == item.POS)
                                        .Count() == 0)
                                {
                                    blnAtAmendmentValid         = false;
                                    item.ctlUploadFlag          = "V";
                                    item.POSValidationFlag      = 2;
                                    ValidationError             = "Invalid Place of supply Or not given. ";
                                    item.ErrorMessage           = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                }

                            }

                            #endregion


                            #region Check for POS aginst IGST invalid 

                            if (!string.IsNullOrEmpty(item.POS))
                            {
                                // Intra-state by POS match with the GSTIN's first two characters
                                // or by SupplyType "INTRA". Any IGST above zero fails, e.g. POS
                                // equal to that prefix with IGSTAmt 100.
                                if ((item.POS == GSTIN.Substring(0, 2) ||
                                     (item?.SupplyType ?? "") == "INTRA") &&
                                    (item?.IGSTAmt ?? 0) > 0)
                                {
                                    blnAtAmendmentValid        = false;
                                    item.ctlUploadFlag         = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    ValidationError            = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage          = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                }
                            }

                            #endregion


                            #region Check for POS against SGST and CGST

                            // Inter-state by a different POS or SupplyType "INTER". It fails only
                            // when CGST and SGST are both above zero.
                            if (!string.IsNullOrEmpty(item.POS))
                                if (item.POS          != GSTIN.Substring(0, 2) ||
                                    (item?.SupplyType ?? "") == "INTER")
                                    if ((item?.CGSTAmt ?? 0) > 0 &&
                                        (item?.SGSTAmt ?? 0) > 0)
                                    {
                                        blnAtAmendmentValid        = false;
                                        item.ctlUploadFlag         = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        ValidationError            = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage          = item.ErrorMessage + ValidationError;
                                        AddErrorToValidationErrorList("ATADJ", "", "", item.POS, ValidationError);
                                    }

                            #endregion



                        }

                        // The result is shown on the amendment tab and grid; the adjusted-advance
                        // tab and grid keep their own colour and grouping.
                        if (!blnAtAmendmentValid)
                        {
                            // Only the amendment tab and sfATAadj are changed here.
                            TabAtAadj.Foreground = System.Windows.Media.Brushes.Red;

                            #region modidfying Groups for display

                            sfATAadj.ShowGroupDropArea = true;
                            sfATAadj.AutoExpandGroups = false;

                            // Replaces any earlier grouping with the single ctlUploadFlag
                            // grouping.
                            sfATAadj.GroupColumnDescriptions.Clear();
                            sfATAadj.GroupColumnDescriptions.Add(new GroupColumnDescription()
                            {
                                ColumnName = "ctlUploadFlag"
                            });


                            Group group = null;
                            // Expands only the last group; an empty group list throws and is
                            // logged by the catch.
                            group = sfATAadj.View.Groups[sfATAadj.View.Groups.Count - 1] as Group;
                            sfATAadj.ExpandGroup(group);

                            #endregion
                        }
                        else
                        {
                            // A clean amendment run removes the grouping and restores the black
                            // header.
                            TabAtAadj.Foreground = System.Windows.Media.Brushes.Black;
                            sfATAadj.GroupColumnDescriptions.Clear();

                        }
                    }



                    #endregion

                    #endregion Begin Actual ATADJ Validation
                }
            catch (Exception ex)
            {
                // Rows after the failing one keep the flags from a previous run.
                Logger.DBError(ex, ProgressPanel);
            }

        }


        /// <summary>
        /// Appends one ErrorModel to ValidationErrorList and advances the ErrorSNo counter shared
        /// by every caller. Entries therefore stay numbered in the order the checks fail, across
        /// sections.
        /// </summary>
        public void AddErrorToValidationErrorList(
            string SectionName,
            string ErrorGSTIN, 
            string InvNoteNo,
            string POS,
            string ValidationError
            )
        {

            ErrorModel Error =new ErrorModel();
            Error.GSTIN           = ErrorGSTIN;
            Error.InvNoteNo       = InvNoteNo;
            Error.POS             = POS;
            Error.SectionName     = SectionName;
            // Takes the counter before it is advanced, so with ErrorSNo at 5 this entry gets 5 and
            // the next gets 6.
            Error.SNo             = ErrorSNo;
            Error.ValidationError = ValidationError;

            ValidationErrorList.Add(Error);

            // The increment has no upper bound and no reset, so numbering continues from wherever
            // ErrorSNo stood before this call.
            ErrorSNo = ErrorSNo + 1;
        }





        /// <summary>
        /// Filters the B2B invoice grid to rows whose ctlUploadFlag equals "V", meaning rows that
        /// failed validation.
        /// </summary>
        private async void btnB2BErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The message only informs the user. The filter is applied afterwards even when
                // validation has not completed, in which case it may show no rows.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Removes any grouping, such as a ctlUploadFlag grouping, and every existing
                // filter before adding the single "V" predicate, so predicates do not pile up on
                // repeated clicks.
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();

                sfb2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                // The view is refreshed so the new predicate takes effect on the displayed rows.
                sfb2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every B2B invoice row again by dropping grouping and filters. The ctlUploadFlag
        /// values themselves are left untouched.
        /// </summary>
        private async void btnB2BAllRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                sfb2binv.GroupColumnDescriptions.Clear();

                sfb2binv.ClearFilters();
                sfb2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Same error-only filter as the B2B button, applied to the amended invoice grid sfb2bainv.
        /// </summary>
        private async void btnB2BAErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();

                sfb2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                sfb2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full, ungrouped view of sfb2bainv.
        /// </summary>
        private async void btnB2BAAllRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                sfb2bainv.GroupColumnDescriptions.Clear();

                sfb2bainv.ClearFilters();
                sfb2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the "V" filter to sfb2bur after the same validation-state warning.
        /// </summary>
        private async void btnB2BURErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfb2bur.GroupColumnDescriptions.Clear();
                sfb2bur.ClearFilters();

                sfb2bur.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                sfb2bur.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfb2bur so all rows show.
        /// </summary>
        private async void btnB2BURAllRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                sfb2bur.GroupColumnDescriptions.Clear();

                sfb2bur.ClearFilters();
                sfb2bur.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for sfb2bura. As in the other handlers, the warning does not stop the
        /// filtering.
        /// </summary>
        private async void btnB2BURAErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfb2bura.GroupColumnDescriptions.Clear();
                sfb2bura.ClearFilters();

                sfb2bura.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                sfb2bura.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Full, ungrouped view for sfb2bura.
        /// </summary>
        private async void btnB2BURAAllRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                sfb2bura.GroupColumnDescriptions.Clear();

                sfb2bura.ClearFilters();
                sfb2bura.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for the import grid sfimps, with the filters cleared before the "V"
        /// predicate is added.
        /// </summary>
        private async void btnIMPSErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfimps.GroupColumnDescriptions.Clear();

                sfimps.ClearFilters();
                sfimps.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                sfimps.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Removes grouping and filters from sfimps.
        /// </summary>
        private async void btnIMPSAllRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                sfimps.GroupColumnDescriptions.Clear();

                sfimps.ClearFilters();
                sfimps.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for sfimpsa. It keys on the same ctlUploadFlag value "V" that the
        /// validators write.
        /// </summary>
        private async void btnIMPSAErrorRecord_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfimpsa.GroupColumnDescriptions.Clear();
                sfimpsa.ClearFilters();

                sfimpsa.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });
                sfimpsa.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
