/*
 * Validates the export invoice rows of the GSTR-1A upload grid and marks every failure on the row
 * itself. Each row not flagged "U" has its error state cleared and is then checked field by field.
 * Every failed check sets ctlUploadFlag to "V", sets that field's flag to 2, appends a sentence to
 * the row's ErrorMessage and records the same text through AddErrorToValidationErrorList. The
 * duplicate and consistency checks compare a row against the whole Export list, including rows
 * flagged "U". If any row fails, the export tabs turn red and the sfexpinv grid is grouped by
 * ctlUploadFlag; otherwise the tab is reset and grouping removed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Licensing;
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;
using Newtonsoft.Json;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Data;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Validate Export
        public async Task ValidateExport()
        {
            try
            {
                // Makes the method yield to its caller for about 100 ms before any row is touched,
                // so all validation runs as a continuation of this await.
                await Task.Delay(100);

                // Starts true and is only ever set to false, so a single failing check on any row
                // decides the red result for the whole tab.
                bool wOK = true;

                // Resets the tab colour left by an earlier run; it is set to red again below only
                // if this run finds an error.
                TabExport.Foreground = Brushes.Black;

                // A null DataSource or Export list makes this comparison false, so nothing is
                // validated and the method ends with the tab left black.
                if (DataSource?.Export?.Count > 0)
                {             
                    // Rows already flagged "U" are skipped and keep their flags and messages; all
                    // other rows, including ones flagged "V" by an earlier run, are validated
                    // again.
                    foreach (var item in DataSource?.Export.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the current failure's text so the same sentence goes both to the
                        // row's ErrorMessage and to the shared error list.
                        string errorMsg = "";

                        // Clearing the message, every field flag and the upload flag first means a
                        // row that now passes carries no marks from an earlier run; a flag of 2
                        // below marks a field in error.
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

                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        if (string.IsNullOrEmpty(item.ExportType))
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.ExportTypeValidationFlag = 2;
                            errorMsg = "Export Type Not Given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // Counts matching rows in the full list, the current row included, so a
                        // count above 1 means another row has the same InvoiceNo, Rate and
                        // InvoiceValue. For example, two rows for INV1 at rate 18 and value 1000
                        // each find the other, and both are flagged.
                        if (DataSource?.Export.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue).Count() > 1)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNoValidationFlag = 2;
                            errorMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // A null InvoiceDate skips both return-period checks and also the shipping
                        // bill date comparison further down.
                        if (item.InvoiceDate == null)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            errorMsg = "Invoice Date Not Given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, with the month at 0–1 and the year
                            // at 2–5, and is turned into the last day of that month. For example,
                            // "032024" becomes 31/03/2024, whatever the current culture.
                            // A FilingPeriod shorter than six
                            // characters throws here and ends up in the catch.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                wOK = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                            }


                            // The lower bound is the first day of the filing month moved back 18
                            // months. For "032024" this gives 01/03/2024, so the bound is
                            // 01/09/2022; an invoice dated 31/08/2022 fails and one dated
                            // 01/09/2022 passes.
                            var startDate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1);
                            if (item.InvoiceDate < startDate.AddMonths(-18))
                            {
                                wOK = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                            }
                        }

                        // A null or empty InvoiceNo fails here and skips the format check below.
                        if (string.IsNullOrEmpty(item.InvoiceNo))
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNoValidationFlag = 2;
                            errorMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }
                        else
                        {
                            // A row fails when Shared.checkPattern rejects the number against a
                            // pattern listing letters, digits, '-' and '/', or when it is longer
                            // than 16 characters. For example "INV-2024/001" is within both
                            // limits, while "INV 001" contains a space.
                            if (!(Shared.checkPattern(item.InvoiceNo, "^[a-zA-Z0-9-/]+$")) || (item?.InvoiceNo?.Length) > 16)
                            {
                                wOK = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNoValidationFlag = 2;
                                errorMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                            }

                        }

                        // Collects the distinct InvoiceValues of all rows sharing this InvoiceNo;
                        // more than one means the rows disagree. For example, INV1 rows with
                        // values 1000 and 1200 both fail.
                        if (DataSource?.Export.Where(x => x.InvoiceNo == item.InvoiceNo)?.Select(x => x.InvoiceValue).Distinct().Count() > 1)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            errorMsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // Only a negative TaxableValue fails here; zero and a null value both
                        // compare as not less than 0 and pass.
                        if (item?.TaxableValue < 0)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errorMsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // Any two rows with the same InvoiceNo and Rate fail, whatever their
                        // values, so rows caught by the exact-duplicate check above also get this
                        // message.
                        if (DataSource?.Export.Where(x => x.InvoiceNo == item.InvoiceNo && x.Rate == item.Rate)?.Count() > 1)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            errorMsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // A missing or zero IGST amount is accepted only when ExportType is
                        // "WOPAY" or the Rate is null or 0. For example, any other export type
                        // with rate 18 and IGST 0 fails.
                        if (item.IGSTAmt == null || item.IGSTAmt == 0)
                        {
                            if ((item?.ExportType?.ToString() ?? "") != "WOPAY")
                            {
                                if ((item?.Rate ?? 0) > 0)
                                {
                                    wOK = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMsg = "IGST Amount can't be 0 as Rate > 0. ";
                                    item.ErrorMessage += errorMsg;
                                    AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                                }
                            }
                        }

                        // A null ShippingBillNo counts as length 0 and passes; only the length is
                        // checked here, not the characters.
                        if ((item?.ShippingBillNo?.Length ?? 0) > 7)
                        {
                            wOK = false;
                            item.ctlUploadFlag = "V";
                            item.ShippingBillNoValidationFlag = 2;
                            errorMsg = "Shipping bill number must be maximum up to 7 digit. ";
                            item.ErrorMessage += errorMsg;
                            AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                        }

                        // An empty or null port code passes; only a code longer than six
                        // characters fails.
                        if (!string.IsNullOrEmpty(item.ShippingBillPortCode))
                        {
                            if ((item?.ShippingBillPortCode?.Length ?? 0) > 6)
                            {
                                wOK = false;
                                item.ctlUploadFlag = "V";
                                item.ShippingBillPortCodeValidationFlag = 2;
                                errorMsg = "Invalid Shipping Bill Port Code max length is 6. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                            }
                        }

                        // The dates are compared only when both are present, and a shipping bill
                        // dated the same day as the invoice passes.
                        if (item.ShippingBillDate != null && item.InvoiceDate != null)
                        {
                            if (item.ShippingBillDate < item.InvoiceDate)
                            {
                                wOK = false;
                                item.ctlUploadFlag = "V";
                                item.ShippingBillDateValidationFlag = 2;
                                errorMsg = "Invalid Shipping Bill Date it must be greater or equal to Invoice Date. ";
                                item.ErrorMessage += errorMsg;
                                AddErrorToValidationErrorList("EXPORT", "", item.InvoiceNo, "", errorMsg, "", "", 0);
                            }
                        }
                    }                    

                    // On failure the grid is regrouped and the method returns without resetting
                    // anything.
                    if (!wOK)
                    {
                        TabExport.Foreground = Brushes.Red;
                        TabExportOrExport_A.Foreground = Brushes.Red;

                        sfexpinv.ShowGroupDropArea = true;
                        sfexpinv.AutoExpandGroups = false;
                        sfexpinv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts failed rows ("V") in a group apart from
                        // rows flagged "" or "U".
                        sfexpinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Syncfusion.Data.Group lastGroup = null;
                        // With AutoExpandGroups off, only the final group in the view's order is
                        // expanded and the other groups stay collapsed.
                        lastGroup = this.sfexpinv.View.Groups[this.sfexpinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfexpinv.ExpandGroup(lastGroup);
                        return;
                    }
                    else
                    {
                        // Only TabExport is reset here; TabExportOrExport_A keeps whatever colour
                        // it already had.
                        TabExport.Foreground = Brushes.Black;
                        sfexpinv.GroupColumnDescriptions.Clear();
                    }
                }

            }

            catch (Exception ex)
            {
                // Any exception, such as a FilingPeriod shorter than six characters, is logged and
                // swallowed, so the caller's await completes normally and rows checked before the
                // error keep their flags.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
