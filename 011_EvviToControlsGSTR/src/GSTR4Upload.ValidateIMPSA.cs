/*
 * Validates the import-of-services amendment rows in DataSource before upload and shows the
 * outcome on the grid sfimpsa and the tab TabImpsa. Each row not flagged "U" has its field flags,
 * message and upload flag reset, then goes through checks on original and current invoice numbers
 * and dates, duplicates, invoice value, IGST against the GSTIN's state digits, and place of
 * supply. A failing check sets that field's flag to 2, marks the row "V", appends text to its
 * ErrorMessage and records an entry through AddErrorToValidationErrorList. The date checks build a
 * window from FilingPeriod, and any exception ends the whole run and is logged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Because the method is async void, a caller cannot await it or see its exceptions. It
        /// returns to the caller at the first await, and the rest runs afterwards, so every failure
        /// has to be handled by the catch block below.
        /// </summary>
        public async void ValidateIMPSA()
        {
          
            try
            {
                // The short delay yields once before any row or grid state changes, so the caller
                // carries on before validation starts.
                await System.Threading.Tasks.Task.Delay(100);
                // This one flag covers the whole run, not a single row. Once any row fails, it
                // stays false for every later iteration.
                bool result = true;
                // If DataSource or the list is null, the lifted comparison against null is false
                // and nothing is validated or regrouped.
                if (DataSource?.ImportServiceAmedments?.Count > 0)
                {
                    // Rows already flagged "U" are skipped and keep their flags and messages.
                    // Every other row, including one marked "V" by an earlier run, is validated
                    // again from a cleared state.
                    foreach (Gstr4.ImportServiceAmedment item in DataSource?.ImportServiceAmedments.Where(x => (x.ctlUploadFlag != "U")))
                    {
                        string v = "";
                        item.OriginalInvoiceNumValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.ErrorMessage = "";
                        // Clearing the upload flag here means a row leaves this pass marked "V"
                        // only if a check below fails. Otherwise it stays empty.
                        item.ctlUploadFlag = "";
                        // In a view mode containing "Save", the action flag of each validated row
                        // is also cleared.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Only null counts as missing here, and the else branch is skipped for it.
                        // An empty string goes on to the pattern and length check instead.
                        if (item.OriginalInvoiceNum == null)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            v = "Original Invoice Number Not Given";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                        }
                        else if (!Controls.Shared.checkPattern(item.OriginalInvoiceNum, "^[a-zA-Z0-9-/]+$") || item.OriginalInvoiceNum.Length > 16)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            v = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                        }

                        if (item.OriginalInvoiceDate == null)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            v = "Original Invoice Date Not Given. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                        }
                        else
                        {
                            {
                                string Fm = "";
                                // The year is read from characters 3 to 6 of FilingPeriod. For
                                // "142018", Yr is "2018" and the quarter code is "14".
                                string Yr = FilingPeriod.Substring(2, 4);
                                string Tm = "";
                                // Codes 13 to 16 map to the months of a quarter. Any other code
                                // leaves Fm and Tm empty, so the conversion below throws and the
                                // catch block ends the run.
                                switch (FilingPeriod.Substring(0, 2))
                                {
                                    case "13":
                                        Fm = "04";
                                        Tm = "06";
                                        break;
                                    case "14":
                                        Fm = "07";
                                        Tm = "09";
                                        break;
                                    case "15":
                                        Fm = "10";
                                        Tm = "12";
                                        break;
                                    case "16":
                                        Fm = "01";
                                        Tm = "03";
                                        break;
                                    default:
                                        break;
                                }

                                // The upper bound is the last day of the quarter's final month.
                                // For code "14" with year 2018 it is 30/09/2018.
                                if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(Yr), Convert.ToInt16(Tm), DateTime.DaysInMonth(Convert.ToInt16(Yr), Convert.ToInt16(Tm))))
                                {
                                    result = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceDateValidationFlag = 2;
                                    v = "Original Invoice Date should not greater than return period. ";
                                    item.ErrorMessage += v;
                                    AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                                }
                                // The lower bound is the first day of the quarter's first month,
                                // moved back 18 months. For code "14" and year 2018 that is
                                // 01/07/2018 minus 18 months, which is 01/01/2017, so an earlier
                                // date fails.
                                if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(Yr), Convert.ToInt16(Fm), 1).AddMonths(-18))
                                {
                                    result = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceDateValidationFlag = 2;
                                    v = "Original Invoice Date should not be 18 months older. ";
                                    item.ErrorMessage += v;
                                    AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                                }
                            }
                        }


                        // The count runs over the full list, including the current row and rows
                        // flagged "U". A result above 1 means another row has the same original
                        // number, rate and invoice value. Two rows whose original numbers are both
                        // null also match each other here.
                        if ((DataSource?.ImportServiceAmedments?.Where(x => (x.OriginalInvoiceNum == item.OriginalInvoiceNum) && (x.Rate == item.Rate) && (x.InvoiceValue == item.InvoiceValue)).Count()) > 1)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            v = "Duplicate Original Invoice No. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("B2BA", "", item.InvoiceNum, item.POS, v);
                        }

                        // This check and the ones after it report under "IMPS", while the
                        // original-invoice checks above report under "B2BA".
                        if (item.InvoiceDate == null)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            v = "Invoice date is not given";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        else
                        {

                            // This window is built exactly like the original-date window above.
                            // For code "16" and year 2019 it accepts 01/07/2017 through
                            // 31/03/2019.
                            string Fm = "";
                            string Yr = FilingPeriod.Substring(2, 4);
                            string Tm = "";
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    Fm = "04";
                                    Tm = "06";
                                    break;
                                case "14":
                                    Fm = "07";
                                    Tm = "09";
                                    break;
                                case "15":
                                    Fm = "10";
                                    Tm = "12";
                                    break;
                                case "16":
                                    Fm = "01";
                                    Tm = "03";
                                    break;
                                default:
                                    break;
                            }

                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(Yr), Convert.ToInt16(Tm), DateTime.DaysInMonth(Convert.ToInt16(Yr), Convert.ToInt16(Tm))))
                            {
                                result = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                v = "Invoice Date should not greater than return period";
                                item.ErrorMessage += v;
                                AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                            }
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(Yr), Convert.ToInt16(Fm), 1).AddMonths(-18))
                            {
                                result = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                v = "Invoice Date should not be 18 months older.";
                                item.ErrorMessage += v;
                                AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                            }
                        }
                        // Unlike the original number, an empty invoice number is reported as not
                        // given and is not passed to the pattern check.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            v = "Invoice No. Not Given. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        else if (!Controls.Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            v = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        // Duplicates are checked against the amendment list being iterated.
                        if ((DataSource?.ImportServiceAmedments?.Where(x => (x.InvoiceNum == item.InvoiceNum) && (x.Rate == item.Rate) && (x.InvoiceValue == item.InvoiceValue)).Count()) > 1)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            v = "Duplicate Invoice No. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        // Example: invoice value 1000, taxable value 1000 and rate 18 fail this
                        // check. If the rate is null or 0, equal values pass.
                        if (item.InvoiceValue == item.TaxableValue && item?.Rate > 0)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            v = "Invoice Value should not be same as taxable value if Rate > 0";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }

                        // Flags the row when amendment rows with this invoice number carry
                        // more than one distinct invoice value.
                        if ((DataSource?.ImportServiceAmedments?.Where(x => x.InvoiceNum == item.InvoiceNum).Select(x => x.InvoiceValue).Distinct().Count()) > 1)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            v = "Invoice Value should not be same as taxable value if Rate > 0";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        // Each failing check appends its own text to ErrorMessage, so a row that
                        // fails several checks carries the messages joined end to end, and a row
                        // can be recorded more than once for the same condition.
                        if ((DataSource?.ImportServiceAmedments?.Where(x => (x.InvoiceNum == item.InvoiceNum) && (x.Rate == item.Rate) && (x.InvoiceValue == item.InvoiceValue)).Count()) > 1)
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            v = "Duplicate Invoice No. ";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }

                        // The first two characters of the trimmed GSTIN are compared with the
                        // place of supply. When they match, any IGST above zero flags the row.
                        // This entry is recorded with an empty place of supply. A GSTIN shorter
                        // than two characters throws here, and the run ends in the catch block.
                        if (GSTIN.Trim().Substring(0, 2) == item?.POS)
                        {
                            if (item?.IGSTAmt > 0)
                            {
                                result = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                v = "Invalid IGST Amount  ";
                                item.ErrorMessage += v;
                                AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, "", v);
                            }
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            result = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            v = "Place of supply is not given.";
                            item.ErrorMessage += v;
                            AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                        }
                        else
                        {
                            // The place of supply must equal the Code of some entry in
                            // SharedLists.StateCodeList. A non-empty value with no match fails.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count()) == 0)
                            {
                                result = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                v = "Invalid Place of supply or not given.";
                                item.ErrorMessage += v;
                                AddErrorToValidationErrorList("IMPS", "", item.InvoiceNum, item.POS, v);
                            }
                        }
                        // The grid is updated inside the loop after every row, driven by the
                        // shared flag. After the first failure, each later row reapplies the red
                        // tab and the grouping. The black, ungrouped state remains only while no
                        // row so far has failed.
                        if (!result)
                        {
                            TabImpsa.Foreground = Brushes.Red;
                            sfimpsa.ShowGroupDropArea = true;
                            sfimpsa.AutoExpandGroups = false;
                            sfimpsa.GroupColumnDescriptions.Clear();
                            // Grouping by the upload flag puts rows marked "V" in one group and
                            // the other rows in their own groups, with expansion left off by
                            // default.
                            sfimpsa.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });
                            Syncfusion.Data.Group group = null;
                            // Only the last group in the view's group list is expanded. If the
                            // view has no groups, the index is -1, the lookup throws, and the run
                            // ends in the catch block.
                            group = (this.sfimpsa.View.Groups[this.sfimpsa.View.Groups.Count - 1] as Syncfusion.Data.Group);
                            sfimpsa.ExpandGroup(group);
                        }
                        else
                        {
                            TabImpsa.Foreground = Brushes.Black;
                            sfimpsa.GroupColumnDescriptions.Clear();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception stops validation at the current row. Rows after it keep their
                // earlier flags, and the grid and tab stay as last set. The exception is logged
                // with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
