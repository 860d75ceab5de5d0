/*
 * Checks each row of DataSource.EcomUrpToBaDetail that is not flagged "U". For each row it resets
 * the per-field flags, then tests the receiver and original GSTINs, duplicate invoices, dates
 * against FilingPeriod and RegistrationDate, invoice numbers, POS, invoice type and amounts. Each
 * failure sets the matching field flag to Invalid, marks the row "V", appends text to ErrorMessage
 * and reports it through AddErrorToValidationErrorList. The duplicate checks scan the whole
 * collection, including the skipped rows. If any row fails, the tabs turn red and the
 * sfEcomUrp2bainv grid is grouped by ctlUploadFlag; otherwise grouping is cleared, and any
 * exception is logged.
 */
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using EvviTo.Core;
using Shapes = System.Windows.Shapes;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {

        /// <summary>
        /// Returns no result. The outcome is left on each row's flags and ErrorMessage, on the tab
        /// colours and grid grouping, and in the list fed by AddErrorToValidationErrorList.
        /// </summary>
        public async Task ValidateEcomURP2BA()
        {
            try
            {
                // EcomURP2BA Validation
                await Task.Delay(100);
                // Any failed check on any row sets this to false. After the loop it decides
                // whether the red tabs and error grouping are applied.
                Boolean blnValid = true;
                // This holds the row count only for the guard below; inside the loop it is reused
                // for each duplicate count. A null DataSource or collection gives 0, so the loop
                // and the grouping steps after it are skipped.
                int ds = DataSource?.EcomUrpToBaDetail?.Count ?? 0;
                // Counts only the rows the loop visits, so "U" rows are excluded. It drives the
                // progress update every 100 rows.
                int CurrentRecord = 0;
                // The tab starts black on each pass and turns red only if some row fails.
                tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                // Grouping left by an earlier failed pass is removed before revalidating, so the
                // grid starts ungrouped.
                if (sfEcomUrp2bainv.GroupColumnDescriptions != null && sfEcomUrp2bainv.GroupColumnDescriptions.Count > 0)
                {
                    sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                }
                if (ds > 0)
                {
                    // Rows already marked "U" are skipped and keep their previous flags and
                    // messages. The loop changes row properties but never the collection itself,
                    // so the lazy filter keeps enumerating normally.
                    foreach (var item in DataSource?.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the message of the latest failed check for the current row. Each
                        // check overwrites it before appending it to ErrorMessage.
                        string strValidationError = "";
                        CurrentRecord = CurrentRecord + 1;
                        // A GSTIN already found Valid keeps that flag, so the check below is
                        // skipped for it on later passes. Any other state is reset to None.
                        if (item.RTINValidationFlag != ValidateFlag.Valid)
                        {
                            item.RTINValidationFlag = ValidateFlag.None;
                        }
                        if (item.OriginalRTINValidationFlag != ValidateFlag.Valid)
                        {
                            item.OriginalRTINValidationFlag = ValidateFlag.None;
                        }
                        // All other field flags, the message and the row flag are cleared on every
                        // pass, so only errors found in this run stay marked in the grid.
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.CGSTAmtValidationFlag = ValidateFlag.None;
                        item.IGSTAmtValidationFlag = ValidateFlag.None;
                        item.InvCessAmtValidationFlag = ValidateFlag.None;
                        item.InvNoValidationFlag = ValidateFlag.None;
                        item.OriginalInvNoValidationFlag = ValidateFlag.None;
                        item.InvoiceDateValidationFlag = ValidateFlag.None;
                        item.OriginalInvoiceDateValidationFlag = ValidateFlag.None;
                        item.InvoiceTypeValidationFlag = ValidateFlag.None;
                        item.POSValidationFlag = ValidateFlag.None;
                        item.RateValidationFlag = ValidateFlag.None;
                        item.SGSTAmtValidationFlag = ValidateFlag.None;
                        item.SupplierInvoiceValValidationFlag = ValidateFlag.None;
                        item.SupplyTypeValidationFlag = ValidateFlag.None;
                        item.TaxableValueValidationFlag = ValidateFlag.None;
                        // The row's ActionFlag is cleared only when ViewMode contains "Save"; in
                        // other modes it is kept.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // A null or empty receiver GSTIN fails outright. A non-empty one is run
                        // through the validator only when it is not already Valid.
                        if (!string.IsNullOrEmpty(item.RTIN))
                        {
                            if (item.RTINValidationFlag != ValidateFlag.Valid)
                            {
                                // The value is trimmed only for the check, so surrounding spaces
                                // do not fail it; the stored RTIN keeps them.
                                if (GSTINValidator.validGstinWithCheckDigit(item.RTIN.ToString().Trim()))
                                {
                                    item.RTINValidationFlag = ValidateFlag.Valid;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.RTINValidationFlag = ValidateFlag.Invalid;
                                    strValidationError = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid GSTIN. ";
                        }
                        // The row flag was cleared above, so "V" here means the GSTIN check failed.
                        // From here on, a "V" upload flag marks the row as failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            // ErrorMessage was cleared at the top of the loop, so this starts the
                            // row's message.
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            blnValid = false;
                            // Every reported error, including those about the original fields, is
                            // keyed by the row's current RTIN, InvNo and POS.
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }

                        strValidationError = "";
                        // The same rules as the receiver GSTIN, applied to OriginalRTIN with its
                        // own flag.
                        if (!string.IsNullOrEmpty(item.OriginalRTIN))
                        {
                            if (item.OriginalRTINValidationFlag != ValidateFlag.Valid)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.OriginalRTIN.ToString().Trim()))
                                {
                                    item.OriginalRTINValidationFlag = ValidateFlag.Valid;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.OriginalRTINValidationFlag = ValidateFlag.Invalid;
                                    strValidationError = "Invalid Original Receiver GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // An empty original GSTIN fails without calling the validator.
                            item.ctlUploadFlag = "V";
                            item.OriginalRTINValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid Original Receiver GSTIN. ";
                        }
                        // strValidationError is cleared before the original GSTIN block, so a
                        // message is appended here only when that block found an error.
                        if (strValidationError != "")
                        {
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }

                        // First duplicate test: rows that share a non-empty RTIN and InvNo and
                        // have equal Rate and SupplierInvoiceVal. The current row matches itself,
                        // so a count above 1 means at least one other identical row. Each of those
                        // rows counts the others, so all of them get flagged.
                        ds = DataSource?.EcomUrpToBaDetail?.Where(x => !string.IsNullOrEmpty(x.RTIN) && x.RTIN == item.RTIN && !string.IsNullOrEmpty(x.InvNo) && x.InvNo == item.InvNo && x.Rate == item.Rate && x.SupplierInvoiceVal == item.SupplierInvoiceVal).Count() ?? 0;
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else
                        {
                            // Reached only when there are no exact duplicates. Counts the distinct
                            // (RTIN, InvNo) pairs among rows with this invoice number. For
                            // example, GSTIN A and GSTIN B both using invoice 101 give 2, so the
                            // same number under two receivers fails.
                            ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.InvNo == item.InvNo).Select(x => new { Container = x.RTIN, Size = x.InvNo }).Distinct().Count() ?? 0;
                            if (ds > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                            else
                            {
                                // Reached only when every row with this InvNo shares one RTIN. A
                                // distinct count above 1 here can therefore come only from
                                // differing POS values.
                                ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.InvNo == item.InvNo)
                                      .Select(x => new { Rtin = x.RTIN, InvNo = x.InvNo, POS = x.POS }).Distinct().Count() ?? 0;
                                if (ds > 1)
                                {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = ValidateFlag.Invalid;
                                // This message has no trailing space, so any later message is
                                // appended directly after its final period.
                                strValidationError = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                                }
                            }
                        }
                        // A null InvoiceDate skips the period, age and registration checks for
                        // this date.
                        if (item.InvoiceDate == null)
                        {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Invoice Date Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. For "032024" the month is "03", the
                            // year is "2024", and DaysInMonth(2024, 3) is 31. The date is
                            // 31/03/2024, the last day of the period, whatever the current culture.
                            DateTime result = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                            // A date on the last day of the period passes, and any date from the
                            // next day onward fails.
                            if (item.InvoiceDate > result)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                            // The first day of the filing month is the base for the 18-month
                            // limit.
                            DateTime dtFilingDate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1);
                            // For FilingPeriod "032024", dtFilingDate is 1 March 2024 and the
                            // limit is 1 September 2022. An invoice dated 31 August 2022 fails,
                            // while one dated 1 September 2022 passes.
                            if (item.InvoiceDate < dtFilingDate.AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                            // The comparison runs only when Shared.CheckDate accepts
                            // RegistrationDate; DateTime.Parse then reads it with the current
                            // culture. If the registration date is rejected, this check is
                            // skipped.
                            if (Shared.CheckDate(RegistrationDate) && item.InvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                        }

                        // The original invoice date gets the same three checks as InvoiceDate,
                        // with its own flag and messages.
                        if (item.OriginalInvoiceDate == null)
                        {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Original Invoice Date Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else
                        {
                            DateTime result = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                            // The period end is rebuilt from FilingPeriod in the same way as for
                            // InvoiceDate.
                            if (item.OriginalInvoiceDate > result)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                            DateTime dtFilingDate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1);
                            if (item.OriginalInvoiceDate < dtFilingDate.AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                            if (Shared.CheckDate(RegistrationDate) && item.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                        }

                        // The pattern and length test is in the else branch, so it never sees a
                        // null or empty number. A 17-character number fails on length even if
                        // every character matches the pattern.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "Invoice No. Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else if (!Shared.checkPattern(item.InvNo, "^[a-zA-Z0-9-/]+$") || item.InvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }

                        // OriginalInvNo follows the same pattern and 16-character limit as InvNo.
                        if (string.IsNullOrEmpty(item.OriginalInvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvNoValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Original Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else if (!Shared.checkPattern(item.OriginalInvNo, "^[a-zA-Z0-9-/]+$") || item.OriginalInvNo.Length > 16)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvNoValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        else
                        {
                            // POS must equal a Code in SharedLists.StateCodeList exactly. No
                            // trimming is done, so a code with extra spaces fails.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = ValidateFlag.Invalid;
                                strValidationError = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + strValidationError;
                                AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                            }
                        }
                        // Only presence is checked; any non-empty invoice type passes.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        // Counts the distinct SupplierInvoiceVal values among rows with this RTIN
                        // and InvNo. For example, two rows of one invoice carrying 1000 and 1050
                        // give 2, and both rows fail. Unlike the first duplicate test, rows with
                        // empty RTIN or InvNo are grouped here too.
                        ds = DataSource?.EcomUrpToBaDetail?.Where(x => (x.RTIN == item.RTIN && x.InvNo == item.InvNo)).Select(x => x.SupplierInvoiceVal).Distinct().Count() ?? 0;
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        // A null value counts as 0 and passes, as does exactly 0; only negative
                        // values fail.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        // As with the invoice value, a null or zero taxable value passes and only
                        // a negative one fails.
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        // Nulls count as 0 on both sides. A taxable value of 120 against an
                        // invoice value of 100 fails, while 100 against 100 passes.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }

                        // More than one row with the same RTIN, InvNo and Rate fails, asking for
                        // one consolidated row per rate. Any row that failed the first duplicate
                        // test also fails here.
                        ds = DataSource?.EcomUrpToBaDetail?.Where(x => x.RTIN == item.RTIN && x.InvNo == item.InvNo && x.Rate == item.Rate).Count() ?? 0;
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = ValidateFlag.Invalid;
                            strValidationError = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + strValidationError;
                            AddErrorToValidationErrorList("EcomURP2BA", item.RTIN, item.InvNo, item.POS, strValidationError);
                        }
                        // Every 100 checked rows, the progress text is updated and the loop yields
                        // for 50 ms so the panel can show it.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomURP2BA... " + CurrentRecord + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // Show records with error and allow to update
                    if (!blnValid)
                    {
                        // All three tabs turn red. The success branch below resets only
                        // tabEcomUrp2ba, and TabEcomOrEcomA and TabEcomA are not set back to black
                        // in this method.
                        tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcomA.Foreground = System.Windows.Media.Brushes.Red;

                        //Validation Error Occur Show Error Records
                        sfEcomUrp2bainv.ShowGroupDropArea = true;
                        // After the loop, rows carry "" or "V", and skipped rows keep "U", so
                        // grouping by ctlUploadFlag separates them. With AutoExpandGroups false,
                        // the groups start collapsed.
                        sfEcomUrp2bainv.AutoExpandGroups = false;
                        sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group = null;
                        // Only the last entry in View.Groups is expanded. Which flag value it
                        // holds depends on the order the grid gives its groups.
                        group = this.sfEcomUrp2bainv.View.Groups[this.sfEcomUrp2bainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfEcomUrp2bainv.ExpandGroup(group);
                    }
                    else
                    {
                        //Validation Passed Show All Records
                        tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                        // Every row passed, so grouping is removed and all records show in one
                        // flat list.
                        sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, for example from a FilingPeriod that
                // is shorter than six characters or not numeric. The failing row keeps only the
                // checks done so far, later rows keep their state from the previous pass, and the
                // steps after the loop do not run.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
