/*
 * Checks the export-invoice rows of the GSTR-1 upload data before upload. For each row not already
 * marked "U", it first clears that row's per-field flags and error text. It then runs field
 * checks, date checks against the filing period and checks that compare rows sharing an invoice
 * number. Each failure sets ctlUploadFlag to "V", sets that field's flag to 2, appends to
 * ErrorMessage and records the error through AddErrorToValidationErrorList. If any row fails, the
 * export tabs turn red and grid sfexpinv is grouped by ctlUploadFlag; otherwise the grouping is
 * cleared.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using EvviTo.API;
using System.Windows.Forms;
using Microsoft.Win32;
using EvviTo.Controls.Common;
using Syncfusion.XlsIO;
using GenerateUDIN;
using System.Data;
using System.Data.Sql;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Windows.Media.Media3D;
using EvviTo.Controls.GSTR;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Returns no value: the result is left on each row's flags and ErrorMessage, in the
        /// validation error list and in the tab colours and grid grouping.
        /// </summary>
        public async System.Threading.Tasks.Task ValidateExport()
        {
            #region ValidateExport
            try
            {
                // The short await hands control back to the caller before the checks run, and the
                // rest resumes on the captured context, where the tab and grid writes below are
                // made.
                await System.Threading.Tasks.Task.Delay(100);
                // Starts true and is only ever set to false, so after the loop it is true only if
                // every checked row passed every check.
                bool flag = true;
                TabExport.Foreground = System.Windows.Media.Brushes.Black;

                #region Export
                // When DataSource or Export is null, the lifted comparison is false, so nothing is
                // checked and the tab stays black from the line above.
                if (DataSource?.Export?.Count > 0)
                {
                    // Rows marked "U" are skipped and keep their earlier flags and messages. The
                    // loop itself only ever writes "" or "V" to ctlUploadFlag, never "U".
                    foreach (Gstr1.ExportInv item in this.DataSource?.Export?.Where(x => x.ctlUploadFlag != "U"))
                    {

                        // Holds the latest message so that the same text goes to both the row and
                        // the error list.
                        string err = "";
                        // Resetting every flag first means a row corrected since the last run does
                        // not keep stale markings. Only this run's checks can set them back to 2.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.ExportTypeValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNoValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ShippingBillDateValidationFlag = 0;
                        item.ShippingBillNoValidationFlag = 0;
                        item.ShippingBillPortCodeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;


                        item.ctlUploadFlag = "";
                        // In any view mode whose name contains "Save", the row's action flag is
                        // blanked before it is checked.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        #region ExportType
                        if (string.IsNullOrEmpty(item.ExportType))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.ExportTypeValidationFlag = 2;
                            err = "Export Type Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion ExportType
                        #region InvoiceNo-Duplicate

                        // Counts across the whole Export list, including "U" rows, so every member
                        // of a matching group is flagged, not only the later copies. For example,
                        // two rows with invoice "A1", rate 18 and value 1000 are both marked.
                        if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNoValidationFlag = 2;
                            err = "Duplicate Invoice No. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }

                        #endregion InvoiceNo-Duplicate

                        #region InvoiceDate
                        // A missing date skips both range checks in the else branch.
                        if (!item.InvoiceDate.HasValue)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            err = "Invoice Date Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        else
                        {
                            // The upper bound is the last day of the filing month. FilingPeriod is
                            // read as MMYYYY: characters 0-2 are the month, 2-6 the year. For
                            // "032024" this builds 31/03/2024, whatever the current culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                err = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                            }
                            // The lower bound is the first of the filing month moved back 18
                            // months. For "032024" that is 01/03/2024 minus 18 months, giving
                            // 01/09/2022: 31/08/2022 fails and 01/09/2022 passes. A date cannot
                            // fail both this and the upper bound.
                            if (item.InvoiceDate < (new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18)))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                err = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                            }
                        }
                        #endregion InvoiceDate

                        #region InvoiceNo

                        if (string.IsNullOrEmpty(item.InvoiceNo))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNoValidationFlag = 2;
                            err = "Invoice No. Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        else
                        {
                            // Reached only for a non-empty number. The row fails unless
                            // checkPattern accepts it against the pattern and it has at most 16
                            // characters. For example, "EXP/24-001" has 10 characters.
                            if (!(Shared.checkPattern(item.InvoiceNo, @"^[a-zA-Z0-9-/]+$") && item?.InvoiceNo?.Length <= 16))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNoValidationFlag = 2;
                                err = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                            }
                        }
                        #endregion InvoiceNo

                        #region InvoiceValue-InvoiceNo
                        // Collects the distinct invoice values among rows with this invoice
                        // number. Rows "A1"/1000 and "A1"/1200 give two values, so both rows are
                        // flagged. Rows with no number match each other and are compared too.
                        if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            err = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion

                        #region TaxableValue
                        // Only negative values fail; a zero taxable value passes this check.
                        if (item?.TaxableValue < 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            err = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        // Nulls count as 0. A taxable value of 500 with no invoice value compares
                        // 500 with 0 and fails.
                        if ((item?.TaxableValue ?? 0) > (item?.InvoiceValue ?? 0))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            err = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion TaxableValue

                        #region Rate Duplicate Invoice No
                        // Matches on number and rate only, so any row caught by the earlier
                        // duplicate check is caught here too and gets both messages.
                        if (DataSource?.Export?.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            err = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion Rate Duplicate Invoice No

                        #region IGSTAmt
                        // A missing or zero IGST amount fails only when the export type is not
                        // "WOPAY" and the rate is above 0. A "WOPAY" row at rate 18 with no IGST
                        // passes; any other type at rate 18 fails.
                        if (item.IGSTAmt == null || item.IGSTAmt == 0)
                        {
                            if ((item?.ExportType?.ToString() ?? "") != "WOPAY")
                            {
                                if ((item?.Rate ?? 0) > 0)
                                {
                                    flag = false; item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2; err = "IGST Amount can't be 0 as Rate > 0. ";
                                    item.ErrorMessage += err;
                                    AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                                }
                            }
                        }
                        #endregion IGSTAmt

                        #region ShippingBillNo
                        // Only the length is checked. A null or empty number passes, while
                        // "12345678" has eight characters and fails.
                        if (item?.ShippingBillNo?.Length > 7)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.ShippingBillNoValidationFlag = 2;
                            err = "Shipping bill number must be maximum up to 7 digit. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion ShippingBillNo

                        #region ShippingBillPortCode
                        // The port code is optional; when given, only codes longer than six
                        // characters fail.
                        if (!string.IsNullOrEmpty(item.ShippingBillPortCode))
                        {
                            if (item?.ShippingBillPortCode?.Length > 6)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.ShippingBillPortCodeValidationFlag = 2;
                                err = "Invalid Shipping Bill Port Code max length is 6. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                            }
                        }
                        #endregion ShippingBillPortCode

                        #region ShippingBillDate
                        // Compared only when both dates are present. An equal shipping date
                        // passes; one day earlier than the invoice fails.
                        if (item.ShippingBillDate != null && item.InvoiceDate != null && item.ShippingBillDate < item.InvoiceDate)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.ShippingBillDateValidationFlag = 2;
                            err = "Invalid Shipping Bill Date it must be greater or equal to Invoice Date. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", err, "", "", 0);
                        }
                        #endregion ShippingBillDate
                    }

                    // Evaluated once after all rows, so one failing row colours the tabs for the
                    // whole set.
                    if (!flag)
                    {
                        TabExport.Foreground = System.Windows.Media.Brushes.Red;
                        TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Red;


                        // Grouping by ctlUploadFlag separates rows marked "V" from the rest. With
                        // AutoExpandGroups off, the groups start collapsed.
                        sfexpinv.ShowGroupDropArea = true;
                        sfexpinv.AutoExpandGroups = false;
                        sfexpinv.GroupColumnDescriptions.Clear();
                        sfexpinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group = null;
                        // At least one row failed, so at least one group exists and Count - 1 is a
                        // valid index. Only the last group of the view is expanded.
                        group = sfexpinv.View.Groups[sfexpinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfexpinv.ExpandGroup(group);

                        return;
                    }
                    else
                    {
                        TabExport.Foreground = System.Windows.Media.Brushes.Black;
                        // With no failures the grouping is removed, so the grid shows flat rows
                        // again.
                        sfexpinv.GroupColumnDescriptions.Clear();
                    }
                }
                #endregion Export

            }
            catch (Exception ex)
            {
                // Any exception, including a FilingPeriod that will not parse, stops validation.
                // Rows already processed keep the flags set so far.
                Logger.DBError(ex, this.ProgressPanel);
            }
            #endregion ValidateExport
        }

    }
}
