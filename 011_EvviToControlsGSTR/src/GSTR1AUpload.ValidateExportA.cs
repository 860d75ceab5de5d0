/*
 * Checks every amendment export row not flagged "U" against the filing period, the invoice-number
 * format, duplicates and tax and shipping rules, and writes the results back onto each row. The
 * method rewrites each row's error text and per-field flags, so nothing carries over from an
 * earlier run. Each failure sets the row's ctlUploadFlag to "V", appends the message to
 * ErrorMessage and also passes it to AddErrorToValidationErrorList under the "EXPORT_A" tag with
 * the invoice number. Once all rows are checked, the tab colours and the sfexpainv grid's grouping
 * are set from whether any row failed. Every exception in the body is handed to Logger.DBError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using EvviTo.Core;
using EvviTo.Controls;
using Syncfusion.XlsIO;
using System.Data;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Media.Effects;
using System.Security;
using Microsoft.Win32;
using System.Windows.Resources;
using System.Windows.Threading;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs as a Task. Because the catch takes every exception, including a bad FilingPeriod or
        /// a missing grid view, the awaited Task completes without faulting. The caller does not
        /// get a pass or fail result; the outcome is left on the rows, the tabs and the grid.
        /// </summary>
        public async Task ValidateExportAmedment()
        {
            try
            {
                // The 100 ms wait happens before any validation, so none of the rows change until
                // the awaited delay has finished.
                await Task.Delay(100);
                {
                    // This flag goes false on any failed check for any row, and it alone decides
                    // the grid and tab display after the loop.
                    bool Check = true;

                    // The tab is reset to black first, so red only appears if this run finds a
                    // failure.
                    TabExport_A.Foreground = Brushes.Black;

                    // With no data source, no ExportAmedment list or an empty list, the method
                    // does nothing past the tab reset: the grid grouping and the second tab colour
                    // are left untouched.
                    if (DataSource?.ExportAmedment?.Count > 0)
                    {
                        // Rows whose ctlUploadFlag is "U" are skipped. Rows already marked "V" by
                        // an earlier run are checked again. Setting "V" during the loop does not
                        // change which rows are visited, since "V" never equals "U".
                        foreach (var item in DataSource?.ExportAmedment.Where(x => x.ctlUploadFlag != "U"))
                        {
                            // Error only holds the latest message before it is appended. Each
                            // row's ErrorMessage is cleared so it lists only this run's failures,
                            // in the order the checks run.
                            string Error = "";
                            item.ErrorMessage = "";
                            // All thirteen field flags are reset to 0, and a failing check sets
                            // its own field's flag to 2. Several checks can set the same flag, so
                            // a field with two problems still shows 2 and its ErrorMessage lists
                            // both texts.
                            item.ActionFlagValidationFlag = 0;
                            item.ExportTypeValidationFlag = 0;
                            item.IGSTAmtValidationFlag = 0;
                            item.OriginalInvoiceNoValidationFlag = 0;
                            item.OriginalInvoiceDateValidationFlag = 0;
                            item.InvoiceDateValidationFlag = 0;
                            item.InvoiceNoValidationFlag = 0;
                            item.InvoiceValueValidationFlag = 0;
                            item.RateValidationFlag = 0;
                            item.ShippingBillDateValidationFlag = 0;
                            item.ShippingBillNoValidationFlag = 0;
                            item.ShippingBillPortCodeValidationFlag = 0;
                            item.TaxableValueValidationFlag = 0;

                            // In a view mode whose name contains "Save", the row's ActionFlag is
                            // blanked before the checks run. Other modes leave it as it is.
                            if (DataSource.ViewMode.Contains("Save"))
                            {
                                item.ActionFlag = "";
                            }

                            // Both null and an empty string count as a missing export type.
                            if (string.IsNullOrEmpty(item.ExportType))
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.ExportTypeValidationFlag = 2;
                                Error = "Export Type Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // Only null counts as missing here. An empty string skips this check
                            // and goes to the pattern and length check instead.
                            if (item.OriginalInvoiceNo == null)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceNoValidationFlag = 2;
                                Error = "Original Invoice Number Not Given";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }
                            else
                            {
                                // The pattern allows ASCII letters, digits, '-' and '/' only, and
                                // the length test rejects 17 or more characters. For example,
                                // "EXP/24-0001" (11 characters) passes, while "EXP 0001" fails
                                // because of the space.
                                if (Shared.checkPattern(item.OriginalInvoiceNo, @"^[a-zA-Z0-9-/]+$") == false || item?.OriginalInvoiceNo?.Length > 16)
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceNoValidationFlag = 2;
                                    Error = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }
                            }


                            // A null original date gets only this message. The 18-month
                            // lower-bound check below also compares false for null, so it adds
                            // nothing.
                            if (item.OriginalInvoiceDate == null)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                Error = "Original Invoice Date Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }
                            else
                            {
                                // FilingPeriod is read as MMYYYY: the first two characters are the
                                // month and the next four the year. For "022024",
                                // DaysInMonth(2024, 2) is 29, so the limit is 29/02/2024, whatever
                                // the current culture. A period too short for Substring throws and
                                // lands in the catch below.
                                if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceDateValidationFlag = 2;
                                    Error = "Invoice Date should not greater than return period. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }
                            }

                            // The lower bound is the first day of the filing month minus 18
                            // months. For "022024", "01/02/2024" gives 01/08/2022, and a date
                            // before that fails. A null OriginalInvoiceDate compares false, so it is not
                            // caught here.
                            if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                Error = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // The count runs over every ExportAmedment row, including "U" rows,
                            // and always includes the row itself. Two rows with OriginalInvoiceNo
                            // "A1", Rate 18 and InvoiceValue 1000 give a count of 2, so each of
                            // them that is not "U" gets flagged.
                            if (DataSource?.ExportAmedment?.Where(x => x.OriginalInvoiceNo == item.OriginalInvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceNoValidationFlag = 2;
                                Error = "Duplicate Original Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // This is the same duplicate rule keyed on the current InvoiceNo. A
                            // row that repeats a number with a different Rate or InvoiceValue
                            // gives a count of 1 and passes.
                            if (DataSource?.ExportAmedment?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNoValidationFlag = 2;
                                Error = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // The invoice date uses the same window as the original date: no later
                            // than the last day of the filing month and no earlier than 18 months
                            // before its first day.
                            if (item.InvoiceDate == null)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                Error = "Invoice Date Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }
                            else
                            {
                                if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    Error = "Invoice Date should not greater than return period. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }

                                // This lower bound sits inside the non-null branch, so unlike the
                                // original-date check it is only reached when a date is given.
                                if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    Error = "Invoice Date should not be 18 months older. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }
                            }


                            // Null and empty are both treated as missing here, so an empty
                            // InvoiceNo never reaches the pattern check.
                            if (string.IsNullOrEmpty(item.InvoiceNo))
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNoValidationFlag = 2;
                                Error = "Invoice No. Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }
                            else
                            {
                                // This uses the same character set and the same 16-character limit
                                // as the original invoice number check above.
                                if (Shared.checkPattern(item.InvoiceNo, @"^[a-zA-Z0-9-/]+$") == false || item?.InvoiceNo?.Length > 16)
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceNoValidationFlag = 2;
                                    Error = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }
                            }

                            // This looks up rows of the DataSource.Export collection with the same
                            // InvoiceNo and counts their distinct InvoiceValue figures. For
                            // example, Export rows valued 1000 and 1200 for that number give 2
                            // distinct values, so this amendment row fails.
                            if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceValueValidationFlag = 2;
                                Error = "Invoice Value should not be different for same Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // This also reads the Export collection. Two Export rows with this
                            // InvoiceNo and the same Rate give a count of 2, so this row is
                            // flagged on its Rate field.
                            if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate)?.Count() > 1)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.RateValidationFlag = 2;
                                Error = "Do the Rate wise consolidate entry for same Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // A missing or zero IGST amount only fails when Rate is above 0 and
                            // ExportType is anything other than "WOPAY". For example, Rate 18,
                            // IGST 0 and any other type fails, while Rate 18 with "WOPAY", or Rate
                            // 0 with any type, passes.
                            if (item.IGSTAmt == null || item.IGSTAmt == 0)
                            {
                                if (item?.Rate > 0)
                                {
                                    if (item?.ExportType?.ToString() != "WOPAY")
                                    {
                                        Check = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        Error = "IGST Amount can't be 0 as Rate > 0. ";
                                        item.ErrorMessage = item.ErrorMessage + Error;
                                        AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                    }
                                }
                            }

                            // The port code is optional. Only a given code longer than 6
                            // characters fails.
                            if (string.IsNullOrEmpty(item.ShippingBillPortCode) == false)
                            {
                                if (item?.ShippingBillPortCode?.Length > 6)
                                {
                                    Check = false;
                                    item.ctlUploadFlag = "V";
                                    item.ShippingBillPortCodeValidationFlag = 2;
                                    Error = "Invalid Shipping Bill Port Code max length is 6. ";
                                    item.ErrorMessage = item.ErrorMessage + Error;
                                    AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                }
                            }

                            // Only a negative value fails. Zero passes, and a null value compares
                            // false, so it is not flagged.
                            if (item?.TaxableValue < 0)
                            {
                                Check = false;
                                item.ctlUploadFlag = "V";
                                item.TaxableValueValidationFlag = 2;
                                Error = "Invalid Taxable Value. It must be greater than 0. ";
                                item.ErrorMessage = item.ErrorMessage + Error;
                                AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                            }

                            // The dates are compared only when both are given. An equal shipping
                            // bill date and invoice date passes.
                            if (item.ShippingBillDate != null)
                            {
                                if (item.InvoiceDate != null)
                                {
                                    if (item.ShippingBillDate < item.InvoiceDate)
                                    {
                                        Check = false;
                                        item.ctlUploadFlag = "V";
                                        item.ShippingBillDateValidationFlag = 2;
                                        Error = "Invalid Shipping Bill Date it must be greater or equal to Invoice Date. ";
                                        item.ErrorMessage = item.ErrorMessage + Error;
                                        AddErrorToValidationErrorList("EXPORT_A", "", item.InvoiceNo, "", Error, "", "", 0);
                                    }
                                }
                            }
                        }

                        // One failed check on any row is enough to take this branch.
                        if (Check == false)
                        {
                            TabExport_A.Foreground = Brushes.Red;
                            TabExportOrExport_A.Foreground = Brushes.Red;

                            // Group drop area on and auto-expand off, so the groups built next
                            // start out collapsed.
                            sfexpainv.ShowGroupDropArea = true;
                            sfexpainv.AutoExpandGroups = false;

                            // Existing groupings are cleared so the grid is grouped only by
                            // ctlUploadFlag, with the flagged rows gathered apart from the rest.
                            sfexpainv.GroupColumnDescriptions.Clear();

                            this.sfexpainv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                            {
                                ColumnName = "ctlUploadFlag"
                            });

                            Syncfusion.Data.Group group = null;
                            // This expands the last group in the view's list and leaves the others
                            // collapsed. If the list were empty, the index would be -1, and the
                            // exception would be caught below.
                            group = this.sfexpainv.View.Groups[this.sfexpainv.View.Groups.Count - 1] as Syncfusion.Data.Group;

                            sfexpainv.ExpandGroup(group);
                        }
                        else
                        {
                            // On a clean run the grouping is removed. TabExportOrExport_A's colour
                            // is not touched in this branch.
                            TabExport_A.Foreground = Brushes.Black;
                            sfexpainv.GroupColumnDescriptions.Clear();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure in the body, including parsing FilingPeriod, reading ViewMode or
                // indexing the grid groups, ends here. Changes already made to rows before that
                // point stay in place.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
