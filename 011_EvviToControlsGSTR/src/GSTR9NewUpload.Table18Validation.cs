/*
 * Checks every row of the GSTR-9 Table 18 HSN summary held in DataSource when the validate button
 * is clicked, and marks each failing row in place instead of stopping at the first error. The
 * handler first wipes ErrorCode and ErrorMessage on all rows, then runs a fixed series of checks
 * on each row. Each failed check sets ErrorCode to "Error", adds its text to ErrorMessage after a
 * comma, and clears a shared success flag. After the loop, one message box reports whether any row
 * failed, and exceptions go to the static logger instead of the user.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API.Download;
using EvviTo.API.Login;
using EvviTo.API.Upload;
using EvviTo.Controls.Common;
using EvviTo.Controls.OneGST_Ledgers;
using EvviTo.Controls.OneGST_Reports;
using EvviTo.Controls.OneGST_Settings;
using EvviTo.Controls.Reports;
using EvviTo.Controls.Validations;
using EvviTo.Controls.Validators;
using EvviTo.Core;
using EvviTo.Logger;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        private static NLogLogger Logger;
        /// <summary>
        /// Holds the GSTR-9 data being edited; the Table 18 handler reads and annotates its HSN
        /// rows directly, so the row objects themselves carry the results.
        /// </summary>
        public Gstr9 DataSource { get; set; }
     
        private void btnValidateTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Start Table18
                bool check = true;
                // When the table is null or empty, no check runs and no message box appears, so
                // the click gives no feedback at all.
                if (DataSource.Table18_HsnInSupplySummary != null && DataSource.Table18_HsnInSupplySummary.Count > 0)
                {
                    // Clearing runs as a separate pass before any check because every check below
                    // appends to ErrorMessage; without it, messages from an earlier click would
                    // pile up.
                    foreach (EvviTo.Core.Gstr9.Table18HsnInSupplySummary row in DataSource.Table18_HsnInSupplySummary)
                    {
                        row.ErrorCode = "";
                        row.ErrorMessage = "";
                    }
                    foreach (EvviTo.Core.Gstr9.Table18HsnInSupplySummary item in DataSource.Table18_HsnInSupplySummary)
                    {
                        // A null or empty concession flag fails, but any non-empty value is
                        // accepted here, not only Y or N.
                        if (string.IsNullOrEmpty(item.IsConcesstional))
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Flag to Identify Concession (Y/N) is not provided.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Flag to Identify Concession (Y/N) is not provided.";
                        }
                        // Length is measured after trimming, so 4 to 8 characters pass and the
                        // characters are not checked for digits. For example, "12 " trims to "12",
                        // which has length 2, and gets the 4-digit message. "12345" passes.
                        if (string.IsNullOrEmpty(item.HsnSac))
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "HSN not provided.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", HSN not provided.";
                        }
                        else if (item.HsnSac.Trim().Length < 4)
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                        }
                        else if (item.HsnSac.Trim().Length > 8)
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Invalid HSN. HSN can not be more than 8 digit.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Invalid HSN. HSN can not be more than 8 digit.";
                        }
                        if (!string.IsNullOrEmpty(item.HsnSac) && !string.IsNullOrEmpty(item.UnitOfMeasure))
                        {
                            // A row is a duplicate when another row has the same trimmed HSN,
                            // Rate, trimmed unit and concession flag; the row itself is always in
                            // the list, hence Count() > 1. Every row in the group gets flagged,
                            // not just the later ones. Rows with an empty HSN or an empty unit
                            // are skipped.
                            var dupeList = (from x in DataSource.Table18_HsnInSupplySummary where (!string.IsNullOrEmpty(x.HsnSac)) && x.HsnSac.Trim() == item.HsnSac.Trim() && x.Rate == item.Rate && (!string.IsNullOrEmpty(x.UnitOfMeasure)) && x.UnitOfMeasure.Trim() == item.UnitOfMeasure.Trim() && x.IsConcesstional == item.IsConcesstional select x).ToList();
                            if (dupeList != null && dupeList.Count() > 1)
                            {
                                check = false;
                                item.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(item.ErrorMessage))
                                    item.ErrorMessage = "Duplicate Entry found for Combination of HSN + UQC + Rate";
                                else
                                    item.ErrorMessage = item.ErrorMessage + ", Duplicate Entry found for Combination of HSN + UQC + Rate";
                            }
                        }
                        // A service HSN is one whose untrimmed code starts with "99". For these,
                        // any non-null Quantity fails, including 0.
                        if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && item.Quantity != null)
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Quantity must not be provided for Service HSN.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Quantity must not be provided for Service HSN.";
                        }
                        // A goods HSN fails when Quantity is null or exactly 0, since null is
                        // treated as 0. Only equality to 0 is tested here.
                        if (!string.IsNullOrEmpty(item.HsnSac) && !item.HsnSac.StartsWith("99") && (item.Quantity ?? 0) == 0)
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                        }

                        // Missing values count as 0, and cess is not included. For example,
                        // TaxableValue 1000 at Rate 18 gives 180.00. With Igst 0, Cgst 85 and Sgst
                        // 85 the input total is 170, a difference of 10, which passes. Cgst 84
                        // gives 169, a difference of 11, which fails.
                        double expectedTotTax = Math.Round(((item.TaxableValue ?? 0) * ((item.Rate ?? 0) / 100)), 2);

                        double basedOnInput = Math.Round(((item.Igst ?? 0) + (item.Cgst ?? 0) + (item.Sgst ?? 0)), 2);

                        var differenceInTax = expectedTotTax - basedOnInput;

                        // Taking the absolute value means that overstated and understated tax both
                        // fail once they are more than 10 apart.
                        if (differenceInTax < 0)
                            differenceInTax = -differenceInTax;

                        if (differenceInTax > 10)
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                        }
                        // Mirrors the quantity rules: a unit is forbidden for service HSNs and
                        // required for goods HSNs. Rows with an empty HSN skip both branches.
                        if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && !string.IsNullOrEmpty(item.UnitOfMeasure))
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                        }
                        else if (!string.IsNullOrEmpty(item.HsnSac) && !item.HsnSac.StartsWith("99") && string.IsNullOrEmpty(item.UnitOfMeasure))
                        {
                            check = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN";
                            else
                                item.ErrorMessage = item.ErrorMessage + ", UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN.";
                        }
                    }
                    // check stays true only if no check failed on any row. Failures are also
                    // recorded per row through ErrorCode and ErrorMessage.
                    if (check == true)
                        MessageBox.Show("Data Validated Successfully. No Error found.");
                    else
                        MessageBox.Show("Error found in few records marks with color.");
                }
            }
            catch(Exception ex)
            { 
                // An exception stops the loop partway, so later rows keep their cleared error
                // fields and no message box is shown.
                Logger.Error(ex);
            }
        }

    }
}
