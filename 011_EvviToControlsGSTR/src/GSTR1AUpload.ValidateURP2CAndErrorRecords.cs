/*
 * Validates the rows of the two e-commerce detail collections, EcomUrpToCDetail and
 * EcomUrpToCaDetail, and switches several invoice grids between showing every row and showing only
 * failed rows. Both validation methods take the same path: a short delay, then for each row not
 * flagged "U" a reset of its flags, then checks for duplicate POS/SupplyType/Rate, a missing
 * supply type, a missing or unknown POS, and tax heads that do not fit INTRA or INTER supply. Each
 * failure marks the row "V", appends text to its ErrorMessage and goes through
 * AddErrorToValidationErrorList, which numbers entries from the shared ErrorSNo counter. After the
 * loop, any failure turns the related tabs red and groups the grid by ctlUploadFlag. The click
 * handlers filter one grid each on ctlUploadFlag "V", or clear that filter.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Validate EcomURP2CGstr1
        /// <summary>
        /// Validate EcomURP2CGstr1
        /// </summary>
        /// <returns></returns>


        public async Task ValidateEcomURP2C()
        {
            // Any exception from validation or from the grid updates is caught and logged below,
            // so the caller's await completes normally even when validation stops partway.
            try
            {
                // Yields for 100 ms before any row or control is touched.
                await Task.Delay(100);
                // Stays true only while every checked row passes all checks. A single failure
                // anywhere sets it false, and that decides the red tabs and the grouping after the
                // loop.
                Boolean flag = true;

                // Resets the tab colour first so a red left by an earlier run does not persist
                // when this run finds no errors.
                tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Black;
                // A null DataSource, a null collection or an empty collection makes this
                // comparison false, so nothing is validated and the grid grouping is left as it
                // was.
                if (this.DataSource?.EcomUrpToCDetail?.Count > 0)
                {

                    // Rows whose ctlUploadFlag is "U" are skipped and keep their flags and
                    // messages. Every other row is judged afresh, including rows marked "V" by an
                    // earlier run.
                    foreach (var item in this.DataSource?.EcomUrpToCDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMsg = "";
                        // Clears every per-field flag, the message and ctlUploadFlag so the row is
                        // judged from scratch. It ends with ctlUploadFlag "" if it passes and "V"
                        // if any check below fails.
                        item.CGSTAmtValidationFlag = ValidateFlag.None;
                        item.CGSTAmtValidationFlag = ValidateFlag.None;
                        item.IGSTAmtValidationFlag = ValidateFlag.None;
                        item.InvCessAmtValidationFlag = ValidateFlag.None;
                        item.POSValidationFlag = ValidateFlag.None;
                        item.RateValidationFlag = ValidateFlag.None;
                        item.SGSTAmtValidationFlag = ValidateFlag.None;
                        item.TaxableValueValidationFlag = ValidateFlag.None;
                        item.SupplyTypeValidationFlag = ValidateFlag.None;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // ActionFlag is cleared only when the view mode text contains "Save". In
                        // other modes it is kept as loaded.
                        if (this.DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Counts matching rows across the whole collection, including "U" rows and
                        // the row itself, so a count above 1 means at least one other row shares
                        // POS, SupplyType and Rate. For example, two rows with POS "X", INTER and
                        // Rate 5 each see a count of 2, so both rows are flagged, not only the
                        // second.
                        var dupItemCount = this.DataSource?.EcomUrpToCDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count();

                        if (dupItemCount > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = ValidateFlag.Invalid;
                            item.SupplyTypeValidationFlag = ValidateFlag.Invalid;
                            // Each message ends with a space because the checks are independent
                            // and a row can collect several messages, appended one after another
                            // in ErrorMessage.
                            errorMsg = "Duplicate POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, errorMsg, "", "", 0);
                        }

                        // String.IsNullOrEmpty lets a whitespace-only supply type pass this check.
                        // That value then matches neither INTRA nor INTER below, so no tax check
                        // runs for it.
                        if (String.IsNullOrEmpty(item.SupplyType))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = ValidateFlag.Invalid;
                            errorMsg = "Supply Type Not given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, errorMsg, "", "", 0);
                        }

                        // An empty POS and an unknown POS give different messages and never both,
                        // because the lookup runs only in the else branch.
                        if (String.IsNullOrEmpty(item.POS))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = ValidateFlag.Invalid;
                            errorMsg = "POS Not Given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, errorMsg, "", "", 0);
                        }
                        else
                        {
                            // A non-empty POS must equal some Code in SharedLists.StateCodeList
                            // exactly. The string comparison is ordinal and case-sensitive.
                            var state = SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count();
                            if (state == 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, errorMsg, "", "", 0);
                            }
                        }
                        // The supply type must match "INTRA" exactly. Other casing, or any other
                        // value, skips this tax check.
                        if ((item?.SupplyType ?? "") == "INTRA")
                        {
                            // Only a positive IGST amount fails an INTRA row. A null amount counts
                            // as 0, and zero passes.
                            if ((item?.IGSTAmt ?? 0) > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2C", "", "",  item.POS, errorMsg, "", "", 0);
                            }
                        }
                        // The "INTER" check is also an exact match, and it is independent of the
                        // INTRA check above.
                        if ((item?.SupplyType ?? "") == "INTER")
                        {
                            // An INTER row fails only when CGST and SGST are both positive. CGST 9
                            // with SGST 0 passes, while CGST 9 with SGST 9 fails and marks both
                            // fields.
                            if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = ValidateFlag.Invalid;
                                item.SGSTAmtValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2C", "", "", item.POS, errorMsg, "", "", 0);
                            }
                        }
                    }
                    // Runs once after every row has been checked, so the tabs and grid reflect the
                    // whole collection rather than the last row.
                    if (flag == false)
                    {
                        // The two parent tabs are turned red along with the section tab, so the
                        // error stays visible whichever tab level is open.
                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                        tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Red;
                        // AutoExpandGroups is turned off so the groups created next start
                        // collapsed, except the one expanded explicitly below.
                        sfEcomUrp2cinv.ShowGroupDropArea = true;
                        sfEcomUrp2cinv.AutoExpandGroups = false;
                        // The existing descriptions are cleared before adding, so repeated runs do
                        // not stack several ctlUploadFlag groupings.
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag separates rows by their result ("", "V" or
                        // "U"), so failed rows sit together.
                        sfEcomUrp2cinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Group group = null;
                        // Takes the last group in the view's current group order and expands only
                        // that one. The other groups stay collapsed.
                        group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 1] as Group;
                        sfEcomUrp2cinv.ExpandGroup(group);
                    }
                    else
                    {
                        // On success only the section tab is reset and grouping removed. This
                        // branch does not reset TabEcomOrEcomA or TabEcom.
                        tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs through Logger.DBError together with ProgressPanel and does not rethrow.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion


        #region Validate EcomURP2CAGstr1
        /// <summary>
        /// Validate EcomURP2CAGstr1
        /// </summary>
        /// <returns></returns>

        public async Task ValidateEcomURP2CA()
        {
            // Same steps as ValidateEcomURP2C, but on EcomUrpToCaDetail, with section name
            // "EcomURP2CA", the TabEcomA tab and the sfEcomUrp2cainv grid.
            try
            {
                // Yields for 100 ms before validation starts, as in the other method.
                await Task.Delay(100);
                // Becomes false on the first failing row and decides the red tabs and grouping
                // after the loop.
                Boolean flag = true;

                // Cleared first so a red left by an earlier run does not remain after a clean
                // pass.
                tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Black;
                // Null or empty data skips everything, leaving the tab black and any earlier
                // grouping in place.
                if (this.DataSource?.EcomUrpToCaDetail?.Count > 0)
                {

                    // Rows already marked "U" are excluded from re-validation and keep their
                    // earlier state.
                    foreach (var item in this.DataSource?.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMsg = "";
                        // Resets every field flag, the message and the upload flag so stale "V"
                        // marks from a previous run disappear unless a check fails again.
                        item.CGSTAmtValidationFlag = ValidateFlag.None;
                        item.CGSTAmtValidationFlag = ValidateFlag.None;
                        item.IGSTAmtValidationFlag = ValidateFlag.None;
                        item.InvCessAmtValidationFlag = ValidateFlag.None;
                        item.POSValidationFlag = ValidateFlag.None;
                        item.RateValidationFlag = ValidateFlag.None;
                        item.SGSTAmtValidationFlag = ValidateFlag.None;
                        item.TaxableValueValidationFlag = ValidateFlag.None;
                        item.SupplyTypeValidationFlag = ValidateFlag.None;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // ActionFlag is cleared only when ViewMode contains "Save".
                        if (this.DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // The duplicate count scans all amendment rows, "U" rows included, and
                        // counts the row itself. Every member of a duplicate set is therefore
                        // flagged.
                        var dupItemCount = this.DataSource?.EcomUrpToCaDetail?.Where(x => x.POS == item.POS && x.SupplyType == item.SupplyType && x.Rate == item.Rate).Count();

                        if (dupItemCount > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = ValidateFlag.Invalid;
                            item.SupplyTypeValidationFlag = ValidateFlag.Invalid;
                            errorMsg = "Duplicate POS, Rate and SupplyType Entry. Do the distinct entry for each rate. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "",item.POS, errorMsg, "", "", 0);
                        }

                        // Errors for this collection are logged under section "EcomURP2CA", which
                        // keeps them apart from the non-amendment entries in ValidationErrorList.
                        if (String.IsNullOrEmpty(item.SupplyType))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = ValidateFlag.Invalid;
                            errorMsg = "Supply Type Not given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, errorMsg, "", "", 0);
                        }

                        // A missing POS is reported once here. The state lookup in the else branch
                        // applies only to a non-empty POS.
                        if (String.IsNullOrEmpty(item.POS))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = ValidateFlag.Invalid;
                            errorMsg = "POS Not Given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, errorMsg, "", "", 0);
                        }
                        else
                        {
                            // A POS passes only if it equals a Code in SharedLists.StateCodeList.
                            var state = SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count();
                            if (state == 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, errorMsg, "", "", 0);
                            }
                        }
                        // An exact "INTRA" match is required. A positive IGST amount, with null
                        // taken as 0, then fails the row.
                        if ((item?.SupplyType ?? "") == "INTRA")
                        {
                            if ((item?.IGSTAmt ?? 0) > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, errorMsg, "", "", 0);
                            }
                        }
                        // For "INTER", the row fails only when both CGST and SGST are above zero.
                        // A single positive head passes.
                        if ((item?.SupplyType ?? "") == "INTER")
                        {
                            if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = ValidateFlag.Invalid;
                                item.SGSTAmtValidationFlag = ValidateFlag.Invalid;
                                errorMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EcomURP2CA", "", "", item.POS, errorMsg, "", "", 0);
                            }
                        }
                    }
                    // Decided once for the whole collection after the loop.
                    if (flag == false)
                    {
                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        // TabEcomA is the amendment counterpart of TabEcom in the other method.
                        // TabEcomOrEcomA is shared by both methods.
                        TabEcomA.Foreground = System.Windows.Media.Brushes.Red; 
                        tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Red;
                        sfEcomUrp2cainv.ShowGroupDropArea = true;
                        sfEcomUrp2cainv.AutoExpandGroups = false;
                        // Grouping is replaced, not stacked, before grouping by ctlUploadFlag.
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Group group = null;
                        // Only the last group in the view's order is expanded, since
                        // AutoExpandGroups was turned off.
                        group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 1] as Group;
                        sfEcomUrp2cainv.ExpandGroup(group);
                    }
                    else
                    {
                        // A clean pass resets only this tab and removes the grouping. The parent
                        // tabs keep whatever colour they had.
                        tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion

        #region Add_Error_To_Validation_Error_List
        /// <summary>
        /// Add validation errors to the ErrorsList
        /// </summary>
        /// <param name="SectionName"></param>
        /// <param name="ErrorGSTIN"></param>
        /// <param name="InvNoteNo"></param>
        /// <param name="POS"></param>
        /// <param name="ValidationError"></param>
        /// <param name="HSN"></param>
        /// <param name="HSNDesc"></param>
        /// <param name="HSNRate"></param>
        public void AddErrorToValidationErrorList(string SectionName, string ErrorGSTIN, string InvNoteNo, string POS, string ValidationError,
            string HSN = "", string HSNDesc = "", double HSNRate = 0)
        {
            // A null or empty message adds nothing and leaves ErrorSNo unchanged, so numbering
            // stays consecutive across the entries actually stored.
            if (!String.IsNullOrEmpty(ValidationError))
            {
                // The GSTIN, invoice number, HSN and rate fields are copied as given. The
                // validation methods above pass empty strings and 0 for them, and fill only the
                // section, POS and message.
                ErrorModel err = new ErrorModel();
                err.GSTIN = ErrorGSTIN;
                err.InvNoteNo = InvNoteNo;
                err.POS = POS;
                err.SectionName = SectionName;
                // SNo comes from the shared ErrorSNo counter, which advances only after the add.
                // If ErrorSNo is 4, this entry gets SNo 4 and the next one gets 5, regardless of
                // which section logs it.
                err.SNo = ErrorSNo;
                err.ValidationError = ValidationError;
                err.HSN = HSN;
                err.HSNDescription = HSNDesc;
                err.Rate = HSNRate;


                // Entries are appended in call order, so within one run the list follows the row
                // order of each validated collection.
                ValidationErrorList.Add(err);
                ErrorSNo++;
            }
        }
        #endregion

        /// <summary>
        /// Limits sfb2binv to rows that validation marked "V".
        /// </summary>
        private async void btnB2BErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message box only informs the user. The handler still goes on to apply the
                // filter, which then matches whatever "V" rows exist.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and all filters are cleared first so the "V" predicate added next is
                // the only one. Without the clear, each click would add another predicate to the
                // column.
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();
                // An Equals predicate on ctlUploadFlag keeps only rows whose flag is exactly "V".
                // Rows marked "U" or "" are hidden.
                sfb2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                // The predicate takes effect in the view only after RefreshFilter.
                sfb2binv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full sfb2binv view by dropping grouping and every filter. Nothing in the
        /// data is changed.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Same error-only view as the B2B handler, applied to sfb2bainv.
        /// </summary>
        private async void btnB2BAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    // The warning does not stop the handler; the filter below is still applied.
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();

                // Shows only rows flagged "V", after any earlier predicates were removed by
                // ClearFilters.
                sfb2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfb2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfb2bainv so every row is shown again.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        /// <summary>
        /// Error-only view for sfb2clinv, following the same clear-then-filter order.
        /// </summary>
        private async void btnB2CLErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfb2clinv.GroupColumnDescriptions.Clear();
                sfb2clinv.ClearFilters();

                // Filters on the exact value "V" written by validation.
                sfb2clinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfb2clinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Returns sfb2clinv to an ungrouped, unfiltered view.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for sfb2clainv. It warns when validation has not been completed, but
        /// still filters.
        /// </summary>
        private async void btnB2CLAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfb2clainv.GroupColumnDescriptions.Clear();
                sfb2clainv.ClearFilters();

                // Adds the single "V" predicate after the clear above.
                sfb2clainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfb2clainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Drops grouping and filters on sfb2clainv so every row is listed.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for sfexpinv, in the same clear, filter and refresh order as the other
        /// grids.
        /// </summary>
        private async void btnExportErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfexpinv.GroupColumnDescriptions.Clear();
                sfexpinv.ClearFilters();

                // Only rows whose ctlUploadFlag equals "V" stay visible.
                sfexpinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfexpinv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfexpinv and refreshes, showing every row.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Error-only view for sfexpainv. The warning shown when validation has not been completed
        /// does not prevent the filtering.
        /// </summary>
        private async void btnExportAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfexpainv.GroupColumnDescriptions.Clear();
                sfexpainv.ClearFilters();

                // Predicate on ctlUploadFlag equal to "V". RefreshFilter applies it.
                sfexpainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfexpainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full, ungrouped sfexpainv view.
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
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
