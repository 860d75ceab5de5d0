/*
 * Checks the advance-received tax liability rows, and their amendment rows, of a GSTR1 upload
 * control. Each bad row gets validation flags set to 2, an error text built up piece by piece, and
 * an entry in the shared validation error list. Both methods follow the same order: a short
 * awaited delay, a reset of each row's state, a fixed run of independent checks, then tab
 * colouring and grid grouping. The amendment method adds checks on the original return period.
 * Rows already flagged "U" are skipped but still take part in the duplicate counts.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1_Annual_Datagrid_Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Validates DataSource.TaxLiabilities in place and updates the AT tab and the sfAT grid.
        /// Nothing is returned, so callers see the outcome only through row flags, the error list
        /// and tab colours. All checks on a row run even after one fails, so a row can collect
        /// several messages in ErrorMessage.
        /// </summary>
        public async Task ValidateAdvReceived()
        {
            #region ExceptionHandling

            // Starts true and becomes false on any failed check in any row. Its only use is to
            // choose between the red, grouped grid display and the black, ungrouped one.
            bool RetVal;

            try
            {
                // The rest of the method runs after this await, so rows and controls are changed
                // only once the delay has finished.
                await Task.Delay(100);
            #endregion

                    RetVal = true;

                    // Resets the tab colour first, so an empty or null list leaves the tab black.
                    TabAT.Foreground = System.Windows.Media.Brushes.Black;

                    // A null DataSource or a null list makes the comparison false, so the whole
                    // block is skipped and no grid changes are made.
                    if (DataSource?.TaxLiabilities?.Count > 0)
                    {
                        // Rows whose ctlUploadFlag is "U" keep their flags and messages from
                        // before. The duplicate counts below still query the full list, so "U"
                        // rows can make another row count as a duplicate.
                        foreach (Core.Gstr1.TaxLiability item in DataSource?.TaxLiabilities.Where(x=>x.ctlUploadFlag!="U"))
                        {
                            // Every row has all its flags, its message and ctlUploadFlag cleared
                            // first. A row therefore shows only the errors found in this run.
                            string strErrMsg = "";
                            item.ErrorMessage = "";
                            item.ActionFlagValidationFlag = 0;
                            item.AdvanceReceivedAmtValidationFlag = 0;
                            item.CGSTAmtValidationFlag = 0;
                            item.IGSTAmtValidationFlag = 0;
                            item.InvCessAmtValidationFlag = 0;
                            item.POSValidationFlag = 0;
                            item.RateValidationFlag = 0;
                            item.SGSTAmtValidationFlag = 0;
                            item.SupplyTypeValidationFlag = 0;
                            item.ctlUploadFlag = "";
                            // In a view mode containing "Save", the action flag of each validated
                            // row is blanked.
                            if (this.DataSource.ViewMode.Contains("Save"))
                            {
                                item.ActionFlag = "";
                            }
                            // The count includes the row itself, so "> 1" means at least one other
                            // row shares POS, SupplyType and Rate. For example, two rows with POS
                            // "27", SupplyType "INTER" and the same Rate each count 2, and both
                            // are flagged.
                            if ((DataSource?.TaxLiabilities?.Where(x => ((x.POS == item.POS && x.SupplyType == item.SupplyType) && (x.Rate == item.Rate))).Count()) > 1)
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                item.SupplyTypeValidationFlag = 2;
                                strErrMsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                // Each failure adds one error-list entry under the "AdvReceived"
                                // category, keyed by the row's POS. A row failing three checks
                                // adds three entries.
                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                            };

                            if (string.IsNullOrEmpty(item.SupplyType))
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.SupplyTypeValidationFlag = 2;
                                strErrMsg = "Supply Type Not given. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                            };
                            // The condition is the same as in the first duplicate check. A
                            // duplicate row therefore gets both messages, two error-list entries,
                            // and RateValidationFlag as well as SupplyTypeValidationFlag.
                            if ((DataSource?.TaxLiabilities?.Where(x => ((x.POS == item.POS && x.SupplyType == item.SupplyType) && (x.Rate == item.Rate))).Count()) > 1)
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.RateValidationFlag = 2;
                                item.POSValidationFlag = 2;
                                strErrMsg = "Do the Rate wise consolidate entry for same POS. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                            };
                            // An empty POS stops the state-code lookup. The two GST-split checks
                            // below also skip such a row, because each of them tests for a
                            // non-empty POS.
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                strErrMsg = "POS Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                            }
                            else
                            {
                                // POS must match the Code of an entry in SharedLists.StateCodeList
                                // exactly, as a string.
                                if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)).Count() == 0)
                                {
                                    RetVal = false;
                                    item.ctlUploadFlag = "V";
                                    item.POSValidationFlag = 2;
                                    strErrMsg = "POS Not Given or Invalid. ";
                                    item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                    AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                                }
                            }

                            if (!string.IsNullOrEmpty(item.POS))
                            {
                                // A row counts as intra-state when its POS equals the first two
                                // characters of the GSTIN, or when SupplyType is "INTRA". A GSTIN
                                // shorter than two characters makes Substring throw, which ends
                                // the whole method in the catch block.
                                if (item.POS == this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                                {
                                    // A null IGSTAmt is treated as 0, so only a positive IGST
                                    // amount fails on an intra-state row.
                                    if ((item?.IGSTAmt ?? 0) > 0)
                                    {
                                        RetVal = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        strErrMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                        AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(item.POS))
                            {
                                // A row counts as inter-state when its POS differs from the GSTIN
                                // prefix or SupplyType is "INTER". A row whose POS matches the
                                // prefix but is marked "INTER" passes both tests and is checked by
                                // both rules.
                                if (item.POS != this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTER")
                                {
                                    // The row fails only when both CGST and SGST are positive. A
                                    // row with CGST 50 and SGST 0 passes this check.
                                    if (((item?.CGSTAmt ?? 0) > 0) && ((item?.SGSTAmt ?? 0) > 0))
                                    {
                                        RetVal = false;
                                        item.ctlUploadFlag = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        strErrMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                        AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                                    }
                                }
                            }
                            // Only a negative amount fails here. Zero and null, treated as 0, both
                            // pass, whatever the message text says.
                            if ((item?.AdvanceReceivedAmt ?? 0) < 0)
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.AdvanceReceivedAmtValidationFlag = 2;
                                strErrMsg = "Invalid Advance Received Amt Value. It must be greater than 0. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, strErrMsg, "", "", 0);
                            }
                        }
                        // RetVal is false if at least one non-"U" row failed. Then both the AT tab
                        // and the combined AT/ATA tab turn red.
                        if (RetVal == false)
                        {
                            TabAT.Foreground = System.Windows.Media.Brushes.Red;
                            TabATorATA.Foreground = System.Windows.Media.Brushes.Red;
                            sfAT.ShowGroupDropArea = true;
                            sfAT.AutoExpandGroups = false;
                            // Clearing first means repeated runs never stack a second
                            // ctlUploadFlag grouping on top of the first.
                            sfAT.GroupColumnDescriptions.Clear();
                            sfAT.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            Group rlt = null;
                            // Takes the last group in the view and expands it. If the grouping
                            // produced no groups, the index becomes -1 and the resulting exception
                            // is logged by the catch block.
                            rlt = (sfAT.View.Groups[sfAT.View.Groups.Count - 1] as Group);
                            sfAT.ExpandGroup(rlt);
                        }
                        else
                        {
                            // When all rows pass, only the AT tab is reset to black. TabATorATA
                            // keeps the colour it already had.
                            TabAT.Foreground = System.Windows.Media.Brushes.Black;
                            sfAT.GroupColumnDescriptions.Clear();
                        }
                    }
                #region ExceptionHandling
            }
            catch (Exception ex)
            {
                // Any exception, for example from Substring, is logged together with
                // ProgressPanel. The rows not yet checked and the tab and grid updates are
                // skipped.
                Logger.DBError(ex, ProgressPanel);
            }
                ;
        }
        #endregion

        /// <summary>
        /// Validates DataSource.TaxLiabilitiesAmedment with the same checks as ValidateAdvReceived,
        /// plus checks on OriginalMonth. Results go to the ATA tab and the sfATA grid, and errors
        /// are logged under the "AdvReceivedAmedment" category.
        /// </summary>
        public async Task ValidateAdvReceivedAmedment()
        {
            #region ExceptionHandling
            bool RetVal;
            try
            {
                await Task.Delay(100);
                #endregion

                // As in ValidateAdvReceived, RetVal is local and only picks the tab and grid
                // display once the loop ends.
                RetVal = true;

                TabATA.Foreground = System.Windows.Media.Brushes.Black;

                // A null DataSource or amendment list skips validation, and TabATA stays black.
                if (DataSource?.TaxLiabilitiesAmedment?.Count > 0)
                {
                    // As in the base method, this loop clears ctlUploadFlag, so a row is grouped
                    // as "V" only if this run finds an error in it.
                    foreach (Core.Gstr1.TaxLiabilityAmedment item in DataSource?.TaxLiabilitiesAmedment.Where(x=>x.ctlUploadFlag!="U"))
                    {
                        string strErrMsg = "";
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.AdvanceReceivedAmtValidationFlag = 0;
                        item.OriginalMonthValidationFlag = 0;
                        item.ctlUploadFlag = "";
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        if (this.DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // As in the base method, the row counts itself, so two amendment rows with
                        // equal POS, SupplyType and Rate are both flagged here and again in the
                        // rate-wise check further down.
                        if ((DataSource?.TaxLiabilitiesAmedment?.Where(x => ((x.POS == item.POS && x.SupplyType == item.SupplyType) && (x.Rate == item.Rate))).Count()) > 1)
                        {
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            strErrMsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        };
                        // OriginalMonth is read as MMYYYY, and the branches form a chain, so at
                        // most one period error is added per row. For example, with FilingPeriod
                        // "032024", "112023" passes, "132023" fails on the month, "012025" fails
                        // as too late, and "122022" fails as too early.
                        if (string.IsNullOrEmpty(item.OriginalMonth))
                        {
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            strErrMsg = "Invalid Original Return Period ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        else if (item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6 || !item.OriginalMonth.All(c => c >= '0' && c <= '9'))
                        {
                            // Reached when OriginalMonth is not exactly six characters, or
                            // contains a character outside '0' to '9'. Because of this branch, the
                            // Convert.ToInt16 calls in the later branches only ever parse digit
                            // strings.
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            strErrMsg = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) > 12 || Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) <= 0)
                        {
                            // Reached when the first two digits are 00 or above 12, so the month
                            // must be in the range 1 to 12.
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            strErrMsg = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) > Convert.ToInt16(this.FilingPeriod.Substring(2, 4)))
                        {
                            // Reached when the year in characters 2 to 5 is later than
                            // FilingPeriod's year. Only the years are compared, so a later month
                            // in the same year, such as "122024" against "032024", still passes. A
                            // FilingPeriod shorter than six characters makes Substring throw into
                            // the catch block.
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            strErrMsg = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) < (Convert.ToInt16(this.FilingPeriod.Substring(2, 4)) - 1))
                        {
                            // Reached when the year is more than one year before the filing year.
                            // For a filing year of 2024, 2023 is allowed but 2022 fails.
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            strErrMsg = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            strErrMsg = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        };
                        // This repeats the earlier duplicate condition, so a duplicate row also
                        // gets RateValidationFlag and a second message.
                        if ((DataSource?.TaxLiabilitiesAmedment?.Where(x => ((x.POS == item.POS && x.SupplyType == item.SupplyType) && (x.Rate == item.Rate))).Count()) > 1)
                        {
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            strErrMsg = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        };
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            RetVal = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            strErrMsg = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                        }
                        else
                        {
                            // This is the same exact Code lookup in SharedLists.StateCodeList as
                            // in the base method, only with different message text.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)).Count() == 0)
                            {
                                RetVal = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                strErrMsg = "Invalid POS / Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                            }
                        }
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // This is the same intra-state rule as the base method: POS equal to
                            // the GSTIN's first two characters, or SupplyType "INTRA". A positive
                            // IGSTAmt is rejected.
                            if (item.POS == this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    RetVal = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    strErrMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                    AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // This is the same inter-state rule as the base method. The row fails
                            // only when both CGSTAmt and SGSTAmt are positive.
                            if (item.POS != this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTER")
                            {
                                if (((item?.CGSTAmt ?? 0) > 0) && ((item?.SGSTAmt ?? 0) > 0))
                                {
                                    RetVal = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    strErrMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                    AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, strErrMsg, "", "", 0);
                                }
                            }
                        }
                    }
                    // On failure, the ATA and combined tabs turn red, and sfATA is regrouped by
                    // ctlUploadFlag with its last group expanded. As in the base method, an empty
                    // group list ends in the catch block.
                    if (RetVal == false)
                    {
                        TabATA.Foreground = System.Windows.Media.Brushes.Red;
                        TabATorATA.Foreground = System.Windows.Media.Brushes.Red;
                        sfATA.ShowGroupDropArea = true;
                        sfATA.AutoExpandGroups = false;
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group rlt = null;
                        rlt = (sfATA.View.Groups[sfATA.View.Groups.Count - 1] as Group);
                        sfATA.ExpandGroup(rlt);
                    }
                    else
                    {
                        // Only TabATA is reset here. TabATorATA may stay red from a failed AT
                        // validation.
                        TabATA.Foreground = System.Windows.Media.Brushes.Black;
                        sfATA.GroupColumnDescriptions.Clear();
                    }
                }
                #region ExceptionHandling
            }
            catch (Exception ex)
            {
                // Logs the exception with ProgressPanel. Any rows not yet validated keep their
                // previous flags, and the grid is left as it was.
                Logger.DBError(ex, ProgressPanel);
            }
                ;
        }
        #endregion
    }
}
