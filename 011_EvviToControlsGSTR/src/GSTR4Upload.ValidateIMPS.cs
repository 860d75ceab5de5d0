/*
 * Validates the import-of-services rows of the GSTR-4 upload before they are sent. ValidateIMPS
 * runs a fixed set of checks on each row not marked "U": invoice date inside the return window,
 * invoice number format and uniqueness, invoice value against taxable value, IGST against the
 * GSTIN's own state, and place of supply. Each failure sets the field's flag to 2, marks the row
 * "V", appends a message to the row and reports it through AddErrorToValidationErrorList. After
 * each row, the IMPS tab and the sfimps grid are restyled according to whether any row so far has
 * failed.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.Core;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Media;
using Newtonsoft.Json;

using System.Text.RegularExpressions;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Because the method is async void, callers cannot await it or catch its errors, so every
        /// failure has to be handled by the catch below.
        /// </summary>
        public async void ValidateIMPS()
        {
            try
            {
                // In WPF, the code after this await resumes on the UI thread, which the grid and
                // tab updates at the end of the loop depend on.
                await Task.Delay(100);
                // Set once for the whole run: after any row fails, it stays false for every later
                // row in the loop.
                bool b_IsIMPSSuccess = true;

                // A null or empty list skips all checks and leaves the tab colour and grid
                // grouping as they were.
                if (DataSource?.ImportServices?.Count > 0)
                {
                    // Rows marked "U" are skipped. Rows marked "V" by an earlier run are checked
                    // again, because their flag is reset below.
                    var r_filteredIMPS = DataSource?.ImportServices?.Where(x => x.ctlUploadFlag != "U");

                    foreach (var entry in r_filteredIMPS)
                    {
                        var options = "";
                        // Clearing every flag, the message and ctlUploadFlag first ensures a row
                        // shows only the failures found in this run.
                        entry.InvoiceDateValidationFlag = 0;
                        entry.InvoiceNumValidationFlag = 0;
                        entry.InvoiceValueValidationFlag = 0;
                        entry.POSValidationFlag = 0;
                        entry.TaxableValueValidationFlag = 0;
                        entry.RateValidationFlag = 0;
                        entry.IGSTAmtValidationFlag = 0;
                        entry.InvCessAmtValidationFlag = 0;
                        entry.ErrorMessage = "";
                        entry.ctlUploadFlag = "";
                        // In a view mode containing "Save", ActionFlag is also cleared for each
                        // row that is checked.
                        if (DataSource.ViewMode.Contains("Save"))
                            entry.ActionFlag = "";
                        if (entry.InvoiceDate == null)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceDateValidationFlag = 2;
                            options = "Invoice date is not given";
                            // ErrorMessage builds up across the checks, so a row that fails
                            // several checks lists every message.
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        else
                        {
                            var dd = "";
                            // FilingPeriod is read as a two-character quarter code followed by a
                            // four-digit year, e.g. "162018" gives code "16" and year "2018".
                            var yy = FilingPeriod.Substring(2, 4);
                            var mm = "";

                            // Any code other than 13 to 16 leaves mm and dd empty, so
                            // Convert.ToInt16 below throws and the catch block ends the run.
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    dd = "04";
                                    mm = "06";
                                    break;
                                case "14":
                                    dd = "07";
                                    mm = "09";
                                    break;
                                case "15":
                                    dd = "10";
                                    mm = "12";
                                    break;
                                case "16":
                                    // Code "16" uses the year as given, so "162018" checks against
                                    // 31/03/2018 and an earliest date of 1 July 2016.
                                    dd = "01";
                                    mm = "03";
                                    break;
                            }
                            // This builds the last day of the quarter's last month. For period
                            // "132018", DaysInMonth(2018, 6) is 30, giving 30/06/2018.
                            if (entry.InvoiceDate > new DateTime(Convert.ToInt16(yy), Convert.ToInt16(mm), DateTime.DaysInMonth(Convert.ToInt16(yy), Convert.ToInt16(mm))))
                            {
                                b_IsIMPSSuccess = false;
                                entry.ctlUploadFlag = "V";
                                entry.InvoiceDateValidationFlag = 2;
                                options = "Invoice Date should not greater than return period";
                                entry.ErrorMessage = entry.ErrorMessage + options;
                                AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                            }
                            // dd holds the quarter's first month. For "132018" that is 1
                            // April 2018, and 18 months earlier is 1 October 2016. Invoices before
                            // that date are rejected.
                            var i_CDNRSubStractYear = new DateTime(Convert.ToInt16(yy), Convert.ToInt16(dd), 1).AddMonths(-18);
                            if (entry.InvoiceDate < i_CDNRSubStractYear)
                            {
                                b_IsIMPSSuccess = false;
                                entry.ctlUploadFlag = "V";
                                entry.InvoiceDateValidationFlag = 2;
                                options = "Invoice Date should not be 18 months older.";
                                entry.ErrorMessage = entry.ErrorMessage + options;
                                AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                            }
                        }
                        
                        // A missing number is reported here, and the format check that follows is
                        // skipped for that row.
                        if (string.IsNullOrEmpty(entry.InvoiceNum))
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceNumValidationFlag = 2;
                            options = "Invoice No. Not Given. ";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        else if ( !Shared.checkPattern(entry.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || entry.InvoiceNum.Length > 16)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceNumValidationFlag = 2;
                            options = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        
                        // The search covers the whole list, including "U" rows. The row always
                        // matches itself, so a count above 1 means at least one other row has the
                        // same number, rate and value.
                        if (DataSource?.ImportServices?.Where(x =>
                                    x.InvoiceNum == entry.InvoiceNum && x.Rate == entry.Rate && x.InvoiceValue == entry.InvoiceValue)
                                .Count() > 1)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceNumValidationFlag = 2;
                            options = "Duplicate Invoice No. ";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        // Both conditions must hold. For example, value 1000, taxable value 1000
                        // and rate 18 fails, while the same values with rate 0 or a null rate
                        // pass.
                        if (entry.InvoiceValue == entry.TaxableValue)
                            if ((entry?.Rate ?? 0) > 0)
                            {
                                b_IsIMPSSuccess = false;
                                entry.ctlUploadFlag = "V";
                                entry.InvoiceValueValidationFlag = 2;
                                options = "Invoice Value should not be same as taxable value if Rate > 0";
                                entry.ErrorMessage = entry.ErrorMessage + options;
                                AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                            }
                        // Rows sharing an invoice number must share one invoice value. For
                        // example, two "A1" rows worth 1000 and 1200 give a distinct count of 2,
                        // and both rows are flagged.
                        if (DataSource?.ImportServices?.Where(x => x.InvoiceNum == entry.InvoiceNum)
                                .Select(x => x.InvoiceValue).Distinct().Count() > 1)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceValueValidationFlag = 2;
                            options = "Invoice Value should not be same as taxable value if Rate > 0";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        // This repeats the number, rate and value match from above, so a duplicate
                        // row gets the message twice in ErrorMessage and in the error list.
                        if (DataSource?.ImportServices?.Where(x =>
                                    x.InvoiceNum == entry.InvoiceNum && x.Rate == entry.Rate && x.InvoiceValue == entry.InvoiceValue)
                                .Count() > 1)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.InvoiceNumValidationFlag = 2;
                            options = "Duplicate Invoice No. ";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }


                        // The first two characters of the trimmed GSTIN are compared with POS. If
                        // they match and IGST is above zero, the row fails. This error is reported
                        // with an empty POS argument.
                        if (GSTIN.Trim().Substring(0, 2) == entry?.POS && (entry?.IGSTAmt ?? 0) > 0)
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.IGSTAmtValidationFlag = 2;
                            options = "Invalid IGST Amount  ";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, "", options);
                        }
                        // An empty POS is reported here, and the state-code lookup that follows is
                        // checked only for non-empty values.
                        if (string.IsNullOrEmpty(entry.POS))
                        {
                            b_IsIMPSSuccess = false;
                            entry.ctlUploadFlag = "V";
                            entry.POSValidationFlag = 2;
                            options = "Place of supply is not given.";
                            entry.ErrorMessage = entry.ErrorMessage + options;
                            AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                        }
                        else
                        {
                            // POS must exactly equal the Code of an entry in
                            // SharedLists.StateCodeList.
                            if (SharedLists.StateCodeList.Where(x => x.Code == entry.POS)?.Count()==0)
                            {
                                b_IsIMPSSuccess = false;
                                entry.ctlUploadFlag = "V";
                                entry.POSValidationFlag = 2;
                                options = "Invalid Place of supply or not given.";
                                entry.ErrorMessage = entry.ErrorMessage + options;
                                AddErrorToValidationErrorList("IMPS", "", entry.InvoiceNum, entry.POS, options);
                            }
                        }


                        // This runs after every row, not once after the loop, so the grid is
                        // regrouped each time a row is processed after a failure.
                        if (!b_IsIMPSSuccess )
                        {
                            TabImps.Foreground = Brushes.Red;
                            // The grid is grouped by ctlUploadFlag, which separates failed "V"
                            // rows from the rest, and groups start collapsed.
                            sfimps.ShowGroupDropArea = true;
                            sfimps.AutoExpandGroups = false;

                            sfimps.GroupColumnDescriptions.Clear();

                            sfimps.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });

                            Syncfusion.Data.Group customerGPgrp = null;
                            // Only the group at the last index of View.Groups is expanded.
                            customerGPgrp = this.sfimps.View.Groups[this.sfimps.View.Groups.Count - 1] as Syncfusion.Data.Group;

                            this.sfimps.ExpandGroup(customerGPgrp);
                        }
                        else
                        {
                            // This branch is reached only while no row has failed. It turns the
                            // tab black and removes the grouping.
                            TabImps.Foreground = Brushes.Black;
                            sfimps.GroupColumnDescriptions.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a bad FilingPeriod, a null GSTIN or grid access, goes
                // to Logger.DBError with ProgressPanel. The rows after the failing one are not
                // validated.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
