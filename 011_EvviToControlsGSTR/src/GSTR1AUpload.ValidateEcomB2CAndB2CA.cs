/*
 * Validates the e-commerce B2C and amended B2C (B2CA) rows of a GSTR-1A upload before they are
 * sent, marking each failing row and the tabs and grids that show it. Each method clears a row's
 * per-field flags, then runs a fixed series of checks: GSTIN check digit, duplicate key, supply
 * type, place of supply against the shared state-code list, and tax-head consistency with the
 * return's own GSTIN prefix. A failing check sets ctlUploadFlag to "V", sets the field flag to 2,
 * appends text to ErrorMessage and adds an entry through AddErrorToValidationErrorList. After the
 * loop, any failure turns the tab headers red and groups the grid by ctlUploadFlag. Both methods
 * share the parent tabs TabEcomOrEcomA and TabEcom but write to separate grids and lists.
 */
using NLog;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Initial Properties

        #region General Events
        #endregion
        #endregion

        /// <summary>
        /// Checks every B2C row in DataSource.EcomB2cDetail whose ctlUploadFlag is not "U", leaving
        /// results on the rows themselves and in the validation error list. Nothing is returned;
        /// callers read ctlUploadFlag, the field flags and ErrorMessage to see the outcome.
        /// </summary>
        public async Task ValidateEcomB2C()
        {
            try
            {
                // Yields for 100 ms before any work; the code after it reads and changes grid and
                // tab controls, so it relies on resuming on the calling UI context.
                await Task.Delay(100);
                bool AllValid = true;

                // The tab starts black on every pass, so red only remains if this pass finds a
                // failure; with a null or empty list nothing else changes.
                tabEcomB2c.Foreground = Brushes.Black;
                if (DataSource?.EcomB2cDetail?.Count > 0)
                {
                    // Rows flagged "U" are skipped entirely and keep their flags, but they still
                    // count in the duplicate check below because that query reads the whole list.
                    foreach (DBEcomB2cDetail item in DataSource?.EcomB2cDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMsg = "";
                        if (item.STINValidationFlag != 1)
                        {
                            item.STINValidationFlag = 0;
                        }
                        // Every checked row starts from flag 0, an empty ErrorMessage and an empty
                        // ctlUploadFlag, so results from an earlier pass never leak into this one.
                        item.CGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.STINValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // In a view mode containing "Save", ActionFlag is cleared on each checked
                        // row before validation.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // The STIN is trimmed and tested with the GSTIN check-digit routine; a
                        // valid one gets flag 1, while an empty or failing one gets flag 2 and
                        // marks the row "V".
                        if (!string.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.STIN.ToString().Trim()))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    errorMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            errorMsg = "Invalid GSTIN. ";
                        }
                        // Because ctlUploadFlag was cleared above, "V" at this point can only come
                        // from the STIN check, so errorMsg here is that check's text.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AllValid = false;
                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        // The count includes the row itself, so a value above 1 means another row
                        // shares all four key fields. For example, if two rows have the same POS,
                        // SupplyType, Rate and STIN, each counts 2 and both are flagged, not just
                        // the second one.
                        int count = DataSource?.EcomB2cDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.STIN == item.STIN).Count() ?? 0;
                        if (count > 1)
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errorMsg = "Duplicate STIN,POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        // Each later check appends to ErrorMessage, so one row can hold several
                        // messages, such as "Supply Type Not given. POS Not Given. ".
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errorMsg = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        // An empty POS is reported here and skips the state-code lookup; a
                        // non-empty POS must match a Code in SharedLists.StateCodeList exactly,
                        // with no trimming.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMsg = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }
                        else
                        {
                            int n = SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count();
                            if (n == 0)
                            {
                                AllValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + errorMsg;
                                AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                            }
                        }

                        // This rule is guarded by the row's STIN rather than by the return's
                        // GSTIN, and it calls GSTIN.Substring(0, 2). A GSTIN shorter than two
                        // characters throws, which the catch below logs, and the loop stops for
                        // the remaining rows.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(item.STIN))
                        {
                            // A row is treated as intra-state when POS equals the first two
                            // characters of the return's GSTIN or when SupplyType is "INTRA". For
                            // example, SupplyType "INTRA" with IGSTAmt 50 fails even if POS
                            // differs from the prefix.
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    AllValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMsg;
                                    AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            // A row is treated as inter-state when POS differs from the GSTIN
                            // prefix or SupplyType is "INTER". It fails only when both CGSTAmt and
                            // SGSTAmt are positive, so CGSTAmt 10 with SGSTAmt 0 passes. A row
                            // with POS equal to the prefix and SupplyType "INTER" goes through
                            // both this check and the intra-state check.
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTER")
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    AllValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errorMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMsg;
                                    AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMsg, "", "", 0);
                                }
                            }
                        }
                    }

                    // On any failure the grid is regrouped by ctlUploadFlag with auto-expand off,
                    // so rows collect under their flag values and only the group expanded below
                    // opens.
                    if (!AllValid)
                    {
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;
                        tabEcomB2c.Foreground = Brushes.Red;
                        sfEcomB2cinv.ShowGroupDropArea = true;
                        sfEcomB2cinv.AutoExpandGroups = false;
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        sfEcomB2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // The last group in the view is taken after regrouping and expanded; it is
                        // only cast, and not checked for null.
                        var group = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 1] as Syncfusion.Data.Group;

                        sfEcomB2cinv.ExpandGroup(group);
                    }
                    else
                    {
                        // Only this tab's header is reset and its grouping cleared; the shared
                        // headers TabEcomOrEcomA and TabEcom are left as they are, so red set by
                        // the B2CA validation stays.
                        tabEcomB2c.Foreground = Brushes.Black;
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass, and rows already processed keep the flags set
                // so far; the error goes to Logger.DBError together with ProgressPanel.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Same pass as ValidateEcomB2C, applied to DataSource.EcomB2caDetail with the extra
        /// OriginalSTIN check; errors are filed under "EcomB2CA" and shown on tabEcomB2ca and
        /// sfEcomB2cainv.
        /// </summary>
        public async Task ValidateEcomB2CA()
        {
            try
            {
                await Task.Delay(100);
                bool AllValid = true;


                tabEcomB2ca.Foreground = Brushes.Black;
                if (DataSource?.EcomB2caDetail?.Count > 0)
                {
                    foreach (DBEcomB2caDetail item in DataSource?.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMsg = "";
                        if (item.STINValidationFlag != 1)
                        {
                            item.STINValidationFlag = 0;
                        }
                        // OriginalSTINValidationFlag is not reset again below, so an OriginalSTIN
                        // that passed on an earlier run keeps flag 1 and skips the check-digit
                        // test on later runs.
                        if (item.OriginalSTINValidationFlag != 1)
                        {
                            item.OriginalSTINValidationFlag = 0;
                        }
                        item.CGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.STINValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        if (!string.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.STIN.ToString().Trim()))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    errorMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            errorMsg = "Invalid GSTIN. ";
                        }
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AllValid = false;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        // OriginalSTIN follows the same rule as STIN: when empty or failing the
                        // check-digit test it gets flag 2 and the row is marked "V"; when it
                        // passes it gets flag 1.
                        if (!string.IsNullOrEmpty(item.OriginalSTIN))
                        {
                            if (item.OriginalSTINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.OriginalSTIN.ToString().Trim()))
                                {
                                    item.OriginalSTINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.OriginalSTINValidationFlag = 2;
                                    errorMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.OriginalSTINValidationFlag = 2;
                            errorMsg = "Invalid GSTIN. ";
                        }
                        // ctlUploadFlag here reflects both GSTIN checks, and errorMsg holds the
                        // text of whichever check last assigned it; the error entry is filed under
                        // the row's STIN, not its OriginalSTIN.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AllValid = false;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        // The duplicate key is the same four fields as for B2C rows; OriginalSTIN
                        // is not part of it, so two amendments with different original STINs but
                        // equal POS, SupplyType, Rate and STIN are both flagged.
                        int count = (DataSource?.EcomB2caDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.STIN == item.STIN).Count()) ?? 0;
                        if (count > 1)
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            errorMsg = "Duplicate STIN,POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errorMsg = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            AllValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMsg = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMsg;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                        }
                        else
                        {
                            int n = SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count();
                            if (n == 0)
                            {
                                AllValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + errorMsg;
                                AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                            }
                        }

                        // Unlike the B2C version, this intra-state rule is guarded by the return's
                        // GSTIN being non-empty, so a row with an empty STIN still goes through
                        // the tax-head checks.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    AllValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMsg;
                                    AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                                }
                            }
                        }
                        // Same inter-state rule as for B2C rows: a failure needs both CGSTAmt and
                        // SGSTAmt to be positive.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTER")
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    AllValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    errorMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMsg;
                                    AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMsg, "", "", 0);
                                }
                            }
                        }
                    }

                    // Same tab colouring and grid regrouping as the B2C pass, applied to the B2CA
                    // tab and grid.
                    if (!AllValid)
                    {
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;
                        tabEcomB2ca.Foreground = Brushes.Red;
                        sfEcomB2cainv.ShowGroupDropArea = true;
                        sfEcomB2cainv.AutoExpandGroups = false;
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();
                        sfEcomB2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        var group = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 1] as Syncfusion.Data.Group;

                        sfEcomB2cainv.ExpandGroup(group);
                    }
                    else
                    {
                        // As in the B2C pass, the shared parent tab headers are left unchanged
                        // here.
                        tabEcomB2ca.Foreground = Brushes.Black;
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
