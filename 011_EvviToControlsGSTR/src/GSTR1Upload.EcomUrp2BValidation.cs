/*
 * Validates every e-commerce URP2B detail row whose upload flag is not "U", and marks the ones
 * that break a rule. For each row it first clears the previous pass's flags and message. It then
 * runs the GSTIN, duplicate, date, invoice number, POS, type, value and rate checks. Each failure
 * sets the row flag to "V", sets the matching field flag to 2, appends a message and records the
 * error through AddErrorToValidationErrorList. After the loop, any failure colours the tabs red
 * and groups the grid by the row flag, so the failing rows gather in one group.
 */
#region using

using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Group = Syncfusion.Data.Group;

#endregion

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        public async Task ValidateEcomURP2B()
        {
            try
            {
                // Yields once before the long synchronous loop, so the UI can show the progress
                // panel before validation starts.
                await Task.Delay(100);

                bool blnValid = true;
                // Counts all rows, including those flagged "U". When there are none, the method
                // only resets the tab colour and grid grouping.
                int ds = DataSource?.EcomUrpToBDetail?.Count ?? 0;
                int CurrentRecord = 0;
                // The colour and grouping are reset up front, so a clean run leaves no red tab or
                // error grouping from an earlier failed pass.
                tabEcomUrp2b.Foreground = Brushes.Black;
                if (sfEcomUrp2binv.GroupColumnDescriptions != null && (sfEcomUrp2binv.GroupColumnDescriptions)?.Count > 0)
                {
                    (sfEcomUrp2binv.GroupColumnDescriptions)?.Clear();
                }

                if (ds > 0)
                {
                    // Rows flagged "U" are skipped, but the duplicate and consistency queries
                    // below still scan the whole list, so those rows can still cause other rows to
                    // fail.
                    foreach (var item in DataSource?.EcomUrpToBDetail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Counts only the rows actually processed. It drives the progress text
                        // every 100 rows.
                        CurrentRecord = CurrentRecord + 1;

                        // Holds only the latest check's message. Each failing check overwrites it
                        // and then appends it to ErrorMessage, so one row can collect several
                        // messages in the order of the checks.
                        string currErrorMessage = "";

                        // A GSTIN that passed on an earlier run keeps flag 1 and is not checked
                        // again below. Every other flag, the message and the row flag are reset on
                        // each pass, so stale errors from a previous validation do not linger.
                        if (item.RTINValidationFlag != 1)
                        {
                            item.RTINValidationFlag = 0;
                        }

                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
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

                        // When the view mode text contains "Save", ActionFlag is blanked on every
                        // processed row, whether or not the row passes.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // A null or empty GSTIN always fails. A non-empty one is checked with its
                        // check digit only when it has not already passed, and it is trimmed
                        // first.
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
                                    currErrorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            currErrorMessage = "Invalid GSTIN. ";
                        }

                        // The row flag was cleared above, so "V" here means the GSTIN check failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            // ErrorMessage was emptied above, so at this point the GSTIN message
                            // is always the first entry.
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // Rows count as exact duplicates when RTIN, InvNo, Rate and
                        // SupplierInvoiceVal all match and both numbers are non-empty. For
                        // example, two identical lines for invoice A1 at rate 18 and value 1180
                        // give a count of 2, so both rows are flagged.
                        if ((DataSource?.EcomUrpToBDetail?.Where(x => (!string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN) && (!string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo) && x.Rate == item.Rate && x.SupplierInvoiceVal == item.SupplierInvoiceVal)?.Count()) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            currErrorMessage = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }
                        else if ((DataSource?.EcomUrpToBDetail?.Where(x => (x.InvNo == item.InvNo))?.Select(x => new { x.RTIN, x.InvNo })?.Distinct()?.Count()) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            currErrorMessage = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }
                        else if ((DataSource?.EcomUrpToBDetail?.Where(x => (x.InvNo == item.InvNo))?.Select(x => new { x.RTIN, x.InvNo, x.POS })?.Distinct()?.Count()) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            currErrorMessage = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // With no date, the return-period, 18-month and registration checks are
                        // skipped entirely.
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            currErrorMessage = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY: characters 0-1 are the month and 2-5
                            // the year. This builds the last day of that month, e.g. "032024"
                            // gives 31/03/2024, whatever the current culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                currErrorMessage = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                            }

                            // The lower bound is the first day of the filing month minus 18
                            // months. For example, "032024" gives 01/03/2024, and the bound is
                            // 01/09/2022. Because the comparison is strict, 01/09/2022 passes and
                            // 31/08/2022 fails.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                currErrorMessage = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                            }

                            // RegistrationDate is a string. It is parsed, using the current
                            // culture, only when Shared.CheckDate returns true for it; otherwise
                            // this check is skipped.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    currErrorMessage = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                                    AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                                }
                            }
                        }

                        // An empty number gets only the "Not Given" message. The pattern and
                        // length check runs only on a non-empty value.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            currErrorMessage = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }
                        else if (!Shared.checkPattern(item.InvNo, @"^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            currErrorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            currErrorMessage = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }
                        else
                        {
                            // POS must exactly equal a Code in SharedLists.StateCodeList. A value
                            // matching no entry gives a total of 0.
                            int total = (from x in SharedLists.StateCodeList where x.Code == item.POS select x)?.Count() ?? 0;

                            if (total == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                currErrorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                                AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                            }
                        }

                        // Only the presence of InvoiceType is checked, not its value.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            currErrorMessage = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // Collects the distinct invoice values among rows with the same GSTIN and
                        // invoice number. For example, two rate lines of A1 with values 1180 and
                        // 1200 give 2, and both rows are flagged.
                        var InvValueCheck = DataSource?.EcomUrpToBDetail?.Where(x => x.RTIN == item.RTIN && x.InvNo == item.InvNo)?.Select(x => x.SupplierInvoiceVal).Distinct().Count();

                        if (InvValueCheck > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            currErrorMessage = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // A null value counts as 0. Only negative values fail, so a zero invoice
                        // value passes.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            currErrorMessage = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            currErrorMessage = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // Nulls count as 0. For example, a taxable value of 1000 against an
                        // invoice value of 900 fails, and any positive taxable value fails when
                        // the invoice value is null.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            currErrorMessage = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // More than one row with the same GSTIN, invoice number and rate means the
                        // lines at that rate were not merged. An exact duplicate caught above
                        // therefore also receives this message.
                        var InvRateCheck = DataSource?.EcomUrpToBDetail?.Where(x => (x.RTIN == item.RTIN && x.InvNo == item.InvNo && x.Rate == item.Rate))?.Count();

                        if (InvRateCheck > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            currErrorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + currErrorMessage;
                            AddErrorToValidationErrorList("EcomURP2B", item.RTIN, item.InvNo, item.POS, currErrorMessage);
                        }

                        // Every 100th processed row, the progress text is updated and a short
                        // await lets the UI repaint. For example, it shows "... 200 Done." after
                        // the 200th row.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomURP2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }

                    // blnValid turns false on any failed check in any row. One bad row is enough
                    // to mark the tab, its parent tabs and the grid.
                    if (!blnValid)
                    {
                        tabEcomUrp2b.Foreground = Brushes.Red;
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcom.Foreground = Brushes.Red;
                        sfEcomUrp2binv.ShowGroupDropArea = true;
                        // Groups start collapsed. Only the last group in the view is then
                        // expanded.
                        sfEcomUrp2binv.AutoExpandGroups = false;
                        (sfEcomUrp2binv.GroupColumnDescriptions)?.Clear();
                        (sfEcomUrp2binv.GroupColumnDescriptions)?.Add(new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"

                        });
                        // Groups are built from ctlUploadFlag values, which are only "" or "V"
                        // after this pass. The last entry in the view's Groups list is the one
                        // expanded.
                        var grp = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 1] as Group;
                        sfEcomUrp2binv.ExpandGroup(grp);
                    }
                    else
                    {
                        // Only this tab is reset here. TabEcomOrEcomA and TabEcom keep whatever
                        // colour they already had.
                        tabEcomUrp2b.Foreground = Brushes.Black;
                        (sfEcomUrp2binv.GroupColumnDescriptions)?.Clear();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception is logged and not rethrown. Rows processed before the failure keep
                // the flags and messages already set on them.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
    }
}
