/*
 * Validates the e-commerce B2C rows and their amendment (B2CA) rows held in DataSource before a
 * GSTR-1 upload, marking each bad field and error text on the row itself. Both methods follow the
 * same path: they reset a row's per-field flags, check its GSTINs, duplicates, supply type, place
 * of supply and tax split, and then record every failure through AddErrorToValidationErrorList.
 * Once all rows are checked, any failure turns the related tabs red and groups the grid by
 * ctlUploadFlag so that flagged rows can be found. Any exception is passed to Logger.DBError and
 * stops that method.
 */
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Dynamic;
using System.Linq;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System.Threading.Tasks;
using Exception = System.Exception;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Sets each flag to 2 on the field that failed and marks the row with ctlUploadFlag "V".
        /// The sub-tab is set to black on entry, so a run with no failures clears a red state left
        /// by an earlier run. If EcomB2cDetail is null or empty, nothing else changes.
        /// </summary>
        public async Task ValidateEcomB2C()
        {
            try
            {
                // Awaiting here means the caller gets control back before the synchronous row loop
                // runs. Because the await resumes on the caller's context, the grid and tab
                // updates below still run there.
                await Task.Delay(100);

                // Starts true and becomes false on the first failure in any row. It decides only
                // how the tabs and grid look after the loop.
                bool ecomB2cValid = true;
                tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;

                if (this.DataSource?.EcomB2cDetail?.Count > 0)
                {
                    // Rows marked "U" are left out of validation and keep their flags. Every other
                    // row has its ctlUploadFlag reset to "" below, so a row marked "V" by an
                    // earlier run is checked again from scratch.
                    foreach (DBEcomB2cDetail item in this.DataSource?.EcomB2cDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        //Ecom Conditions
                        string errorMessage = "";

                        if (item.STINValidationFlag != 1) item.STINValidationFlag = 0;
                        #region ecomb2c


                        // Clears the field flags, error text and row mark. The checks below then
                        // add only what fails in this run, so messages from earlier runs do not
                        // pile up.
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

                        // In a view mode whose name contains "Save", the row's ActionFlag is
                        // blanked before it is checked.
                        if (this.DataSource.ViewMode.Contains("Save")) item.ActionFlag = "";

                        // A missing STIN fails in the same way as one that fails the check-digit
                        // test. Both set flag 2 and "Invalid GSTIN. " and mark the row "V".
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
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }

                        // At this point the row can only be marked "V" by the STIN check just
                        // above, so this adds the STIN error to the row and to the shared error
                        // list.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += errorMessage;
                            ecomB2cValid = false;

                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                        }



                        // The count runs over the whole EcomB2cDetail collection, including rows
                        // marked "U". A row is always counted against itself, so a count above 1
                        // means another row has the same POS, SupplyType, Rate and STIN. Example:
                        // two rows with POS "27", SupplyType "INTER", Rate 18 and the same STIN
                        // give a count of 2, and each of them gets this error when it is visited.
                        if (this.DataSource?.EcomB2cDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.STIN == item.STIN)?.Count() > 1)
                        {
                            ecomB2cValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;

                            errorMessage = "Duplicate STIN,POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage += errorMessage;

                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                        }

                        // Each check after this appends its own message to item.ErrorMessage, so
                        // one row can collect several messages in order.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            ecomB2cValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Supply Type Not given. ";
                            item.ErrorMessage += errorMessage;

                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                        }

                        // An empty POS gets only "POS Not Given. ". The state-code lookup runs
                        // only when a POS is present, so an empty POS never gets both messages.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            ecomB2cValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage += errorMessage;

                            AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                        }
                        else
                        {

                            // The POS must match a Code in SharedLists.StateCodeList exactly, with
                            // no trimming. For example, " 27" does not match "27".
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                ecomB2cValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errorMessage;

                                AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                            }
                        }

                        // The supply counts as intra-state when POS equals the first two
                        // characters of the filer's GSTIN, or when SupplyType is "INTRA". In that
                        // case any IGST amount above zero is an error. Example: GSTIN starts "27",
                        // POS "27", IGSTAmt 50 gives this error. With IGSTAmt 0 it passes.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(item.STIN))
                        {
                            // GSTIN.Substring(0, 2) throws if GSTIN is null or shorter than two
                            // characters. The catch block then logs the exception, and the
                            // remaining rows are not checked.
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    ecomB2cValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";

                                    item.ErrorMessage += errorMessage;

                                    AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                                }
                            }
                        }

                        // The supply counts as inter-state when POS differs from the GSTIN prefix,
                        // or when SupplyType is "INTER". It fails only if CGST and SGST are both
                        // above zero. Example: GSTIN "27…", POS "29", CGST 9, SGST 9 gives this
                        // error. CGST 9 with SGST 0 passes. A row can fail both this check and the
                        // one above, for example POS "27" with SupplyType "INTER".
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTER")
                            {
                                if ((item?.CGSTAmt ?? 0) > 0)
                                {
                                    if ((item?.SGSTAmt ?? 0) > 0)
                                    {
                                        ecomB2cValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage += errorMessage;

                                        AddErrorToValidationErrorList("EcomB2C", item.STIN, "", item.POS, errorMessage);
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    // The parent tabs are only ever turned red here. A run with no failures resets
                    // only the sub-tab, so the parent tabs keep any red set by earlier runs.
                    if (!ecomB2cValid)
                    {

                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                        tabEcomB2c.Foreground = System.Windows.Media.Brushes.Red;


                        // Groups the grid by ctlUploadFlag so that rows are split by their mark
                        // ("", "V"). Existing group descriptions are cleared first, so repeated
                        // runs do not stack groupings.
                        sfEcomB2cinv.ShowGroupDropArea = true;
                        sfEcomB2cinv.AutoExpandGroups = false;
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();

                        sfEcomB2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        });

                        // With AutoExpandGroups off, all groups start collapsed. Only the last
                        // entry in View.Groups is then expanded, and the group order is whatever
                        // the grid's view produces.
                        Syncfusion.Data.Group lastGroup = null;
                        lastGroup = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 1] as Syncfusion.Data.Group;

                        sfEcomB2cinv.ExpandGroup(lastGroup);
                    }
                    else
                    {
                        // Clearing the group descriptions puts the grid back to a flat list once
                        // every row passes.
                        tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the validation or grid code is logged through Logger.DBError
                // with ProgressPanel. Flags already set on rows before the failure stay as they
                // are.
                Logger.DBError(ex, ProgressPanel);
            }


        }
        /// <summary>
        /// Works like the B2C pass but on EcomB2caDetail and under the tag "EcomB2CA". It also
        /// checks OriginalSTIN with the same check-digit test and flags it through
        /// OriginalSTINValidationFlag. This grid and tab are separate, but the parent tabs are
        /// shared with the B2C pass.
        /// </summary>
        public async Task ValidateEcomB2CA()
        {
            try
            {
                await Task.Delay(100);
                // Tracks failures in amendment rows only. It does not read or change the B2C
                // result.
                bool ecomB2caValid = true;
                tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                if (this.DataSource?.EcomB2caDetail?.Count > 0)
                {
                    // Rows marked "U" are skipped, and their flags and messages stay as they were.
                    foreach (DBEcomB2caDetail item in this.DataSource?.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        //Ecom A Conditions
                        string errorMessage = "";
                        if (item.STINValidationFlag != 1) item.STINValidationFlag = 0;
                        // OriginalSTINValidationFlag is not part of the reset below, so it keeps a
                        // value of 1 from an earlier run. Any other value is cleared to 0.
                        if (item.OriginalSTINValidationFlag != 1) item.OriginalSTINValidationFlag = 0;
                        #region ecomb2ca


                        // Resets the flags and row state so this run's checks start from an
                        // unmarked row.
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

                        // ActionFlag is blanked when the view mode name contains "Save", as in the
                        // B2C pass.
                        if (this.DataSource.ViewMode.Contains("Save")) item.ActionFlag = "";

                        // A missing or check-digit-failing STIN marks the row "V" with "Invalid
                        // GSTIN. ".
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
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }

                        // Adds the STIN failure to the row text and the shared list under
                        // "EcomB2CA".
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += errorMessage;
                            ecomB2caValid = false;

                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                        }

                        // OriginalSTIN is checked only when its flag is not already 1. A flag of 1
                        // kept from an earlier run skips the check. A missing OriginalSTIN fails
                        // with the same "Invalid GSTIN. " text.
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
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.OriginalSTINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }

                        // This test reads the row mark, which the STIN check may already have set.
                        // So the row text and the list get an entry whenever either GSTIN check
                        // has failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += errorMessage;
                            ecomB2caValid = false;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                        }

                        // The match runs over all amendment rows, including those marked "U", on
                        // POS, SupplyType, Rate and STIN. OriginalSTIN is not part of the match.
                        // Two rows differing only in OriginalSTIN are still duplicates of each
                        // other.
                        if (this.DataSource?.EcomB2caDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate && x.STIN == item.STIN)?.Count() > 1)
                        {
                            ecomB2caValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;

                            errorMessage = "Duplicate STIN,POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                        }

                        // A null or empty SupplyType is flagged. Any non-empty value passes here.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            ecomB2caValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            errorMessage = "Supply Type Not given. ";
                            item.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                        }

                        // An empty POS is reported once. Only a non-empty POS is looked up in the
                        // state code list.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            ecomB2caValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage += errorMessage;

                            AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                        }
                        else
                        {

                            // Exact match against SharedLists.StateCodeList codes. No trimming or
                            // case folding is done.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                ecomB2caValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);

                            }
                        }


                        // Unlike the B2C pass, this guard tests GSTIN rather than STIN. An
                        // amendment row with no STIN still gets the tax-split checks.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            // Intra-state by POS prefix match or "INTRA" means IGST must be zero.
                            // Example: GSTIN "29…", POS "29", IGST 18 is flagged.
                            if (item.POS == GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTRA")
                            {
                                if ((item?.IGSTAmt ?? 0) > 0)
                                {
                                    ecomB2caValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";

                                    item.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                                }
                            }
                        }

                        // Inter-state by prefix mismatch or "INTER" flags rows whose CGST and SGST
                        // are both positive. A single positive component is not flagged.
                        if (!string.IsNullOrEmpty(item.POS) && !string.IsNullOrEmpty(GSTIN))
                        {
                            if (item.POS != GSTIN.Substring(0, 2) || (item?.SupplyType ?? "") == "INTER")
                            {
                                if ((item?.CGSTAmt ?? 0) > 0)
                                {
                                    if ((item?.SGSTAmt ?? 0) > 0)
                                    {
                                        ecomB2caValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.CGSTAmtValidationFlag = 2;
                                        item.SGSTAmtValidationFlag = 2;
                                        errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";

                                        item.ErrorMessage += errorMessage;
                                        AddErrorToValidationErrorList("EcomB2CA", item.STIN, "", item.POS, errorMessage);
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    // Any amendment failure turns the shared parent tabs and the B2CA sub-tab red.
                    if (!ecomB2caValid)
                    {

                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                        tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Red;

                        // Rebuilds the grouping on ctlUploadFlag, clearing the old descriptions
                        // first so groups do not repeat.
                        sfEcomB2cainv.ShowGroupDropArea = true;
                        sfEcomB2cainv.AutoExpandGroups = false;
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();

                        sfEcomB2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        });

                        // Expands only the last group in the view and leaves the rest collapsed.
                        Syncfusion.Data.Group lastGroup = null;
                        lastGroup = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 1] as Syncfusion.Data.Group;

                        sfEcomB2cainv.ExpandGroup(lastGroup);
                    }
                    else
                    {
                        // On a clean pass, the sub-tab goes black and the grid ungroups. The
                        // parent tabs keep whatever colour they had.
                        tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();
                    }
                }
                        }
            catch (Exception ex)
            {
                // Exceptions are logged, and whatever rows and grid state were already changed
                // stay as they are.
                Logger.DBError(ex, ProgressPanel);
            }


        }
    }
}
