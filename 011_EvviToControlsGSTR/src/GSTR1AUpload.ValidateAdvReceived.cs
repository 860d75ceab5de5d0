/*
 * Checks the advance-received tax liability rows and their amendment rows held in DataSource, one
 * method per list, before upload. Each method skips rows whose ctlUploadFlag is "U", resets every
 * per-field validation flag and the error text, and then runs a fixed sequence of rule checks.
 * Each failed rule sets that field's flag to 2, sets ctlUploadFlag to "V", appends to ErrorMessage
 * and adds an entry through AddErrorToValidationErrorList. When any row fails, the matching tab
 * and the shared TabATorATA tab turn red and the grid is grouped by ctlUploadFlag; otherwise the
 * grouping is removed. Both methods read GSTIN, FilingPeriod and SharedLists.StateCodeList, and
 * any exception ends the run and is logged through Logger.DBError.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;

using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;

using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.API;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// User Control Class File 
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Validate_33-AdvReceived
        /// <summary>
        /// Returns no value; the outcome is visible only through the row properties, the tab
        /// colours and the sfAT grouping, so callers await it only to know it has finished.
        /// </summary>
        public async Task ValidateAdvReceived()
        {
            // Any exception, such as one from GSTIN.Substring or a grid call, stops the loop where
            // it is. Rows not yet reached keep their flags from the previous run, and TabAT keeps
            // the black set just below.
            try
            {
                // The short await makes the method yield before the validation work, so the caller
                // gets control back first and the rest runs as a continuation.
                await Task.Delay(100);

                // Starts true and only ever moves to false; one failed rule on any single row is
                // enough to turn the tab red after the loop.
                bool FlagBlnVald = true;

                // Reset first, so a tab turned red by an earlier run goes back to black when the
                // list is empty or every row passes.
                TabAT.Foreground = Brushes.Black;

                // A null or empty list skips everything below, which leaves any grid grouping from
                // an earlier run in place.
                if (DataSource?.TaxLiabilities?.Count > 0)
                {
                    string ValidationMsg = "";

                    // Rows marked "U" are left out of the loop, so their flags and messages are
                    // not touched. The duplicate checks below still count them, because those
                    // query the whole list.
                    IEnumerable<Gstr1.TaxLiability> temptaxliablities = DataSource?.TaxLiabilities.Where(x => x.ctlUploadFlag != "U");

                    foreach (var item in temptaxliablities)
                    {
                        // we are initiaing the validation flags to zero and after this point we can put error flag 2 or 4, 4 for warning we don't need this so we are avoiding
                        ValidationMsg = "";
                        // ErrorMessage is rebuilt from empty, and every rule below appends rather
                        // than replaces, so one row can carry several messages, for example
                        // "Supply Type Not given. POS Not Given. ".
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
                        // Clearing ctlUploadFlag lets a row that was "V" on the last run leave
                        // that group once it passes every rule.
                        item.ctlUploadFlag = "";

                        // When ViewMode contains "Save", each checked row also has its ActionFlag
                        // cleared.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Counts matching rows across the whole list, the current row included, so
                        // a count above 1 means some other row shares the same POS, SupplyType and
                        // Rate. With two such rows, both are flagged.
                        if (DataSource?.TaxLiabilities
                        ?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate)
                        ?.Count() > 1)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            ValidationMsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        // Checks here do not stop at the first broken rule; every rule runs for
                        // every row.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            ValidationMsg = "Supply Type Not given. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        // Uses the same POS, SupplyType and Rate match as the first check, so a
                        // duplicate row fails both and gets both messages, with flags set on POS,
                        // SupplyType and Rate.
                        if (DataSource?.TaxLiabilities?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate)
                                                        ?.Count() > 1)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            ValidationMsg = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        // An empty POS is reported once here. It then skips the state-code lookup
                        // and both tax checks below, since all of them need a non-empty POS.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ValidationMsg = "POS Not Given. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else
                        {
                            // POS must equal a Code in SharedLists.StateCodeList exactly, by
                            // ordinal string comparison, so leading zeros or spaces must match the
                            // codes in the list.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                            {
                                FlagBlnVald = false;

                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                ValidationMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage += ValidationMsg;

                                AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // A row counts as intra-state when POS equals the first two characters
                            // of GSTIN or SupplyType is "INTRA". GSTIN must be non-null and at
                            // least two characters long, otherwise Substring throws and the catch
                            // ends the run. Example: with GSTIN starting "07" and POS "07", any
                            // IGSTAmt above 0 fails.
                            if (item.POS == this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    FlagBlnVald = false;

                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    ValidationMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += ValidationMsg;

                                    AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // A row counts as inter-state when POS differs from the GSTIN prefix
                            // or SupplyType is "INTER". A row fails only if both CGSTAmt and
                            // SGSTAmt are above 0; either one alone passes. The two tests can both
                            // apply: POS "07" under GSTIN "07…" with SupplyType "INTER" runs both,
                            // so IGST 10 fails the first and CGST 5 with SGST 5 fails this one.
                            if (item.POS != this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTER")
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    FlagBlnVald = false;

                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    ValidationMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += ValidationMsg;

                                    AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                                }
                            }
                        }

                        // Only a negative amount is rejected; zero passes this check.
                        if (item?.AdvanceReceivedAmt < 0)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.AdvanceReceivedAmtValidationFlag = 2;
                            ValidationMsg = "Invalid Advance Received Amt Value. It must be greater than 0. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceived", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                    }

                    // Grouping by ctlUploadFlag puts the failed "V" rows in their own group. With
                    // AutoExpandGroups off, groups start collapsed, and only the last group in the
                    // view is expanded.
                    if (!FlagBlnVald)
                    {
                        TabAT.Foreground = Brushes.Red;
                        // TabATorATA is shared with the amendment check and is only ever set red
                        // in this file, so it stays red if either list failed.
                        TabATorATA.Foreground = Brushes.Red;

                        sfAT.ShowGroupDropArea = true;
                        sfAT.AutoExpandGroups = false;
                        // Clearing before adding keeps a single grouping column when validation
                        // runs more than once.
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group EnterG = null;
                        // The group list is read straight after the grouping is set. At least one
                        // row is "V" here, so there is at least one group, and Count - 1 picks the
                        // last one.
                        EnterG = sfAT.View.Groups[sfAT.View.Groups.Count - 1] as Group;
                        sfAT.ExpandGroup(EnterG);
                    }
                    else
                    {
                        TabAT.Foreground = Brushes.Black;
                        // Removing the grouping returns the grid to its flat view after a run in
                        // which every checked row passed.
                        sfAT.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception with the progress panel instead of rethrowing it, so an
                // awaiting caller sees the task complete normally.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion Validate_33-AdvReceived

        #region Validate_33-AdvReceivedAmedment
        /// <summary>
        /// Does the same checks as ValidateAdvReceived for the amendment rows, plus checks on the
        /// original return period. It has no check on negative amounts. ctlUploadFlag is reset
        /// here, so a row that was "V" before drops out of the "V" group once it passes.
        /// </summary>
        public async Task ValidateAdvReceivedAmedment()
        {
            try
            {
                await Task.Delay(100);

                bool FlagBlnVald = true;

                TabATA.Foreground = Brushes.Black;

                if (DataSource?.TaxLiabilitiesAmedment?.Count > 0)
                {
                    string ValidationMsg = "";

                    // Rows flagged "U" are skipped here too, but the duplicate checks still count
                    // them against the full amendment list.
                    IEnumerable<Gstr1.TaxLiabilityAmedment> temptaxliablities = DataSource?.TaxLiabilitiesAmedment.Where(x => x.ctlUploadFlag != "U");

                    foreach (var item in temptaxliablities)
                    {
                        // we are initiaing the validation flags to zero and after this point we can put error flag 2 or 4, 4 for warning we don't need this so we are avoiding
                        ValidationMsg = "";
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

                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // An amendment row that shares POS, SupplyType and Rate with any other
                        // row, a skipped "U" row included, fails both this check and the rate-wise
                        // check further down.
                        if (DataSource?.TaxLiabilitiesAmedment?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate)?.Count() > 1)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            ValidationMsg = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        // OriginalMonth is treated as MMYYYY. It must be exactly six digits,
                        // the first two must be a month from 1 to 12, and the last four must be
                        // the filing year or the year before it. The else-if chain reports only
                        // the first rule broken.
                        if (string.IsNullOrEmpty(item.OriginalMonth))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            ValidationMsg = "Invalid Original Return Period ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else if (item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6 || !item.OriginalMonth.All(c => c >= '0' && c <= '9'))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            ValidationMsg = "Invalid Original Return Period.";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) > 12 || Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) <= 0)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            ValidationMsg = "Invalid Original Return Period.";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) > Convert.ToInt16(FilingPeriod.Substring(2, 4)))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            ValidationMsg = "Invalid Original Return Period.";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) < Convert.ToInt16(FilingPeriod.Substring(2, 4)) - 1)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.OriginalMonthValidationFlag = 2;
                            ValidationMsg = "Invalid Original Return Period.";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            ValidationMsg = "Supply Type Not given. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        if (DataSource?.TaxLiabilitiesAmedment
                                                        ?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate)
                                                        ?.Count() > 1)
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            ValidationMsg = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            FlagBlnVald = false;

                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ValidationMsg = "POS Not Given. ";
                            item.ErrorMessage += ValidationMsg;

                            AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                        }
                        else
                        {
                            // Uses the same exact-match lookup as in the first method; only the
                            // message text differs.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                            {
                                FlagBlnVald = false;

                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                ValidationMsg = "Invalid POS / Not Given. ";
                                item.ErrorMessage += ValidationMsg;

                                AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                            }
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            if (item.POS == this.GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    FlagBlnVald = false;

                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    ValidationMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += ValidationMsg;

                                    AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // As in the first method, this test and the intra-state test above can
                            // both apply to the same row.
                            if (item.POS != this.GSTIN.Substring(0, 2) || item?.SupplyType=="INTER")
                            {
                                if (item?.CGSTAmt > 0 && item.SGSTAmt > 0)
                                {
                                    FlagBlnVald = false;

                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    ValidationMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += ValidationMsg;

                                    AddErrorToValidationErrorList("AdvReceivedAmedment", "", "", item.POS, ValidationMsg, "", "", 0);
                                }
                            }
                        }
                    }
                    // Same grid handling as in the first method, applied to sfATA and TabATA;
                    // TabATorATA turns red on a failure in either list.
                    if (!FlagBlnVald)
                    {
                        TabATA.Foreground = Brushes.Red;
                        TabATorATA.Foreground = Brushes.Red;

                        sfATA.ShowGroupDropArea = true;
                        sfATA.AutoExpandGroups = false;
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group EnterG = null;
                        EnterG = sfATA.View.Groups[sfATA.View.Groups.Count - 1] as Group;
                        sfATA.ExpandGroup(EnterG);
                    }
                    else
                    {
                        TabATA.Foreground = Brushes.Black;
                        sfATA.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // As above, the exception is logged and not rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion Validate_33-AdvReceivedAmedment
    }
}
