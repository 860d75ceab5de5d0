/*
 * Checks every amended e-commerce B2B invoice row in DataSource.EcomB2baDetail before upload,
 * except rows already flagged "U", and marks each failing field on the row. Each row first has its
 * old flags and message cleared, then goes through the checks in order: supplier and receiver
 * GSTIN, duplicate invoice keys, both invoice dates against the filing period and registration
 * date, invoice number formats, place of supply, invoice type, invoice value consistency, amount
 * signs and rate-wise consolidation. Each failure sets the row flag to "V", sets a field flag to
 * 2, appends text to ErrorMessage and adds an entry through AddErrorToValidationErrorList. After
 * the loop the grid and tab colours show the outcome: failing rows are grouped by ctlUploadFlag
 * and the tabs turn red, otherwise grouping is removed.
 */
using GenerateUDIN;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Controls.GSTR.GSTR9;
using EvviTo.Core;
using static EvviTo.Controls.GSTR.GSTR1Upload;
using static EvviTo.Core.Shared;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Returns nothing; callers learn the outcome only through row flags, the shared validation
        /// error list, tab colours and grid grouping. It sets WPF control properties, so it has to
        /// run on the UI thread.
        /// </summary>
        public async Task ValidateEcomB2BA()
        {
            // Any exception is caught and logged below, so a failing row leaves the earlier rows'
            // changes in place and the caller sees no exception.
            try
            {
                // Awaiting here returns control to the caller for 100 ms before any row is
                // checked.
                await Task.Delay(100);
                // Starts true and is set false by the first failure on any row. It is never set
                // back to true, so one bad row decides the grid outcome.
                bool blnValid = true;
                // The row count comes from EcomB2baDetail, the list the loop runs over. When it is
                // null or empty, no EcomB2ba row is checked and the method returns without
                // changing the grid.
                int ds = DataSource?.EcomB2baDetail?.Count ?? 0;
                // Counts only the rows the loop visits, so skipped "U" rows are not counted. It
                // drives the progress text every 100 rows.
                int CurrentRecord = 0;
                // The tab is reset to black before checking so a red colour from an earlier run
                // does not stay when all rows now pass.
                tabEcomB2ba.Foreground = Brushes.Black;

                // Grouping is removed before rows are changed. It is added again after the loop
                // only if a row failed.
                if (sfEcomB2bainv.GroupColumnDescriptions != null)
                {
                    if (sfEcomB2bainv.GroupColumnDescriptions.Count > 0)
                    {
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                    }
                }

                if (ds > 0)
                {
                    // Rows already flagged "U" are skipped. Every other row has its message and
                    // flag cleared below and is checked again.
                    foreach (var item in DataSource?.EcomB2baDetail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // ErrMsg holds the text of the latest failed check. Each failure
                        // overwrites it and also appends it to item.ErrorMessage, so the row
                        // message gathers every failure while ErrMsg keeps only the last one.
                        var ErrMsg = "";
                        CurrentRecord += 1;
                        ErrMsg = "";

                        // A GSTIN that passed before (flag 1) keeps its flag and is not validated
                        // again. Every other field flag, the message and the row flag are reset so
                        // that only the errors of this run are shown.
                        if (item.RTINValidationFlag != 1) { item.RTINValidationFlag = 0; }
                        if (item.STINValidationFlag != 1) { item.STINValidationFlag = 0; }
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.OriginalInvNoValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvNoValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.OriginalInvoiceDateValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierInvoiceValValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        // When the view mode contains "Save", ActionFlag is cleared on every row
                        // that is checked again.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Flag values used throughout: 0 means not checked in this run, 1 means
                        // passed, 2 means failed. A supplier GSTIN already at 1 is not passed to
                        // the validator again; a null or empty one always fails.
                        if (!string.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                // The value is trimmed before the check-digit test, so surrounding
                                // spaces do not cause a failure.
                                if (GSTINValidator.validGstinWithCheckDigit(item.STIN.ToString().Trim()))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    ErrMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            ErrMsg = "Invalid GSTIN. ";
                        }
                        // The row flag was cleared above, so "V" here means the GSTIN check failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // A receiver GSTIN that passed before (flag 1) keeps its flag. An empty
                        // one goes to the else branch and is marked invalid.
                        ErrMsg = "";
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
                                    ErrMsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            ErrMsg = "Invalid GSTIN. ";
                        }
                        // ErrMsg is cleared before the receiver GSTIN block, so a message is added
                        // here only when that block found an error. It is listed under "EcomB2B".
                        if (ErrMsg != "")
                        {
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Counts rows in the whole list, including skipped "U" rows and the
                        // current row, that share a non-empty RTIN, the same STIN, a non-empty
                        // InvNo, Rate and SupplierInvoiceVal. Example: two rows with the same
                        // GSTINs, invoice 101, rate 18 and value 1000 give a count of 2, so both
                        // are flagged.
                        if ((DataSource?.EcomB2baDetail?.Where(x => !string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN && x.STIN == item.STIN && !string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo && x.Rate == item.Rate && x.SupplierInvoiceVal == item.SupplierInvoiceVal).Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if ((DataSource?.EcomB2baDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.STIN, x.InvNo }).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if ((DataSource?.EcomB2baDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.POS }).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // A missing invoice date skips all three date-range checks below. Only the
                        // date-not-given message is added.
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            ErrMsg = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else
                        {
                            // The upper limit is the last day of the filing month. FilingPeriod is
                            // read as MMYYYY, for example "032024" gives month 03, year 2024, so
                            // the limit is 31/03/2024, whatever the current culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrMsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                            }

                            // The lower limit is the first day of the filing month minus 18
                            // months. For "032024" that is 01/03/2024 less 18 months, 01/09/2022,
                            // so a date of 31/08/2022 fails and 01/09/2022 passes.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                ErrMsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                            }

                            // The registration-date test runs only when CheckDate accepts
                            // RegistrationDate. DateTime.Parse then reads it with the current
                            // culture.
                            if (CheckDate(RegistrationDate))
                            {
                                // A date can fail the 18-month check and this check in one run, so
                                // the row message may carry both texts.
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    ErrMsg = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                    AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                                }
                            }
                        }

                        // The original invoice date goes through the same three checks as the
                        // invoice date, with the same limits from FilingPeriod and
                        // RegistrationDate, but sets its own flag.
                        if (item.OriginalInvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            ErrMsg = "Original Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else
                        {
                            // Same upper limit as the invoice date: the last day of the filing
                            // month.
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                ErrMsg = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                            }

                            // Same lower limit: the first day of the filing month minus 18 months.
                            if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                ErrMsg = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                            }

                            if (CheckDate(RegistrationDate))
                            {
                                if (item.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceDateValidationFlag = 2;
                                    ErrMsg = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrMsg;
                                    AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                                }
                            }
                        }

                        // Only one of the two invoice-number messages can be added. The format
                        // test runs only when the number is present.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if (!Shared.checkPattern(item.InvNo, @"^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // The original invoice number gets the same presence, pattern and
                        // 16-character tests, marked on OriginalInvNoValidationFlag.
                        if (string.IsNullOrEmpty(item.OriginalInvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvNoValidationFlag = 2;
                            ErrMsg = "Original Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if (!Shared.checkPattern(item.OriginalInvNo, @"^[a-zA-Z0-9-/]+$") || item.OriginalInvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvNoValidationFlag = 2;
                            ErrMsg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // An empty POS stops here. A present POS must equal a Code in
                        // SharedLists.StateCodeList exactly, as an ordinal string comparison, so
                        // spacing or padding must match the list.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ErrMsg = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            ErrMsg = "POS Not Given or Invalid. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Only presence is tested; the content of InvoiceType is not compared with
                        // any list.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            ErrMsg = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Groups rows by RTIN, STIN and InvNo and counts distinct invoice values.
                        // Example: two rate lines of invoice 101 with values 1000 and 1200 give 2,
                        // and both rows are flagged. Rows with equal values pass this test.
                        if ((DataSource?.EcomB2baDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN && x.InvNo == item.InvNo).Select(x => x.SupplierInvoiceVal).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            ErrMsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }
                        else if ((DataSource?.B2BAInvs?.Where(x => x.InvoiceNum == item.InvNo).Select(x => x.InvoiceValue).Distinct().Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            ErrMsg = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // A null value counts as 0, so null and 0 both pass; only negative values
                        // fail.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            ErrMsg = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.RTIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Same rule for the taxable value: null is read as 0 and only negative
                        // values fail.
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            ErrMsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Both sides read null as 0. Example: taxable 1200 against invoice value
                        // 1000 fails, taxable 1000 against 1000 passes.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            ErrMsg = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Unlike the duplicate check, this ignores the invoice value and does not
                        // require a non-empty RTIN or InvNo. Two rows of invoice 101 at rate 18
                        // fail here even with different values, so an exact duplicate gets both
                        // messages.
                        if ((DataSource?.EcomB2baDetail?.Where(x => x.RTIN == item.RTIN && x.STIN == item.STIN && x.InvNo == item.InvNo && x.Rate == item.Rate).Count() ?? 0) > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            ErrMsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, ErrMsg, "", "");
                        }

                        // Every 100 checked rows the progress text is updated. The 50 ms await
                        // gives control back so the panel can show it.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomB2BA... " + CurrentRecord + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // Grid state is set only after all rows are checked, using the combined result
                    // of every row.
                    if (!blnValid)
                    {
                        // A failure turns three tabs red, but the success branch below sets only
                        // tabEcomB2ba back to black.
                        tabEcomB2ba.Foreground = Brushes.Red;
                        TabEcomOrEcomA.Foreground = Brushes.Red;
                        TabEcomA.Foreground = Brushes.Red;
                        sfEcomB2bainv.ShowGroupDropArea = true;
                        sfEcomB2bainv.AutoExpandGroups = false;
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts rows with the same flag value ("V", empty
                        // or "U") into the same group, and AutoExpandGroups is turned off so
                        // groups start collapsed.
                        sfEcomB2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });
                        var group = null as Group;
                        // The last group in View.Groups is the only one expanded; which flag value
                        // it holds depends on the order of the view's groups.
                        group = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 1] as Group;
                        sfEcomB2bainv.ExpandGroup(group);
                        // The early return skips the success branch, so grouping and red colours
                        // stay until the next run.
                        return;
                    }
                    else
                    {
                        // Reached only when rows were checked and none failed. Grouping from an
                        // earlier failed run is removed here.
                        tabEcomB2ba.Foreground = Brushes.Black;
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the progress panel and not rethrown. Rows checked
                // before the failure keep their updated flags.
                Logger.DBError(ex, ProgressPanel);
                return;
            }
        }
    }
}
