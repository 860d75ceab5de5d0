/*
 * Validates the B2CS rows and the B2CSA amendment rows of the GSTR-1A upload grid before upload,
 * one method per section. Each method resets every row not marked "U", runs field, duplicate-key
 * and tax-split checks in a fixed order, and marks failures three ways: a per-field flag of 2, a
 * message appended to ErrorMessage, and an entry through AddErrorToValidationErrorList. Any
 * failing check sets ctlUploadFlag to "V". At the end the section tab and the shared B2CS/B2CSA
 * tab turn red, and the grid is grouped on ctlUploadFlag with its last group expanded. Exceptions
 * are logged through Logger.DBError and are not rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Individual Sectors Validation
        /// <summary>
        /// Checks DataSource.B2CS and sets per-row flags, messages and the tab colour. A single
        /// local, IsValid, turns false on the first failure in any row and decides the grid
        /// regrouping after the loop. Returns without changes beyond the black tab when B2CS is
        /// null or empty.
        /// </summary>
        public async Task ValidateB2CS()
        {
            try
            {
                // Yields for 100 ms before the synchronous work, so the caller's await returns to
                // the UI before the grid is changed.
                await Task.Delay(100);
                bool IsValid = true;


                TabB2CS.Foreground = Brushes.Black;

                // A null DataSource or B2CS makes this comparison false, so the whole block is
                // skipped rather than throwing.
                if (DataSource?.B2CS?.Count > 0)
                {
                    // Rows marked "U" keep their flags and messages untouched. They still count in
                    // the duplicate lookups below, which run over the full B2CS list.
                    foreach (Gstr1.B2CSInv item in DataSource?.B2CS.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMessage = "";

                        //Clearing Error Msgs
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // An EcomCTINValidationFlag of 1 survives the reset and also skips the
                        // ETIN check below, so such a row is never re-flagged for its ETIN.
                        if (item.EcomCTINValidationFlag != 1)
                            item.EcomCTINValidationFlag = 0;
                        item.EcomTypeValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        // Clearing ctlUploadFlag first means a row only ends up in the "V" group
                        // if a check in this run fails.
                        item.ctlUploadFlag = "";

                        // In any view mode whose name contains "Save", the row's ActionFlag is
                        // blanked on every run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
                        {
                            // The pattern spells out 15 characters. The length test also rejects
                            // any longer value.
                            if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                            {
                                IsValid = false;

                                item.ctlUploadFlag = "V";

                                item.EcomCTINValidationFlag = 2;
                                errorMessage = "Invalid ETIN. ";
                                item.ErrorMessage += errorMessage;
                                // Each failing check adds its own entry, so one row can add
                                // several entries in one run, all keyed by section and POS.
                                AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                            }
                        }

                        // Counts every B2CS row, this one included, with the same POS, SupplyType,
                        // Rate and EcomType. Example: two rows with the same POS, SupplyType
                        // INTRA, Rate 18 and the same EcomType give a count of 2, so both rows get
                        // flagged when each is visited.
                        if (DataSource?.B2CS?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.EcomType == item.EcomType)?.Count() > 1)
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // This runs after the duplicate lookup, so two rows that both lack
                        // SupplyType but share the other key fields also count as duplicates of
                        // each other.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Supply Type Not given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.EcomType))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.EcomTypeValidationFlag = 2;
                            errorMessage = "Ecom Type Not given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // Same lookup and condition as the duplicate check above, so a duplicated
                        // row always gets both messages. This one also sets RateValidationFlag.
                        if (DataSource?.B2CS?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.EcomType == item.EcomType)?.Count() > 1)
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            errorMessage = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // An empty POS gets only this message. It also skips both tax-split checks
                        // below, which need a POS.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else
                        {
                            // A POS is valid only if it equals a Code in
                            // SharedLists.StateCodeList.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() == 0)
                            {
                                IsValid = false;

                                item.ctlUploadFlag = "V";

                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                            }
                        }

                        //POS is TN or (Supply Type is Intra and POS TN) then IGST Should Be Zero or BlackLine
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // The first two characters of GSTIN are compared with POS. A GSTIN
                            // shorter than two characters makes Substring throw, and the catch
                            // below ends the run with the rows so far already changed. A POS that
                            // failed the state-list check still goes through this rule.
                            if (item.POS == GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                // Only a positive IGST fails here. Zero passes.
                                if (item?.IGSTAmt > 0)
                                {
                                    IsValid = false;

                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                                }
                            }
                        }
                        //POS is not TN or (Supply Type is Inter and POS TN) then CGST and SGST Should Be Zero or BlackLine
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // This rule and the IGST rule above can both apply to one row.
                            // Example: POS equal to the GSTIN prefix with SupplyType INTER meets
                            // both conditions, so IGST above 0 and also CGST and SGST both above 0
                            // are each flagged.
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType == "INTER"))
                            {
                                // Both CGST and SGST must be positive to fail. A row with only one
                                // of them above 0 passes.
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    IsValid = false;

                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("B2CS", "", "", item.POS, errorMessage, "", "", 0);
                                }
                            }
                        }

                    }
                    // Grouping on ctlUploadFlag separates the failed rows from the rest. Group
                    // expansion is turned off so that only the group chosen below is opened.
                    if (!IsValid)
                    {
                        TabB2CS.Foreground = Brushes.Red;
                        TabB2CSOrB2CSA.Foreground = Brushes.Red;
                        sfb2csinv.ShowGroupDropArea = true;
                        sfb2csinv.AutoExpandGroups = false;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group b = null;
                        // At least one row is "V" at this point, so the view has at least one
                        // group and the index is not negative.
                        b = sfb2csinv.View.Groups[sfb2csinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2csinv.ExpandGroup(b);
                    }
                    else
                    {
                        // The B2CS tab is the only tab set back to black here. The shared
                        // TabB2CSOrB2CSA tab is only ever set to red in this method, so a red set
                        // by ValidateB2CSA remains.
                        TabB2CS.Foreground = Brushes.Black;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with ProgressPanel and then swallowed, so the awaiting
                // caller sees a completed task.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs the same checks as ValidateB2CS over DataSource.B2CSA, and adds checks on the
        /// original return period, OriginalMonth. OriginalMonth also takes part in the duplicate
        /// key. Results go to TabB2CSA and the sfb2csainv grid.
        /// </summary>
        public async Task ValidateB2CSA()
        {
            try
            {
                // Same 100 ms yield as in ValidateB2CS.
                await Task.Delay(100);
                bool IsValid = true;

                TabB2CSA.Foreground = Brushes.Black;
                if (DataSource?.B2CSA?.Count > 0)
                {
                    foreach (Gstr1.B2CSAInv item in DataSource?.B2CSA.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMessage = "";

                        //Clearing Error Msgs
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // A value of 1 is kept here as in ValidateB2CS. As in that method,
                        // ctlUploadFlag is reset below, so a row fixed since an earlier run drops
                        // out of the "V" group.
                        if (item.EcomCTINValidationFlag != 1)
                            item.EcomCTINValidationFlag = 0;
                        item.EcomTypeValidationFlag = 0;
                        // OriginalMonthValidationFlag exists only on amendment rows and is cleared
                        // with the others.
                        item.OriginalMonthValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // Same "Save" view-mode rule as in ValidateB2CS: ActionFlag is blanked.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
                        {
                            if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                            {
                                IsValid = false;

                                item.ctlUploadFlag = "V";

                                item.EcomCTINValidationFlag = 2;
                                errorMessage = "Invalid ETIN. ";
                                item.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                            }
                        }

                        // The period checks form an else-if chain, so a row gets at most one
                        // period message: missing, wrong length, bad digits or month, year too
                        // late, or year too early.
                        if (string.IsNullOrEmpty(item.OriginalMonth))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.OriginalMonthValidationFlag = 2;
                            errorMessage = "Original Return Period Not Given.";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else if (item.OriginalMonth.Length < 6 || item.OriginalMonth.Length > 6)
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";

                            item.OriginalMonthValidationFlag = 2;
                            errorMessage = "Invalid Original Return Period.";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else if (!item.OriginalMonth.All(c => c >= '0' && c <= '9') || Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) > 12 || Convert.ToInt16(item.OriginalMonth.Substring(0, 2)) <= 0)
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";

                            item.OriginalMonthValidationFlag = 2;
                            errorMessage = "Invalid Original Return Period.";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) > Convert.ToInt16(FilingPeriod.Substring(2, 4)))
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";

                            item.OriginalMonthValidationFlag = 2;
                            errorMessage = "Invalid Original Return Period.";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else if (Convert.ToInt16(item.OriginalMonth.Substring(2, 4)) < Convert.ToInt16(FilingPeriod.Substring(2, 4)) - 1)
                        {
                            IsValid = false;
                            item.ctlUploadFlag = "V";

                            item.OriginalMonthValidationFlag = 2;
                            errorMessage = "Invalid Original Return Period.";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }

                        // This count runs against DataSource.B2CSA, using this amendment
                        // row's key fields, including the original period. The flags and
                        // messages are written to the amendment row.
                        if (DataSource?.B2CSA?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.EcomType == item.EcomType && x.OriginalMonth == item.OriginalMonth)?.Count() > 1)
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Duplicate POS and SupplyType Entry. Do the POS wise distinct entry for each rate. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // Runs after the duplicate lookup, as in ValidateB2CS, so rows with no
                        // SupplyType can still match each other there.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Supply Type Not given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.EcomType))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.EcomTypeValidationFlag = 2;
                            errorMessage = "Ecom Type Not given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // This uses the same B2CSA lookup and condition as the duplicate check
                        // above, so both messages are always added together. This one also marks
                        // the Rate cell.
                        if (DataSource?.B2CSA?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.EcomType == item.EcomType && x.OriginalMonth == item.OriginalMonth)?.Count() > 1)
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.RateValidationFlag = 2;
                            item.POSValidationFlag = 2;
                            errorMessage = "Do the Rate wise consolidate entry for same POS. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }


                        // An empty POS skips the state-list lookup and both tax-split checks
                        // below.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            IsValid = false;

                            item.ctlUploadFlag = "V";

                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                        }
                        else
                        {
                            // Same state-list lookup as in B2CS. Only the wording of the message
                            // differs.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() == 0)
                            {
                                IsValid = false;

                                item.ctlUploadFlag = "V";

                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given / Invalid. ";
                                item.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                            }
                        }

                        //POS is TN or (Supply Type is Intra and POS TN) then IGST Should Be Zero or BlackLine
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // Same GSTIN-prefix rule as in ValidateB2CS. A GSTIN under two
                            // characters throws here too.
                            if (item.POS == GSTIN.Substring(0, 2) || item?.SupplyType == "INTRA")
                            {
                                if (item?.IGSTAmt > 0)
                                {
                                    IsValid = false;

                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                                }
                            }
                        }
                        //POS is not TN or (Supply Type is Inter and POS TN) then CGST and SGST Should Be Zero or BlackLine
                        if (!string.IsNullOrEmpty(item.POS))
                        {
                            // As in B2CS, this and the IGST rule can both fire on one row, and
                            // CGST and SGST must both be positive to fail.
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType == "INTER"))
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    IsValid = false;

                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("B2CSA", "", "", item.POS, errorMessage, "", "", 0);
                                }
                            }
                        }
                    }
                    // Same regrouping as in ValidateB2CS, applied to the sfb2csainv grid and the
                    // B2CSA tab. The shared tab also turns red.
                    if (!IsValid)
                    {
                        TabB2CSA.Foreground = Brushes.Red;
                        TabB2CSOrB2CSA.Foreground = Brushes.Red;
                        sfb2csainv.ShowGroupDropArea = true;
                        sfb2csainv.AutoExpandGroups = false;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfb2csainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group b = null;
                        // The last group is expected to hold the "V" rows under ascending key
                        // order ("", "U", "V"), so "U" rows from an earlier upload sort before it.
                        b = sfb2csainv.View.Groups[sfb2csainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2csainv.ExpandGroup(b);
                    }
                    else
                    {
                        // Only TabB2CSA is reset here. TabB2CSOrB2CSA keeps whatever colour it
                        // already had.
                        TabB2CSA.Foreground = Brushes.Black;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                    }
                }
            }

            catch (Exception ex)
            {
                // Logs and swallows any exception, including one from the FilingPeriod or GSTIN
                // substrings. Rows handled before the throw keep their new flags.
                Logger.DBError(ex, ProgressPanel);
            }


        }

        #endregion


    }
}
