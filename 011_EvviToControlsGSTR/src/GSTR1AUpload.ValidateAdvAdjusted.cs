/*
 * Checks the advance-adjusted rows and their amendment rows held in DataSource before upload,
 * marking each failing field and row in place and collecting messages through
 * AddErrorToValidationErrorList. Both methods follow the same path. They reset the tab colour,
 * clear every checked row's flags and message, run the checks row by row, and then colour the tabs
 * and group the Syncfusion grid by ctlUploadFlag so flagged rows can be found. Rows whose
 * ctlUploadFlag is "U" are not checked, but they still count toward the duplicate checks. The
 * amendment method adds checks of the original return period against FilingPeriod, and any
 * exception ends a run and is logged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Data.Entity;
using EvviTo.Core;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using Syncfusion.XlsIO;
using System.IO.Compression;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Validation for Advance/Adviance adjusted.
        /// </summary>
        public async Task ValidateAdvAdjusted()
        {
            // Any exception inside, such as from a null ViewMode or a GSTIN shorter than two
            // characters, lands in the catch below, which skips the remaining rows and the tab and
            // grid update.
            try
            {
                // Awaiting the delay gives control back to the caller before the loop starts; in
                // WPF the rest then resumes on the UI context, which the tab and grid changes
                // below need.
                await Task.Delay(100);

                // Set false by any failing check on any row; it alone decides whether the tabs
                // turn red and the grid is grouped.
                bool isvalid = true;
                ///Advance/Adviance adjusted
                TabTxpd.Foreground = System.Windows.Media.Brushes.Black;
                // A null or empty list skips everything below, so the tab keeps the black set
                // above and any grouping left by an earlier run stays on the grid.
                if (DataSource?.taxPaid?.Count > 0)
                {
                    // Rows flagged "U" keep their flags and messages from before and get no new
                    // checks.
                    foreach (var item in DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string error = "";

                        // Every flag goes back to 0 and the message is emptied, so each row shows
                        // only this run's results; a failing check sets its flag to 2 and appends
                        // its message.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.AdvanceAdjustedAmountValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.ctlUploadFlag = "";

                        // When ViewMode contains "Save", ActionFlag is blanked on each checked row
                        // before the checks run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // The count runs over the whole list, including "U" rows and the row
                        // itself, so every member of a set is flagged. For example, two rows with
                        // POS "27", SupplyType "INTER" and Rate 18 give a count of 2, and both are
                        // marked.
                        if (DataSource?.taxPaid?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            error = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                        }

                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            error = "Supply Type Not given. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                        }


                        // This uses the same POS, SupplyType and Rate condition as the duplicate
                        // check above, so each duplicate row also gets RateValidationFlag and a
                        // second message, and adds two entries to the error list.
                        if (DataSource?.taxPaid?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            error = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                        }

                        // An empty POS is reported here, and the two tax-type checks below are
                        // skipped for that row because they need a POS.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            error = "POS Not Given. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                        }
                        else
                        {
                            // POS must equal some Code in SharedLists.StateCodeList by plain
                            // string comparison, so a value that differs in padding or case finds
                            // no match and is flagged.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                error = "POS Not Given or Invalid. ";
                                item.ErrorMessage += error;
                                AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                            }
                        }

                        // A row counts as intra-state when POS matches the first two characters of
                        // GSTIN or SupplyType is "INTRA"; such a row must carry no positive IGST.
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // Example: with a GSTIN starting "27", a row with POS "27" and IGSTAmt
                            // 100 is flagged, as is a row with POS "29", SupplyType "INTRA" and
                            // any positive IGST.
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    error = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += error;
                                    AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                                }
                            }
                        }

                        // A row counts as inter-state when POS differs from the GSTIN prefix or
                        // SupplyType is "INTER". A row can meet both this test and the intra-state
                        // one, for example POS "27" with SupplyType "INTER", and is then checked
                        // both ways.
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType??"") == "INTER")
                            {
                                // The row fails only when CGST and SGST are both positive: CGST 9
                                // with SGST 9 is flagged, while CGST 9 with SGST 0 passes.
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    error = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += error;
                                    AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                                }
                            }
                        }

                        // A null amount makes the lifted comparison false, so null passes along
                        // with zero.
                        if (item?.AdvanceAdjustedAmount < 0)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.AdvanceAdjustedAmountValidationFlag = 2;
                            error = "Invalid Advance Adjusted Amount Amt Value. It must be greater than 0. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, error);
                        }

                    }

                    // The grid is regrouped on ctlUploadFlag so that rows marked "V" gather apart
                    // from the rows that passed ("") and the skipped ones ("U").
                    if (isvalid == false)
                    {
                        TabTxpd.Foreground = System.Windows.Media.Brushes.Red;
                        // This shared tab is set red here and in the amendment check but is never
                        // set back to black in these methods, so an error in either keeps it red.
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Red;

                        sfTxpd.ShowGroupDropArea = true;
                        sfTxpd.AutoExpandGroups = false;
                        // Clearing first keeps repeated runs from stacking a second grouping on
                        // the same column.
                        sfTxpd.GroupColumnDescriptions.Clear();
                        sfTxpd.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        });

                        // With AutoExpandGroups off, only the last group in the view is opened. In
                        // an ascending order of the keys "", "U" and "V", that last group is "V".
                        var expandgroup = sfTxpd.View.Groups[sfTxpd.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfTxpd.ExpandGroup(expandgroup);
                    }
                    else
                    {
                        // With no failures the grouping is removed, so the grid shows the rows
                        // ungrouped again.
                        TabTxpd.Foreground = System.Windows.Media.Brushes.Black;
                        sfTxpd.GroupColumnDescriptions.Clear();
                    }
                }

            }
            catch (Exception e)
            {
                // The exception is logged through ProgressPanel and not rethrown, so a caller
                // awaiting this task sees it complete normally.
                Logger.DBError(e, ProgressPanel);
            }
        }

        /// <summary>
        /// Validation for Adv/Adv Adjusted Amendment.
        /// </summary>
        public async Task ValidateAdvAdjustedAmedment()
        {
            // The try and catch work as in the tax-paid check: an exception, for example from a
            // FilingPeriod that does not parse as a number, stops the loop and is only logged.
            try
            {
                // The short delay gives control back to the caller before the amendment rows are
                // checked.
                await Task.Delay(100);

                // Collects failures across all amendment rows and decides the tab colour and the
                // grouping of sfTxpda.
                bool isvalid = true;
                ///Adv/Adv Adjusted Amendment
                TabTxpdA.Foreground = System.Windows.Media.Brushes.Black;
                // This is the same flow as the tax-paid check, plus validation of the original
                // return period.
                if (DataSource?.taxPaidAmedment?.Count > 0)
                {
                    // As in the tax-paid loop, ctlUploadFlag is cleared before the checks, so a row
                    // flagged "V" by an earlier run that now passes drops out of the invalid group.
                    foreach (var item in DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string error = "";

                        // Besides the tax-paid flags, OriginalMonthValidationFlag is reset, so a
                        // corrected period no longer shows as failed.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.OriginalMonthValidationFlag = 0;
                        item.ctlUploadFlag = "";
                        item.AdvanceAdjustedAmountValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;

                        // As in the tax-paid loop, ActionFlag is blanked on each checked row when
                        // ViewMode contains "Save".
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Duplicates are found by POS, SupplyType and Rate across every amendment
                        // row, including "U" rows; OriginalMonth plays no part, so two rows for
                        // different original periods with the same key are still flagged.
                        if (DataSource?.taxPaidAmedment?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            error = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }

                        // OriginalMonth is read as six characters, MMYYYY. Each failing step of
                        // the nested checks below adds one message, and the later steps are not
                        // reached.
                        if (string.IsNullOrEmpty(item.OriginalMonth))
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            error = "Invalid Original Return Period. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }
                        else
                        {
                            // Only a length of exactly 6 goes on: "32024" and "0320245" fail here
                            // before any parsing.
                            if (item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6)
                            {
                                isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalMonthValidationFlag = 2;
                                error = "Invalid Original Return Period.";
                                item.ErrorMessage += error;
                                AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                            }
                            else
                            {
                                // A non-numeric month or year such as "AB2024" is reported as an
                                // invalid period, so the remaining rows are still validated.
                                if (!short.TryParse(item.OriginalMonth.Substring(0, 2), out short month) || !short.TryParse(item.OriginalMonth.Substring(2, 4), out short year) || month > 12 || month <= 0)
                                {
                                    isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalMonthValidationFlag = 2;
                                    error = "Invalid Original Return Period.";
                                    item.ErrorMessage += error;
                                    AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                                }
                                else
                                {
                                    // The year is the last four characters of both values, so
                                    // FilingPeriod is read as MMYYYY too. An original year later
                                    // than the filing year fails; for example, "012025" fails
                                    // against "032024".
                                    if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) > Convert.ToInt16(FilingPeriod.Substring(2, 4)))
                                    {
                                        isvalid = false;
                                        item.ctlUploadFlag = "V";
                                        item.OriginalMonthValidationFlag = 2;
                                        error = "Invalid Original Return Period.";
                                        item.ErrorMessage += error;
                                        AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                                    }
                                    else
                                    {
                                        // An original year more than one below the filing year
                                        // also fails, so with FilingPeriod "032024" only 2023 and
                                        // 2024 pass: "112023" passes and "112022" fails. Months
                                        // are not compared across the two values.
                                        if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) < Convert.ToInt16(FilingPeriod.Substring(2, 4)) - 1)
                                        {
                                            isvalid = false;
                                            item.ctlUploadFlag = "V";
                                            item.OriginalMonthValidationFlag = 2;
                                            error = "Invalid Original Return Period.";
                                            item.ErrorMessage += error;
                                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                                        }
                                    }
                                }
                            }
                        }

                        // A missing SupplyType is flagged, but the tax-type checks below still
                        // run, treating the null as "".
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            error = "Supply Type Not given. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }

                        // The same key as the duplicate check above, so a duplicate amendment row
                        // also gets RateValidationFlag and a second message.
                        if (DataSource?.taxPaidAmedment?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            error = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }

                        // An empty POS is reported once here, and the IGST and CGST/SGST checks
                        // below skip the row.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            error = "POS Not Given. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }
                        else
                        {
                            // POS must match a Code in SharedLists.StateCodeList exactly; this
                            // message text differs from the one in the tax-paid check.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                error = "POS Not Given / Invalid. ";
                                item.ErrorMessage += error;
                                AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                            }
                        }

                        // Same intra-state rule as the tax-paid rows: POS equal to the first two
                        // characters of GSTIN, or SupplyType "INTRA", forbids a positive IGST.
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    error = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += error;
                                    AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                                }
                            }
                        }

                        // Same inter-state rule: a differing POS or SupplyType "INTER" fails only
                        // when CGST and SGST are both positive.
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTER")
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    error = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += error;
                                    AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                                }
                            }
                        }

                        // As in the tax-paid loop, only negative amounts are flagged.
                        if (item?.AdvanceAdjustedAmount < 0)
                        {
                            isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.AdvanceAdjustedAmountValidationFlag = 2;
                            error = "Invalid Advance Adjusted Amount Amt Value. It must be greater than 0. ";
                            item.ErrorMessage += error;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, error);
                        }
                    }

                    // Grid and tab handling match the tax-paid check but act on sfTxpda and
                    // TabTxpdA, while TabTxpdOrTxpda is shared by both methods.
                    if (isvalid == false)
                    {
                        TabTxpdA.Foreground = System.Windows.Media.Brushes.Red;
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Red;

                        sfTxpda.ShowGroupDropArea = true;
                        sfTxpda.AutoExpandGroups = false;
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfTxpda.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        });

                        // As above, the last group in the view is expanded; in an ascending order
                        // of the "", "U" and "V" keys this is "V".
                        var expandgroup = sfTxpda.View.Groups[sfTxpda.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfTxpda.ExpandGroup(expandgroup);
                    }
                    else
                    {
                        // With every amendment row passing, the tab returns to black and the
                        // grouping is removed, but TabTxpdOrTxpda keeps whatever colour it already
                        // had.
                        TabTxpdA.Foreground = System.Windows.Media.Brushes.Black;
                        sfTxpda.GroupColumnDescriptions.Clear();
                    }
                }

            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so the task completes without rethrowing.
                Logger.DBError(e, ProgressPanel);
            }
        }

    }
}
