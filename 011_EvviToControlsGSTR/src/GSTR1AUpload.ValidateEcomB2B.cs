/*
 * Validates the EcomB2B rows of a GSTR-1A upload one by one, resets and then sets each row's
 * per-field validation flags, and marks every failing row with upload flag "V". Each failure is
 * appended to the row's ErrorMessage and also passed to AddErrorToValidationErrorList. Several
 * checks compare a row against the whole EcomB2bDetail collection, and one compares it against
 * B2BInvs, so the result depends on every row loaded, including rows skipped by the loop. When any
 * row fails, the EcomB2B tabs turn red and the sfEcomB2binv grid is grouped by ctlUploadFlag.
 * Exceptions are logged through Logger.DBError and not rethrown.
 */
#region Namespace

using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Threading.Tasks;
using EvviTo;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Core;

#endregion Namespace

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Functions

        /// <summary>
        /// Runs on the caller's context between awaits, so it can touch the tab and grid controls
        /// directly; the awaited delays let the UI and the progress text refresh while it runs.
        /// </summary>
        public async Task ValidateEcomB2B()
        {
            try
            {
                // Yields for about 100 ms before any work, so the call returns to its caller at
                // once and the loop starts afterwards.
                await Task.Delay(100);
                // Starts true and is only ever set to false; a single failing check in any row is
                // enough to switch the tabs to red after the loop.
                bool blnValid = true;
                // Whether any checking happens at all is decided by the number of EcomB2bDetail
                // rows.
                int ds = DataSource?.EcomB2bDetail?.Count ?? 0;
                // Counts only the rows the loop visits, not all rows, and drives the progress
                // update every 100 rows.
                int CurrentRecord = 0;
                // Nullable because each count below goes through null-conditional access; if a
                // collection is null the count is null, and null > 1 is false, so no error is
                // raised.
                int? i;
                // Resets the tab colour first, so a red left by an earlier run does not remain
                // when there are no rows to check.
                tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                // Removes grouping left from an earlier failed run; the grid is grouped again
                // below only if this run finds errors.
                if (sfEcomB2binv.GroupColumnDescriptions != null && sfEcomB2binv.GroupColumnDescriptions.Count > 0)
                {
                    sfEcomB2binv.GroupColumnDescriptions.Clear();
                }
                // With no rows, nothing below runs and the grid stays ungrouped.
                if (ds > 0)
                {
                    // Rows with upload flag "U" are skipped, but the duplicate and consistency
                    // queries below still count them as they search the full collection.
                    foreach (var item in DataSource?.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string s1 = "";
                        CurrentRecord++;
                        // A GSTIN flag of 1 means it already passed the check-digit test and is
                        // kept, so that test is not repeated; any other value is cleared to 0 for
                        // this run.
                        if (item.RTINValidationFlag != 1)
                            item.RTINValidationFlag = 0;
                        if (item.STINValidationFlag != 1)
                            item.STINValidationFlag = 0;
                        // Every other field flag is cleared on each run, so 2 (failed) only
                        // reflects the checks made now.
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvNoValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierInvoiceValValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        // Clears ActionFlag for every visited row when the view mode contains
                        // "Save".
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        #region STIN
                        // An empty or null STIN fails at once; a non-empty one is tested only when
                        // it is not already flagged as valid.
                        if (!string.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                // Trims before validating, so leading or trailing spaces do not
                                // fail the GSTIN check.
                                if (GSTINValidator.validGstinWithCheckDigit(item.STIN.ToString().Trim()))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    s1 = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            s1 = "Invalid GSTIN. ";
                        }

                        // Records the GSTIN error: the message is appended to ErrorMessage, so
                        // messages from each failing check build up in one string per row.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + s1;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion STIN

                        #region RTIN
                        // Same rules as for STIN, applied to the RTIN and its own flag.
                        if (!string.IsNullOrEmpty(item.RTIN))
                        {
                            if (item.RTINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.RTIN.ToString().Trim()))
                                {
                                    item.RTINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.RTINValidationFlag = 2;
                                    s1 = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            s1 = "Invalid GSTIN. ";
                        }
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + s1;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion RTIN

                        #region InvNo
                        // First duplicate test: counts rows with the same non-empty RTIN and InvNo
                        // and the same STIN, Rate and SupplierInvoiceVal. The row itself is
                        // included, so two identical rows for INV1 at rate 18 and value 1180 give
                        // 2 and both fail.
                        i = DataSource?.EcomB2bDetail?.Where(x => !string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN && x.STIN == item.STIN && !string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo && x.Rate == item.Rate && x.SupplierInvoiceVal == item.SupplierInvoiceVal).Count();

                        if (i > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            s1 = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        else
                        {
                            // Second test, reached only if the first passes: counts distinct
                            // (RTIN, STIN, InvNo) combinations that share this InvNo. If INV1
                            // appears under two different STINs the result is 2, so the same
                            // number used by another party pair is a duplicate.
                            i = DataSource?.EcomB2bDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.STIN, x.InvNo }).Distinct().Count();

                            if (i > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                s1 = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + s1;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                            }
                            else
                            {

                                // Third test: adds POS to the distinct key. With RTIN and STIN
                                // equal, rows for INV1 with POS "27" and "29" give 2 combinations,
                                // so one invoice number must keep a single place of supply.
                                i = DataSource?.EcomB2bDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.POS }).Distinct().Count();
                                if (i > 1)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvNoValidationFlag = 2;
                                    s1 = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                    item.ErrorMessage = item.ErrorMessage + s1;
                                    AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                                }
                            }
                        }
                        #endregion InvNo

                        #region InvoiceDate
                        // Without a date none of the period or registration checks can run, so
                        // only this message is added.
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            s1 = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. For "032024" this builds
                            // 31/03/2024, the last day of the period, whatever the current culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                s1 = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + s1;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                            }
                            // Lower bound is 18 months before the first day of the filing period;
                            // for FilingPeriod "032024" the earliest allowed date is 1 September
                            // 2022, and any earlier date fails.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                s1 = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + s1;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                            }
                            // The registration date check runs only when Shared.CheckDate accepts
                            // RegistrationDate; DateTime.Parse then reads it in the current
                            // culture.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    s1 = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + s1;
                                    AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                                }
                            }
                        }
                        #endregion InvoiceDate

                        #region InvNo
                        // Runs after the duplicate checks above, so an empty InvNo can also have
                        // been counted there before failing here.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            s1 = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        else if (!Shared.checkPattern(item.InvNo, "^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                        {
                            // Fails if Shared.checkPattern rejects the number against the letters,
                            // digits, '-' and '/' pattern, or if it is longer than 16 characters;
                            // for example "INV 001" fails because of the space.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            s1 = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion InvNo

                        #region POS
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            s1 = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        else
                        {
                            // POS must exactly equal the Code of one entry in
                            // SharedLists.StateCodeList; no trimming or padding is applied, so a
                            // code written differently from the list fails.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                s1 = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + s1;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                            }
                        }
                        #endregion POS

                        #region InvoiceType
                        // Only presence is checked; any non-empty invoice type passes.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            s1 = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion InvoiceType

                        #region Supplier Invoice Value
                        // All rows of one invoice (same RTIN, STIN and InvNo) must carry one
                        // invoice value; rows for INV1 with values 1180 and 1200 give 2 distinct
                        // values and each of them fails.
                        i = DataSource?.EcomB2bDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN && x.InvNo == item.InvNo).Select(x => x.SupplierInvoiceVal).Distinct().Count();
                        if (i > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            s1 = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        else
                        {
                            // Checked only when the EcomB2B rows agree: looks in the B2BInvs
                            // collection for invoices with the same number and fails if they carry
                            // more than one InvoiceValue. This sets InvNoValidationFlag, not the
                            // invoice value flag.
                            i = DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvNo).Select(x => x.InvoiceValue).Distinct().Count();
                            if (i > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                s1 = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                                item.ErrorMessage = item.ErrorMessage + s1;
                                AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                            }
                        }

                        // A missing value counts as 0, and only negative values are rejected, so 0
                        // passes this check.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            s1 = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.RTIN, item.InvNo, item.POS, s1);
                        }
                        #endregion Supplier Invoice Value

                        #region Taxable
                        // A missing taxable value counts as 0; only negative values fail here.
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            s1 = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        // Compares within the row; taxable 1000 against invoice value 900 fails,
                        // and with the invoice value missing any positive taxable value fails,
                        // because the missing value counts as 0.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            s1 = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion Taxable

                        #region Rate
                        // More than one row for the same invoice at the same rate fails; two rows
                        // for INV1 both at rate 18 give 2, and both are flagged, so the lines for
                        // each rate must be merged into one row.
                        i = DataSource?.EcomB2bDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN && x.InvNo == item.InvNo && x.Rate == item.Rate).Count();

                        if (i > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            s1 = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + s1;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, s1);
                        }
                        #endregion Rate

                        // Every 100th visited row updates the progress text and pauses 50 ms so
                        // the panel can redraw.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomB2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // Runs once after every row has been checked, so the tab colours and grouping
                    // show the result for the whole set.
                    if (!blnValid)
                    {
                        tabEcomB2b.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                        // Grouping by ctlUploadFlag separates rows marked "V" from the rest;
                        // groups start collapsed so that only one is opened below.
                        sfEcomB2binv.ShowGroupDropArea = true;
                        sfEcomB2binv.AutoExpandGroups = false;
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                        sfEcomB2binv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        {
                            
                            ColumnName = "ctlUploadFlag",
                        });

                        // Takes the last group in the view's order and expands it; which flag
                        // value that group holds depends on the grid's group ordering.
                        Group by = null;
                        by = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 1] as Group;
                        sfEcomB2binv.ExpandGroup(by);
                    }
                    else
                    {
                        // Clears the grouping when every row passed, so the grid shows a flat list
                        // again.
                        tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the checks or the grid calls ends validation for the remaining
                // rows, and it is logged here instead of reaching the caller, so the caller gets
                // no signal that validation stopped early.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion Functions
    }
}
