/*
 * Runs per-row checks over DataSource's EcomUrpToCDetail and EcomUrpToCaDetail lists. A failing
 * row gets ctlUploadFlag "V", a per-field flag of 2 and an ErrorMessage built up from each failed
 * check, and every failure is also added to ValidationErrorList through
 * AddErrorToValidationErrorList with a running ErrorSNo. When any row fails, the related tab
 * headers turn red and the grid is grouped by ctlUploadFlag, so flagged rows sit together. The
 * click handlers switch the B2B, B2BA, B2CL, B2CLA, export and export-amendment grids between rows
 * whose ctlUploadFlag is "V" and all rows, so the error views depend on a validation pass having
 * set those flags.
 */
#pragma warning restore 1591

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR1
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Properties

        /// <summary>
        /// Leaves validationflag false if any check fails on any row not flagged "U". One row can
        /// fail several checks; each failure adds its text to ErrorMessage and one entry to
        /// ValidationErrorList. Exceptions are logged through Logger.DBError and not rethrown, so
        /// the returned task always completes normally.
        /// </summary>
        public async Task ValidateEcomURP2C()
        {
            try
            {
                // Yields for 100 ms before touching any brushes or grids; everything below runs
                // after the await.
                await Task.Delay(100);
                var validationflag = true;
                // The tab is reset before the list check, so a null or empty list, which skips all
                // the work below, also leaves the tab black.
                tabEcomUrp2c.Foreground = Brushes.Black;
                // If DataSource or the list is null, the lifted comparison is false and the grid
                // grouping is left as it was.
                if (DataSource?.EcomUrpToCDetail?.Count > 0)
                {
                    // Rows flagged "U" are skipped and keep their old flags and messages. Where is
                    // evaluated lazily, one row at a time, so rewriting ctlUploadFlag on the
                    // current row inside the loop does not change which rows are visited.
                    foreach (Gstr1.DBEcomUrpToCDetail item in DataSource?.EcomUrpToCDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the text of the check that failed most recently; it is reused for
                        // both ErrorMessage and the error list.
                        var valLine = "";
                        // Every field flag is set back to 0 so that a flag of 2 from an earlier
                        // pass does not survive a row that now passes.
                        item.CGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.ErrorMessage = "";
                        // After this pass a visited row ends with ctlUploadFlag either "" or "V",
                        // because only a failing check below sets it again.
                        item.ctlUploadFlag = "";
                        // Uses a substring match on ViewMode, so any mode whose name contains
                        // "Save" clears ActionFlag.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Counts over the whole list, including "U" rows and the row itself, so a
                        // count above 1 means another row has the same POS, SupplyType and Rate.
                        // Example: rows A and B both have POS "P", "INTER" and rate 18; each sees
                        // a count of 2, so both are flagged and two entries are added.
                        if (DataSource?.EcomUrpToCDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            valLine = "Duplicate POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            // The GSTIN and invoice number are passed as empty strings, so POS is
                            // the only row identifier in the error entry.
                            AddErrorToValidationErrorList("EcomURP2C", "",  "", item.POS, valLine );
                        }

                        // Runs even when the duplicate check above has already failed, so a row's
                        // ErrorMessage can hold several messages one after another.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            valLine = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            AddErrorToValidationErrorList("EcomURP2C", "",  "", item.POS, valLine);
                        }

                        // An empty POS is reported here only; the else branch checks a POS that is
                        // present against the state code list.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            valLine = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            AddErrorToValidationErrorList("EcomURP2C", "",  "", item.POS, valLine);
                        }
                        else
                        {
                            // Needs an exact, case-sensitive match with a Code in
                            // SharedLists.StateCodeList. This message is added only for a POS that
                            // is present but not found.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                valLine = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, valLine);
                            }
                        }

                        // Exact, case-sensitive comparison: any SupplyType other than "INTRA" or
                        // "INTER" skips both amount checks. An empty one has already been reported
                        // above.
                        if ((item?.SupplyType ?? "") == "INTRA")
                        {
                            // A null IGSTAmt counts as 0, so only a positive IGST amount fails an
                            // "INTRA" row.
                            if ((item?.IGSTAmt ?? 0) > 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                valLine = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, valLine);
                            }
                        }

                        if ((item?.SupplyType ?? "") == "INTER")
                        {
                            // Fails only when CGST and SGST are both positive. An "INTER" row with
                            // one of them positive and the other zero or null passes this check.
                            if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = 2;
                                item.SGSTAmtValidationFlag = 2;
                                valLine = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, valLine);
                            }
                        }

                    }
                    //Highlight the errors files for correction.
                    if (validationflag == false)
                    {
                        // Marks the parent tab, the Ecom tab and the row tab, so the failing
                        // section can be found from the top level.
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;
                        tabEcomUrp2c.Foreground = Brushes.Red;
                        // Shows the group drop area and keeps groups collapsed, so only the group
                        // expanded below is open.
                        sfEcomUrp2cinv.ShowGroupDropArea = true;
                        sfEcomUrp2cinv.AutoExpandGroups = false;
                        // Clears before adding, so repeated runs do not stack a second grouping on
                        // ctlUploadFlag.
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Expands the last group in the view's group list. Which ctlUploadFlag
                        // value that group holds depends on how the grid orders its groups.
                        group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfEcomUrp2cinv.ExpandGroup(group);
                    }
                    else
                    {
                        tabEcomUrp2c.Foreground = Brushes.Black;
                        // Removes the ctlUploadFlag grouping that an earlier failed run may have
                        // set, so the grid returns to a flat list.
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here is logged and swallowed, which leaves the rows and tabs as
                // the loop left them.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs the same checks as ValidateEcomURP2C, but on EcomUrpToCaDetail rows, using the
        /// section name "EcomURP2CA" and the TabEcomA, tabEcomUrp2ca and sfEcomUrp2cainv controls.
        /// The two methods share no code, so a rule changed in one stays as it was in the other.
        /// </summary>
        public async Task ValidateEcomURP2CA()
        {
            try
            {
                await Task.Delay(100);
                var validationflag = true;
                tabEcomUrp2ca.Foreground = Brushes.Black;
                // A null DataSource or list skips validation and leaves the tab black from the
                // line above.
                if (DataSource?.EcomUrpToCaDetail?.Count > 0)
                {
                    foreach (Gstr1.DBEcomUrpToCaDetail item in DataSource?.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var valLine = "";
                        item.CGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // The duplicate test covers every row in EcomUrpToCaDetail, including "U"
                        // rows, and each row in a duplicate set is flagged and reported on its
                        // own.
                        if (DataSource?.EcomUrpToCaDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count() > 1)
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            item.SupplyTypeValidationFlag = 2;
                            valLine = "Duplicate POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                        }

                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            valLine = "Supply Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            validationflag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            valLine = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + valLine;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                        }
                        else
                        {
                            // A POS that is present must exactly match a Code in
                            // SharedLists.StateCodeList.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                valLine = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                            }
                        }

                        if ((item?.SupplyType ?? "") == "INTRA")
                        {
                            if ((item?.IGSTAmt ?? 0) > 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                valLine = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                            }
                        }

                        if ((item?.SupplyType ?? "") == "INTER")
                        {
                            // Both CGST and SGST must be positive for this "INTER" check to fail.
                            if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                            {
                                validationflag = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = 2;
                                item.SGSTAmtValidationFlag = 2;
                                valLine = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + valLine;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, valLine);
                            }
                        }

                    }
                    //Highlight the errors files for correction.
                    if (validationflag == false)
                    {
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcomA.Foreground = Brushes.Red;
                        tabEcomUrp2ca.Foreground = Brushes.Red;
                        sfEcomUrp2cainv.ShowGroupDropArea = true;
                        sfEcomUrp2cainv.AutoExpandGroups = false;
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Expands the last group in the view after grouping by ctlUploadFlag, as
                        // the non-amendment method does.
                        group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfEcomUrp2cainv.ExpandGroup(group);
                    }
                    else
                    {
                        tabEcomUrp2ca.Foreground = Brushes.Black;
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Adds one ErrorModel to ValidationErrorList, numbered with the current ErrorSNo. A null
        /// or empty ValidationError adds nothing and leaves ErrorSNo unchanged. The HSN arguments
        /// default to "" and 0, and the callers in this class leave them at those defaults.
        /// </summary>
        public void AddErrorToValidationErrorList(string SectionName, string ErrorGSTIN, string InvNoteNo, string POS, string ValidationError, string HSN = "", string HSNDesc = "", Double HSNRate = 0)
        {
            if (!(string.IsNullOrEmpty(ValidationError)))
            {
                var valitem = new ErrorModel();
                valitem.GSTIN = ErrorGSTIN;
                valitem.InvNoteNo = InvNoteNo;
                valitem.POS = POS;
                valitem.SectionName = SectionName;
                // SNo takes the counter value before it is increased. Example: with ErrorSNo at 5,
                // this entry gets SNo 5 and the counter moves to 6.
                valitem.SNo = ErrorSNo;
                valitem.ValidationError = ValidationError;
                valitem.HSN = HSN;
                valitem.HSNDescription = HSNDesc;
                valitem.Rate = HSNRate;
                ValidationErrorList.Add(valitem);
                // Increased only after a successful Add, so entries are numbered one after another
                // with no gaps.
                ErrorSNo = ErrorSNo + 1;
            }
        }

        #endregion

        #region Record Count Button

        /// <summary>
        /// Shows only B2B rows whose ctlUploadFlag is "V". async void is the event-handler form, so
        /// errors are caught inside and logged instead of escaping.
        /// </summary>
        private async void btnB2BErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message only informs the user. The handler goes on and applies the filter
                // anyway, which on unvalidated data matches only rows that already carry "V".
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and existing filters are cleared first, so the "V" predicate added next
                // is the only filter in effect.
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();
                // Looks the column up by the name "ctlUploadFlag", so the grid must have a column
                // with that mapping name. Equals keeps only rows whose flag is exactly "V".
                sfb2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                // RefreshFilter applies the new predicate to the grid's view.
                sfb2binv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows all B2B rows again by removing both grouping and filters.
        /// </summary>
        private async void btnB2BAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();
                sfb2binv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Same error-only filter as the B2B handler, applied to the B2BA grid sfb2bainv.
        /// </summary>
        private async void btnB2BAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();
                sfb2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfb2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Removes grouping and filters from sfb2bainv, so every B2BA row shows again.
        /// </summary>
        private async void btnB2BAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();
                sfb2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filters the B2CL grid sfb2clinv down to rows flagged "V". The validation reminder does
        /// not stop the filter.
        /// </summary>
        private async void btnB2CLErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfb2clinv.GroupColumnDescriptions.Clear();
                sfb2clinv.ClearFilters();
                sfb2clinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfb2clinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full B2CL list by clearing grouping and filters on sfb2clinv.
        /// </summary>
        private async void btnB2CLAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2clinv.GroupColumnDescriptions.Clear();
                sfb2clinv.ClearFilters();
                sfb2clinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows only rows flagged "V" in the B2CLA grid sfb2clainv, after clearing its grouping
        /// and previous filters.
        /// </summary>
        private async void btnB2CLAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfb2clainv.GroupColumnDescriptions.Clear();
                sfb2clainv.ClearFilters();
                sfb2clainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfb2clainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfb2clainv so every B2CLA row shows again.
        /// </summary>
        private async void btnB2CLAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2clainv.GroupColumnDescriptions.Clear();
                sfb2clainv.ClearFilters();
                sfb2clainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows only rows flagged "V" in the export grid sfexpinv, after clearing its grouping and
        /// previous filters.
        /// </summary>
        private async void btnExportErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfexpinv.GroupColumnDescriptions.Clear();
                sfexpinv.ClearFilters();
                sfexpinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfexpinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores every row in sfexpinv by removing grouping and filters.
        /// </summary>
        private async void btnExportAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfexpinv.GroupColumnDescriptions.Clear();
                sfexpinv.ClearFilters();
                sfexpinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows only rows flagged "V" in the export-amendment grid sfexpainv, after clearing its
        /// grouping and previous filters.
        /// </summary>
        private async void btnExportAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfexpainv.GroupColumnDescriptions.Clear();
                sfexpainv.ClearFilters();
                sfexpainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfexpainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfexpainv so every export-amendment row shows again.
        /// </summary>
        private async void btnExportAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfexpainv.GroupColumnDescriptions.Clear();
                sfexpainv.ClearFilters();
                sfexpainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion Record Count Button
    }
}
