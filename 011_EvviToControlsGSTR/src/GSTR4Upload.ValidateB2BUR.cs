/*
 * Checks the rows of DataSource.B2burs that are not marked "U" and reports every rule each row
 * breaks. For each row it first clears the per-field flags and error text. It then tests the
 * invoice date against the filing-period window, the invoice number's format and uniqueness, the
 * supply type, the place of supply against SharedLists.StateCodeList, and the tax split against
 * the state code in GSTIN. Each failure sets a field flag to 2, marks the row "V", appends to
 * ErrorMessage and records an entry through AddErrorToValidationErrorList. Once all rows are
 * checked, TabB2BUR and the sfb2bur grid show whether any row failed.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Data;
using System.Dynamic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        public async void ValidateB2BUR()
        {
            try
            {
                // Yields for 100 ms before validating. When called from the UI thread, the rest of
                // the method resumes there, where the tab and grid are later changed.
                await Task.Delay(100);
                // Shared by all rows. It starts true and turns false once any check fails on any
                // row, and it alone decides how the tab and grid look after the loop.
                bool flag = true;
                // A null or empty B2burs skips everything, leaving the tab colour and grid
                // grouping as they were. Rows already marked "U" are filtered out below, so their
                // flags and messages stay untouched.
                if (DataSource?.B2burs?.Count > 0)
                {
                    //Validate INV
                    foreach (var item in DataSource.B2burs.Where(x => (x.ctlUploadFlag != "U")))
                    {
                        // Holds only the latest message. The checks append to item.ErrorMessage,
                        // so a row breaking several rules gets all their messages joined in order.
                        var sErrorMsg = "";
                        // Every run starts each row from a clean state. Flag 0 means no error and
                        // 2 marks the failing field. ctlUploadFlag is cleared here and set to "V"
                        // by any failing check.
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
                        // In a save view, the row's ActionFlag is cleared before it is checked. A
                        // null ViewMode throws here, and the catch ends the run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // A missing date gives a single message, and the period range checks in
                        // the else branch are skipped.
                        if (item.InvoiceDate == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            sErrorMsg = "Invoice date is not given";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        else
                        {
                            string m1 = "";
                            string m2 = FilingPeriod.Substring(2, 4);
                            string m3 = "";
                            // The first two characters of FilingPeriod choose the quarter's first
                            // and last month, and characters 2–5 give the year. Any other prefix
                            // leaves m1 and m3 empty, so the Convert calls below throw.
                            // The catch then logs the exception and stops the whole validation
                            // run.
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    m1 = "04";
                                    m3 = "06";
                                    break;
                                case "14":
                                    m1 = "07";
                                    m3 = "09";
                                    break;
                                case "15":
                                    m1 = "10";
                                    m3 = "12";
                                    break;
                                case "16":
                                    m1 = "01";
                                    m3 = "03";
                                    break;
                            }

                            // The upper limit is the last day of the period's final month. For
                            // FilingPeriod "142019" it is 30/09/2019.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(m2), Convert.ToInt16(m3), DateTime.DaysInMonth(Convert.ToInt16(m2), Convert.ToInt16(m3))))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                sErrorMsg = "Invoice Date should not greater than return period";
                                item.ErrorMessage += sErrorMsg;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                            }
                            // The lower limit is the first day of the period's first month, moved
                            // back 18 months. For FilingPeriod "142019" that is 01/07/2019 minus
                            // 18 months, 01/01/2018, so an invoice dated 31/12/2017 fails. For a
                            // "16" prefix, months 01–03 use the same year taken from characters
                            // 2–5.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(m2), Convert.ToInt16(m1), 1).AddMonths(-18))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                sErrorMsg = "Invoice Date should not be 18 months older.";
                                item.ErrorMessage += sErrorMsg;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                            }
                        }
                        // An empty or null number gives one message, and the format test runs only
                        // when a number is present.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            sErrorMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        else if (!Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            // The pattern allows only letters, digits, hyphen and slash, with no
                            // spaces, and the length may not exceed 16. "INV/2019-001" passes,
                            // while "INV 001" or a 17-character number fails.
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            sErrorMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }

                        // Counts across all of B2burs, including "U" rows and the row itself. A
                        // count above 1 means another row has the same number, rate and invoice
                        // value. Two rows with one invoice number but different rates are not
                        // flagged here.
                        if (DataSource?.B2burs?.Where(x => x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            sErrorMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        // Flags the row when the rows sharing its invoice number carry more than
                        // one distinct InvoiceValue. For example, rows at 1000 and 1200 under "A1"
                        // are both flagged.
                        if (DataSource?.B2burs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            sErrorMsg = "Invoice Value should not be same as taxable value if Rate > 0";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        if (DataSource?.B2burs?.Where(x => x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            sErrorMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        // Null and empty are treated alike, and no further check is made on the
                        // SupplyType value.
                        if (item.SupplyType == null || item.SupplyType.Length == 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            sErrorMsg = "SupplyType is not given. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        if (item.POS == null || item.POS.Length == 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            sErrorMsg = "Place of supply is not given. ";
                            item.ErrorMessage += sErrorMsg;
                            AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                        }
                        else
                        {
                            // A POS that is given must equal the Code of some entry in
                            // SharedLists.StateCodeList.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                sErrorMsg = "Invalid POS or Not Given. ";
                                item.ErrorMessage += sErrorMsg;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, item.POS, sErrorMsg);
                            }

                        }

                        // The first two characters of the trimmed GSTIN are compared with POS as a
                        // state code. When they match, the supply is intra-state, so any positive
                        // IGST fails. The entry is recorded with an empty POS.
                        if (GSTIN.Trim().Substring(0, 2) == item?.POS)
                        {
                            if (item?.IGSTAmt > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                sErrorMsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage += sErrorMsg;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, "", sErrorMsg);
                            }
                        }
                        // When the codes differ, including when POS is missing, the row fails only
                        // if both CGST and SGST are positive. A row with just one of them positive
                        // passes this check.
                        if (GSTIN.Trim().Substring(0, 2) != item?.POS)
                        {
                            if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = 2;
                                item.SGSTAmtValidationFlag = 2;
                                sErrorMsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage += sErrorMsg;
                                AddErrorToValidationErrorList("B2BUR", "", item.InvoiceNum, "", sErrorMsg);
                            }
                        }
                    }

                    // Runs once, after every row has been checked.
                    if (!flag)
                    {
                        TabB2BUR.Foreground = Brushes.Red;
                        sfb2bur.ShowGroupDropArea = true;
                        sfb2bur.AutoExpandGroups = false;
                        sfb2bur.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag places rows that failed a check ("V") in a
                        // group of their own, apart from rows that passed.
                        sfb2bur.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group gList = null;
                        // Expands only the last group in the view. With AutoExpandGroups off,
                        // every other group stays collapsed.
                        gList = this.sfb2bur.View.Groups[this.sfb2bur.View.Groups.Count - 1] as Group;
                        sfb2bur.ExpandGroup(gList);
                    }
                    else
                    {
                        // No checked row failed, so the tab goes back to black and any grouping
                        // left from a previous failed run is removed.
                        TabB2BUR.Foreground = Brushes.Black;
                        sfb2bur.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad FilingPeriod prefix or a null GSTIN or ViewMode, is
                // logged through Logger.DBError with ProgressPanel. The remaining rows go
                // unchecked and the tab and grid are not updated. Because the method is async
                // void, callers cannot await it or see the error.
                Logger.DBError(ex, ProgressPanel);
            }

        }
    }
}
