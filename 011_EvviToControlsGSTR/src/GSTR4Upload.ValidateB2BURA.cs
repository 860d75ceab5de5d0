/*
 * Validates the rows of an unregistered-supplier amendment list before upload, marking each failed
 * field on the row and collecting a message for each failure. ValidateB2BURA walks the rows in
 * DataSource.B2burAs whose upload flag is not "U" and clears their earlier results. It then checks
 * the original and revised invoice numbers and dates against the filing period, looks for
 * duplicates across the whole list, and checks the place of supply and the split between IGST and
 * CGST/SGST. A failing row gets ctlUploadFlag "V", field flags of 2, an appended ErrorMessage and
 * an entry through AddErrorToValidationErrorList. After the loop, the B2BURA tab and the sfb2bura
 * grid are restyled to show whether any checked row failed, and an exception stops the run and is
 * logged.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Core;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Being async void, the caller regains control at the first await and cannot wait for the
        /// outcome or observe it. The outcome is seen only through the row fields, the validation
        /// error list and the grid.
        /// </summary>
        public async void ValidateB2BURA()
        {
            try
            {
                // Despite its name, true here means no check has failed yet. Every failing check
                // sets it to false and nothing sets it back, so one failing row anywhere decides
                // the grid styling after the loop.
                bool HasError = true;
                // The short delay hands control back to the caller before any row is touched.
                await Task.Delay(100);

                // When the list is null or empty nothing runs, including the tab and grid
                // restyling, so they keep whatever state an earlier run left.
                if (DataSource?.B2burAs?.Count > 0)
                {
                    // Rows flagged "U" are skipped entirely and keep their old flags and messages.
                    // They still count in the duplicate and invoice-value checks below, which
                    // query the full list.
                    foreach (var item in DataSource.B2burAs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string ErrorString = "";

                        // Clearing every field flag, the message and ctlUploadFlag first means a
                        // row that failed on an earlier run and is now correct ends with an empty
                        // upload flag instead of "V".
                        item.OriginalInvoiceNumValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;

                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";

                        // In any view mode whose name contains "Save", the row's ActionFlag is
                        // also cleared before checking.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Only null counts as missing here, while the revised invoice number below
                        // also treats an empty string as missing.
                        if (item.OriginalInvoiceNum == null)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            ErrorString = "Original Invoice Number Not Given";
                            // Messages are appended, so a row failing several checks accumulates
                            // several messages in ErrorMessage. Some messages end without a
                            // trailing space and run straight into the next one.
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            // Checks on the original invoice report under "B2BA" and the others
                            // under "B2BUR". Each entry carries the revised InvoiceNum and the
                            // POS.
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);
                        }
                        else if (Shared.checkPattern(item.OriginalInvoiceNum, @"^[a-zA-Z0-9-/]+$") == false || item.OriginalInvoiceNum.Length > 16)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            ErrorString = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);

                        }
                        if (item.OriginalInvoiceDate == null)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            ErrorString = "Original Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);
                        }
                        else
                        {
                            string startdate = "";
                            // FilingPeriod is read as a two-digit quarter code followed by a
                            // four-digit year, so "142023" gives code 14 and year 2023. A string
                            // shorter than six characters makes Substring throw into the catch.
                            string YYYY = FilingPeriod.Substring(2, 4);
                            string enddate = "";
                            // A code outside 13 to 16 leaves startdate and enddate empty, so the
                            // conversion below throws and the catch ends validation for
                            // every row.
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13": startdate = "04"; enddate = "06"; break;
                                case "14": startdate = "07"; enddate = "09"; break;
                                case "15": startdate = "10"; enddate = "12"; break;
                                // Code 16 takes its months from the year in FilingPeriod itself,
                                // so "162024" covers 01/01/2024 to 31/03/2024.
                                case "16": startdate = "01"; enddate = "03"; break;
                            }

                            // The upper bound is the last day of the quarter's final month, for
                            // example code 14 in 2023 gives 30/09/2023.
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(YYYY), Convert.ToInt16(enddate), DateTime.DaysInMonth(Convert.ToInt16(YYYY), Convert.ToInt16(enddate))))
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrorString = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);
                            }

                            // The lower bound is the first day of the quarter's first month moved
                            // back 18 months. For example, code 14 in 2023 starts at 01/07/2023,
                            // so dates before 01/01/2022 fail.
                            if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(YYYY), Convert.ToInt16(startdate), 1).AddMonths(-18))
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrorString = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);
                            }
                        }

                        // A row is a duplicate when another row anywhere in the list, "U" rows
                        // included, has the same original invoice number, rate and invoice value.
                        // The row always matches itself, hence the test for more than one. Rows
                        // whose original number is null all match each other on that field.
                        if (DataSource?.B2burAs?.Where(x => x.OriginalInvoiceNum == item.OriginalInvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue).Count() > 1)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            ErrorString = "Duplicate Original Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        // The revised invoice date gets the same window as the original date: not
                        // after the quarter's last day and not earlier than 18 months before its
                        // first day.
                        if (item.InvoiceDate == null)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            ErrorString = "Invoice date is not given";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }
                        else
                        {
                            string startdate = "";
                            string YYYY = FilingPeriod.Substring(2, 4);
                            string enddate = "";
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13": startdate = "04"; enddate = "06"; break;
                                case "14": startdate = "07"; enddate = "09"; break;
                                case "15": startdate = "10"; enddate = "12"; break;
                                case "16": startdate = "01"; enddate = "03"; break;
                            }

                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(YYYY), Convert.ToInt16(enddate), DateTime.DaysInMonth(Convert.ToInt16(YYYY), Convert.ToInt16(enddate))))
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrorString = "Invoice Date should not greater than return period";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                            }

                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(YYYY), Convert.ToInt16(startdate), 1).AddMonths(-18))
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrorString = "Invoice Date should not be 18 months older.";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                            }
                        }

                        // Unlike the original number, an empty revised number also counts as
                        // missing.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorString = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }
                        else if (Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") == false || item.InvoiceNum.Length > 16)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorString = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        // These duplicate and invoice-value checks count rows in the amended list
                        // being walked.
                        if (DataSource?.B2burAs?.Where(x => x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorString = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        // A row fails when the rows sharing its invoice number carry more than one
                        // distinct invoice value, whatever their rate. For example, two "INV-1"
                        // rows worth 1000 and 1200 give a distinct count of 2, so each of them not
                        // flagged "U" fails.
                        if (DataSource?.B2burAs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            ErrorString = "Invoice Value should not be same as taxable value if Rate > 0";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        if (DataSource?.B2burAs?.Where(x => x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorString = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        // Only presence is checked; any non-empty supply type passes.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            ErrorString = "SupplyType is not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            HasError = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ErrorString = "Place of supply is not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorString;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                        }
                        else
                        {
                            // POS must equal a Code in SharedLists.StateCodeList exactly, because
                            // no trimming or case folding is done here.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() == 0)
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                ErrorString = "Invalid POS or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, ErrorString);
                            }
                        }

                        // The first two characters of the trimmed GSTIN are its state code. When
                        // they equal the row's POS the supply is within one state, so an IGST
                        // amount above zero is rejected. An empty POS never matches here, and a
                        // GSTIN shorter than two characters throws into the catch.
                        if (GSTIN.Trim().Substring(0, 2) == item?.POS)
                        {
                            if (item?.IGSTAmt > 0)
                            {
                                HasError = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                ErrorString = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorString;
                                // Both tax-split checks pass an empty POS to the error list rather
                                // than the row's POS.
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, "", ErrorString);
                            }
                        }
                        // For supply to another state, the row fails only when CGST and SGST are
                        // both above zero. A single one of them above zero, or a missing IGST
                        // amount, is not flagged here.
                        if (GSTIN.Trim().Substring(0, 2) != item?.POS)
                        {
                            if (item?.CGSTAmt > 0)
                            {
                                if (item?.SGSTAmt > 0)
                                {
                                    HasError = false;
                                    item.ctlUploadFlag = "V";
                                    item.CGSTAmtValidationFlag = 2;
                                    item.SGSTAmtValidationFlag = 2;
                                    ErrorString = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrorString;
                                    AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, "", ErrorString);
                                }
                            }
                        }
                    }

                    // One failing row anywhere in the checked rows turns the whole tab red and
                    // regroups the grid.
                    if (HasError == false)
                    {
                        TabB2BURA.Foreground = Brushes.Red;
                        sfb2bura.ShowGroupDropArea = true;
                        sfb2bura.AutoExpandGroups = false;
                        sfb2bura.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts rows into one group per flag value, such
                        // as "", "U" and "V". Because AutoExpandGroups is false, these groups
                        // start collapsed.
                        sfb2bura.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group grp = null;
                        // Count - 1 picks the last group in the view's current order, and only
                        // that group is expanded. The as cast gives null if that entry is not a
                        // Group.
                        grp = sfb2bura.View.Groups[sfb2bura.View.Groups.Count - 1] as Group;
                        sfb2bura.ExpandGroup(grp);
                    }
                    else
                    {
                        // When no checked row failed, including when every row was flagged "U",
                        // the tab goes black and any grouping is removed.
                        TabB2BURA.Foreground = Brushes.Black;
                        sfb2bura.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged through Logger.DBError with ProgressPanel, and the
                // method ends. Rows already processed keep their new flags, rows not yet reached
                // keep their old ones, and the tab and grid are not restyled.
                Logger.DBError(e, ProgressPanel);
                return;
            }
        }
    }
}
