/*
 * Validates the advance-adjusted (tax paid) rows and their amendment rows of the GSTR1Upload
 * control before upload, one method per list. Each method skips rows flagged "U", clears each
 * remaining row's error text and per-field flags, then re-checks duplicates, place of supply,
 * supply type and amounts, and the original return period for amendments. Each failing row gets
 * ctlUploadFlag "V", the failing field flags set to 2, an appended ErrorMessage, and an entry
 * added through AddErrorToValidationErrorList. At the end the matching tab turns red and the
 * Syncfusion grid is grouped by ctlUploadFlag with the last group expanded; on success the tab
 * turns black and grouping is removed. Any exception is logged through Logger.DBError instead of
 * being rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GenerateUDIN;
using Microsoft.Win32;
using NLog;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Syncfusion.Pdf;
using System.Threading.Tasks;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System.Xml.Serialization;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Validates DataSource.taxPaid against the GSTIN's state code (the first two characters of
        /// GSTIN) and SharedLists.StateCodeList, and writes the results onto the rows and the
        /// sfTxpd grid and TabTxpd tab. With an empty or null list the loop is skipped, and the
        /// grid and TabTxpdOrTxpda are left unchanged.
        /// </summary>
        public async Task ValidateAdvAdjusted()
        {
            try
            {
                // Awaiting here returns control to the caller before validation starts; the rest
                // of the method then runs as a continuation on the caller's context, which the
                // grid and tab updates below need.
                await Task.Delay(100);
                // Starts true and only ever switches to false, so one failing check on any row
                // makes the whole pass fail.
                bool validationStatus = true;
                TabTxpd.Foreground = Brushes.Black;
                if (DataSource?.taxPaid?.Count > 0)
                {
                    // Only non-"U" rows are re-validated, but the duplicate counts below look at
                    // the whole list, so a new row that matches a "U" row is still reported as a
                    // duplicate.
                    foreach (var item in DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var errMes = "";
                        // Every flag and the message are cleared first so each pass reflects only
                        // the current data; a row that failed before and is now valid ends with an
                        // empty ctlUploadFlag.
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
                        //ActionFlag
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            // In a view mode containing "Save", the action flag of every
                            // re-validated row is blanked, whether or not the row later passes.
                            item.ActionFlag = "";
                        }

                        // Duplicate POS Entry
                        if ((DataSource?.taxPaid?.Where(x => x.POS == item.POS
                                && x.SupplyType == item.SupplyType
                                && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // The count includes the row itself, hence "> 1". Rows compare POS,
                            // SupplyType and Rate with ==, so two rows with null POS and the same
                            // type and rate also count as duplicates. Example: two rows with POS
                            // "27", INTRA, rate 18 both get this message.
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errMes = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }

                        //SupplyType
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errMes = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }

                        // Duplicate POS and Rate Entry
                        if ((DataSource?.taxPaid?.Where(x => x.POS == item.POS
                            && x.SupplyType == item.SupplyType
                            && x.Rate == item.Rate)?
                            .Count() ?? 0) > 1)
                        {
                            // Same condition as the duplicate check above but with different flags
                            // and text, so a duplicated row always carries both messages and has
                            // POS, SupplyType and Rate flags all set to 2.
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            errMes = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }

                        //POS
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errMes = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if ((SharedLists.StateCodeList?.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                        {
                            // Only reached for a non-empty POS. The code must match a Code in
                            // StateCodeList exactly; if that list is null the count falls back to
                            // 0 and every POS is reported invalid.
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errMes = "POS Not Given or Invalid. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }

                        // CGST and SGST Amount validation 
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // Intra-state rows either have a POS equal to the GSTIN's first two
                            // characters or are typed "INTRA"; they must not carry IGST. If GSTIN
                            // is shorter than two characters, Substring throws and the catch below
                            // ends the whole pass mid-loop.
                            if (item.POS == GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    validationStatus = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errMes = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errMes;
                                    AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // This check is independent of the intra-state one, so a row can
                            // satisfy both. Example: GSTIN starting "27", POS "27", SupplyType
                            // "INTER" is checked for IGST above and for CGST/SGST here.
                            if (item.POS != GSTIN.Substring(0, 2) || item?.SupplyType == "INTER")
                            {
                                // Fails only when CGST and SGST are both above zero; a row with
                                // only one of them set passes this check.
                                if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                                {
                                    validationStatus = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errMes = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errMes;
                                    AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                                }
                            }
                        }

                        // Advance AdjustedAmount
                        if ((item?.AdvanceAdjustedAmount ?? 0) < 0)
                        {
                            // Only negative amounts fail; zero and null pass despite the message
                            // text.
                            validationStatus = false;
                            item.ctlUploadFlag = "V";
                            item.AdvanceAdjustedAmountValidationFlag = 2;
                            errMes = "Invalid Advance Adjusted Amount Amt Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjusted", "", "", item.POS, errMes, "", "", 0);
                        }
                    }
                    // Expand All Group

                    if (!validationStatus)
                    {
                        // TabTxpdOrTxpda is turned red here but is not reset to black on success,
                        // because the other method may have failed for the amendment list.
                        TabTxpd.Foreground = Brushes.Red;
                        TabTxpdOrTxpda.Foreground = Brushes.Red;
                        sfTxpd.ShowGroupDropArea = true;
                        sfTxpd.AutoExpandGroups = false;
                        sfTxpd.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag separates rows into "", "U" and "V" groups so
                        // failing rows are kept together.
                        sfTxpd.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Takes the last group in the view and expands it, relying on the "V"
                        // group being last; with no groups in the view the index is -1 and the
                        // catch below handles the exception.
                        group = sfTxpd.View.Groups[sfTxpd.View.Groups.Count - 1] as Group;
                        sfTxpd.ExpandGroup(group);
                    }
                    else
                    {
                        // Collapse the Group After Validation is success
                        TabTxpd.Foreground = Brushes.Black;
                        // Removing the group descriptions puts the grid back to its flat,
                        // ungrouped view once every row passes.
                        sfTxpd.GroupColumnDescriptions.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged with the progress panel rather than rethrown, so callers
                // awaiting this task never see a failure; the row flags may then be only partly
                // updated.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Runs the same checks as ValidateAdvAdjusted against DataSource.taxPaidAmedment, plus an
        /// original return period check, and reports through sfTxpda and TabTxpdA. Errors are
        /// listed under "AdvAdjustedAmedment" instead of "AdvAdjusted".
        /// </summary>
        public async Task ValidateAdvAdjustedAmedment()
        {
            try
            {
                // As in the first method, the await lets the caller continue before the checks run
                // on the resumed context.
                await Task.Delay(100);
                // The opposite sense of validationStatus in the first method: starts false and any
                // failing check sets it true.
                bool validationFailed = false;
                TabTxpdA.Foreground = Brushes.Black;
                if (DataSource?.taxPaidAmedment?.Count > 0)
                {
                    // Rows flagged "U" are skipped. As in the first method, ctlUploadFlag is reset
                    // here, so only rows failing this pass end up flagged "V".
                    foreach (var item in DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // OriginalMonthValidationFlag is also reset here, since amendment rows
                        // carry the extra period field.
                        var errMes = "";
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.OriginalMonthValidationFlag = 0;
                        item.AdvanceAdjustedAmountValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.ctlUploadFlag = "";

                        //ActionFlag
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Duplicate POS Entry
                        if ((DataSource?.taxPaidAmedment?.Where(x => x.POS == item.POS
                                && x.SupplyType == item.SupplyType
                                && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // Duplicates are counted over the whole amendment list including "U"
                            // rows; the count includes the row itself.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errMes = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }

                        // Original Month
                        if (string.IsNullOrEmpty(item.OriginalMonth))
                        {
                            // The period checks form one else-if chain, so a row gets at most one
                            // period message even when several rules fail. Only this first message
                            // ends with a trailing space, so a following message is run directly
                            // onto the later ones.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            errMes = "Invalid Original Return Period. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if (item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6 || !item.OriginalMonth.All(c => c >= '0' && c <= '9'))
                        {
                            // OriginalMonth must be exactly six characters, each '0' to '9'; the
                            // checks below read it as a two-digit month followed by a four-digit
                            // year.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            errMes = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) > 12 ||
                                 Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) <= 0)
                        {
                            // The month digits must be 1 to 12. Example: "002023" gives 0 and
                            // "132023" gives 13, and both fail.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            errMes = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) >
                                 Convert.ToInt16(FilingPeriod.Substring(2, 4)))
                        {
                            // Substring(2, 4) takes the four-digit year. FilingPeriod is read the
                            // same way, so it must be at least six characters or Substring throws
                            // into the catch. Example: filing "042024" and original "012025" fails
                            // because 2025 > 2024.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            errMes = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) <
                                 Convert.ToInt16(FilingPeriod.Substring(2, 4)) - 1)
                        {
                            // The original year may be at most one year before the filing year.
                            // Example: with filing "042024", "032023" passes and "112022" fails
                            // because 2022 < 2023. Months are not compared, so any month of the
                            // filing year passes, even a later one.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            errMes = "Invalid Original Return Period.";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }

                        //SupplyType
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errMes = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }

                        // Duplicate POS and Rate Entry
                        if ((DataSource?.taxPaidAmedment?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // Same key as the duplicate check above, so duplicated amendment rows
                            // always get both messages and all of the POS, SupplyType and Rate
                            // flags.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            errMes = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "",  item.POS, errMes, "", "", 0);
                        }

                        //POS
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errMes = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                        else if ((SharedLists.StateCodeList?.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                        {
                            // A null StateCodeList makes the count 0, so every non-empty POS would
                            // be reported here.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errMes = "POS Not Given / Invalid. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }

                        // CGST and SGST Amount validation 
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // Same intra-state rule as the first method: the POS matches the GSTIN
                            // state code or the type is "INTRA", so IGST above zero fails.
                            if (item.POS == GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    validationFailed = true;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errMes = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errMes;
                                    AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || item?.SupplyType == "INTER")
                            {
                                // Both CGST and SGST must exceed zero to fail; a row whose POS
                                // matches but is typed "INTER" is checked both here and above.
                                if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                                {
                                    validationFailed = true;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errMes = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errMes;
                                    AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                                }
                            }
                        }

                        // Advance AdjustedAmount
                        if ((item?.AdvanceAdjustedAmount ?? 0) < 0)
                        {
                            // Negative amounts fail; zero passes.
                            validationFailed = true;
                            item.ctlUploadFlag = "V";
                            item.AdvanceAdjustedAmountValidationFlag = 2;
                            errMes = "Invalid Advance Adjusted Amount Amt Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errMes;
                            AddErrorToValidationErrorList("AdvAdjustedAmedment", "", "", item.POS, errMes, "", "", 0);
                        }
                    }

                    // Expand All Group
                    if (validationFailed)
                    {
                        // Mirrors the first method's failure display on the amendment tab and
                        // grid; TabTxpdOrTxpda is shared by both methods.
                        TabTxpdA.Foreground = Brushes.Red;
                        TabTxpdOrTxpda.Foreground = Brushes.Red;
                        sfTxpda.ShowGroupDropArea = true;
                        sfTxpda.AutoExpandGroups = false;
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfTxpda.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // The last group is expanded on the assumption that the "V" rows form it;
                        // an empty group list makes the index -1 and raises an exception into the
                        // catch.
                        group = sfTxpda.View.Groups[sfTxpda.View.Groups.Count - 1] as Group;
                        sfTxpda.ExpandGroup(group);
                    }
                    else
                    {
                        TabTxpdA.Foreground = Brushes.Black;
                        // On success only the amendment tab is reset; TabTxpdOrTxpda keeps
                        // whatever colour an earlier failure set.
                        sfTxpda.GroupColumnDescriptions.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                // Same handling as the first method: exceptions, including Substring or Convert
                // failures on bad GSTIN or FilingPeriod values, are logged and swallowed.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
