/*
 * Validates every row of the e-commerce B2BA amendment grid that is not flagged "U", and marks
 * each problem on the row itself. ValidateEcomB2BA walks DataSource.EcomB2baDetail and resets each
 * row's per-field flags. It then runs GSTIN, duplicate, date, invoice-number, place-of-supply,
 * invoice-type, value and rate checks. Each failure sets a field flag to 2, sets ctlUploadFlag to
 * "V", appends text to the row's ErrorMessage and records an entry through
 * AddErrorToValidationErrorList. Duplicate and consistency checks count across the whole list, so
 * a row's result depends on the other rows too. If any row fails, the related tabs turn red and
 * sfEcomB2bainv is grouped by ctlUploadFlag; progress text is refreshed every hundred rows and
 * exceptions go to Logger.DBError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Rows are changed in place and nothing is returned. Callers learn the outcome from each
        /// row's flags and ErrorMessage, the tab colours and the entries added to the validation
        /// error list. The short awaited delays split the work into stretches, and between them the
        /// UI can repaint the progress panel.
        /// </summary>
        public async Task ValidateEcomB2BA()
        {
            try
            {
                // Yields once before any work starts, so the progress display can render before
                // the loop begins.
                await Task.Delay(100);
                bool blnValid = true;
                // ds holds a nullable count and is reused for every counting query below. It is
                // null when DataSource or its list is null.
                var ds = DataSource?.EcomB2baDetail?.Count;
                var CurrentRecord = 0;
                tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                // Grouping from an earlier run is removed before the flags are rewritten, so the
                // grid is not left grouped by a column whose values change during the loop.
                if (sfEcomB2bainv.GroupColumnDescriptions != null && (sfEcomB2bainv.GroupColumnDescriptions.Count > 0))
                {
                    sfEcomB2bainv.GroupColumnDescriptions.Clear();
                }
                // A null count compares as false. So with no data source, no list or an empty
                // list, nothing is validated, and the tab stays black with grouping cleared.
                if (ds > 0)
                {
                    // Rows already flagged "U" are skipped, but the duplicate and consistency
                    // queries below still count over the whole list, skipped rows included. A
                    // row's own flag is cleared only after the filter has let it through.
                    foreach (var item in DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var errorMessage = "";
                        CurrentRecord++;
                        errorMessage = "";
                        // A GSTIN flag of 1 means that GSTIN already passed the check-digit test,
                        // so the flag is kept and the check is not repeated. Any other value is
                        // reset to 0 and checked again. All other field flags are cleared below
                        // without condition.
                        if (item.RTINValidationFlag != 1)
                        {
                            item.RTINValidationFlag = 0;
                        }
                        if (item.STINValidationFlag != 1)
                        {
                            item.STINValidationFlag = 0;
                        }

                        // Every other field flag, the message and the row flag are cleared on each
                        // run, so a row corrected since the last pass no longer shows as invalid.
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
                        // In a save view the row's ActionFlag is blanked together with the
                        // validation state.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // Supplier GSTIN check. An empty value fails outright. A non-empty value
                        // is trimmed and tested with GSTINValidator.validGstinWithCheckDigit,
                        // unless its flag already shows it valid. Flag 1 marks a pass and 2 a
                        // failure.
                        if (!string.IsNullOrEmpty(item.STIN))
                        {
                            if (item.STINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.STIN.ToString().Trim()))
                                {
                                    item.STINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.STINValidationFlag = 2;
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.STINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // The row flag was cleared above, so "V" here means the GSTIN check failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        errorMessage = "";
                        // Recipient GSTIN, checked the same way as the supplier GSTIN.
                        // ctlUploadFlag may already be "V" from the supplier check, so the result
                        // of this block is judged by errorMessage rather than by that flag.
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
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.RTINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // errorMessage is cleared before the recipient GSTIN block, so a message
                        // is added here only when that block found an error.
                        if (errorMessage != "")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcomB2B", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        //Check dulplicate
                        ds = DataSource?.EcomB2baDetail
                                     ?.Where(x => !string.IsNullOrEmpty(x.RTIN)
                                             && x.RTIN == item.RTIN
                                             && x.STIN == item.STIN
                                             && !string.IsNullOrEmpty(x.InvNo)
                                             && x.InvNo == item.InvNo
                                             && x.Rate == item.Rate
                                             && x.SupplierInvoiceVal == item.SupplierInvoiceVal)
                                     .Count();
                        // Three duplicate tests run in order, and at most one of them reports. The
                        // first counts rows with the same non-empty RTIN and InvNo and the same
                        // STIN, Rate and SupplierInvoiceVal. The count includes the row itself, so
                        // 1 means unique. Example: two rows with InvNo "A1", rate 18 and value
                        // 1180 for the same GSTIN pair give 2, and both rows are flagged.
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            errorMessage = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        else
                        {
                            // The second test takes every row with this invoice number and counts
                            // the distinct (RTIN, STIN, InvNo) triples among them. More than one
                            // means the number is used for different GSTIN pairs. Example: A1 for
                            // pair P and A1 for pair Q give a count of 2.
                            ds = DataSource?.EcomB2baDetail
                                    ?.Where(x => x.InvNo == item.InvNo)
                                    ?.Select(x => new {
                                        RTIN = x.RTIN,
                                        STIN = x.STIN,
                                        InvNo = x.InvNo
                                    })
                                    .Distinct()
                                    .Count();
                            if (ds > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                errorMessage = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                            else
                            {
                                // The third test adds POS to the key. The previous test found a
                                // single GSTIN pair, so a count above one here can only come from
                                // rows of that pair that disagree on place of supply. Example: A1
                                // with POS 27 and A1 with POS 29 give 2.
                                ds = DataSource?.EcomB2baDetail
                                      ?.Where(x => x.InvNo == item.InvNo)
                                      ?.Select(x => new {
                                          RTIN = x.RTIN,
                                          STIN = x.STIN,
                                          InvNo = x.InvNo,
                                          POS = x.POS
                                      })
                                      .Distinct()
                                      .Count();
                                if (ds > 1)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvNoValidationFlag = 2;
                                    errorMessage = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                                }
                            }
                        }

                        // From here on, each failing check overwrites errorMessage but appends it
                        // to item.ErrorMessage, so a row collects every message that applies to
                        // it.
                        if (item.InvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            errorMessage = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);

                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. For "032024" the limit becomes
                            // 31/03/2024, the last day of the return month, whatever the current
                            // culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMessage = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                            // The lower limit is the first day of the filing month moved back 18
                            // months. For "032024" that is 01/03/2024 minus 18 months, giving
                            // 01/09/2022, and earlier dates fail.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMessage = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                            // The registration check runs only when Shared.CheckDate accepts
                            // RegistrationDate. DateTime.Parse then reads that date using the
                            // current culture.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    errorMessage = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                                }
                            }
                        }
                        // The original invoice date goes through the same three limits as the
                        // invoice date, with its own flag and messages.
                        if (item.OriginalInvoiceDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            errorMessage = "Original Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        else
                        {
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                errorMessage = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                            if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvoiceDateValidationFlag = 2;
                                errorMessage = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (item.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.OriginalInvoiceDateValidationFlag = 2;
                                    errorMessage = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                                }
                            }
                        }
                        // The invoice number must be present, match the pattern passed to
                        // Shared.checkPattern and be at most 16 characters long. A 17-character
                        // value fails even when every character matches. The first duplicate test
                        // above skips rows with an empty InvNo, so that test does not report them.
                        if (string.IsNullOrEmpty(item.InvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvNoValidationFlag = 2;
                            errorMessage = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        else
                        {
                            if (!Shared.checkPattern(item.InvNo, @"^[a-zA-Z0-9-/]+$") || (item.InvNo.Length > 16))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                errorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);

                            }
                        }
                        // The original invoice number follows the same presence, pattern and
                        // length rules, with its own flag.
                        if (string.IsNullOrEmpty(item.OriginalInvNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvNoValidationFlag = 2;
                            errorMessage = "Original Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        else
                        {
                            if (!Shared.checkPattern(item.OriginalInvNo, @"^[a-zA-Z0-9-/]+$") || (item.OriginalInvNo.Length > 16))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalInvNoValidationFlag = 2;
                                errorMessage = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);

                            }
                        }
                        // POS must be present and must equal the Code of some entry in
                        // SharedLists.StateCodeList. The match is an exact string comparison, so a
                        // code with surrounding spaces fails.
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        else
                        {
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                            }
                        }
                        // Only the presence of InvoiceType is checked here. Its value is not
                        // compared against any list.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            errorMessage = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }

                        // Rows that share RTIN, STIN and InvNo must carry one SupplierInvoiceVal.
                        // Example: two lines of invoice A1 with values 1180 and 1200 give two
                        // distinct values, and the value field is flagged.
                        ds = DataSource?.EcomB2baDetail
                                ?.Where(x => x.RTIN == item.RTIN
                                &&  x.STIN == item.STIN 
                                && x.InvNo == item.InvNo)
                                .Select(x => x.SupplierInvoiceVal).Distinct().Count();
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            errorMessage = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);

                        }
                        else
                        {
                            // Only when the rows above agree, the same distinct-value test runs
                            // over DataSource.B2BAInvs, matching InvoiceNum to this row's InvNo
                            // alone. A failure here is marked on the invoice-number flag. A null
                            // B2BAInvs short-circuits the whole chain to null, so ds is null and
                            // the check passes.
                            ds = DataSource?.B2BAInvs
                                ?.Where(x => x.InvoiceNum == item.InvNo
                               )
                               .Select(x => x.InvoiceValue)
                               .Distinct()
                               .Count();
                            if (ds > 1)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvNoValidationFlag = 2;
                                errorMessage = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);

                            }
                        }
                        // Null amounts count as 0 in these checks, so a missing value passes the
                        // sign tests. Only values below zero fail; zero itself is accepted.
                        if ((item?.SupplierInvoiceVal ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierInvoiceValValidationFlag = 2;
                            errorMessage = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.RTIN, item.InvNo, item.POS, errorMessage);
                        }
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errorMessage = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        // The taxable value may not exceed the invoice value. Taxable 1000 with
                        // invoice value 1180 passes; taxable 1200 fails. A null invoice value is
                        // taken as 0, so any positive taxable value then fails.
                        if ((item?.TaxableValue ?? 0) > (item?.SupplierInvoiceVal ?? 0))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errorMessage = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        // Each rate may appear only once per invoice for a GSTIN pair. Two lines
                        // of invoice A1 at rate 18 give a count of 2, and both are flagged. An
                        // exact repeat already caught by the first duplicate test is counted here
                        // as well, so it gets this message too.
                        ds = DataSource?.EcomB2baDetail
                                ?.Where(x => x.RTIN == item.RTIN
                                && x.STIN == item.STIN
                                && x.InvNo == item.InvNo
                                && x.Rate == item.Rate)
                                .Count();
                        if (ds > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            errorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcomB2BA", item.STIN, item.InvNo, item.POS, errorMessage);
                        }
                        // On every 100th processed row the progress text is refreshed, and a short
                        // await lets the UI show it. Example: a list of 250 rows updates at 100
                        // and 200.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcomB2BA... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }

                    }
                    // blnValid is false if any row failed any check during this run.
                    if (!blnValid)
                    {
                        tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                        // Grouping by ctlUploadFlag separates failed rows ("V") from the rest.
                        // Groups start collapsed, and only the last group in the view is then
                        // expanded.
                        sfEcomB2bainv.ShowGroupDropArea = true;
                        sfEcomB2bainv.AutoExpandGroups = false;
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        sfEcomB2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group groupDropdown = null;
                        groupDropdown = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfEcomB2bainv.ExpandGroup(groupDropdown);
                    }
                    else
                    {
                        // With no failures only this tab is set back to black. TabEcomOrEcomA and
                        // TabEcomA are not reset here.
                        tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                    }
                }


            }
            catch (Exception ex)
            {
                // An exception ends the run where it happens. Rows already processed keep their
                // new flags, later rows keep their old ones, and the tab colour and grouping steps
                // are skipped.
                Logger.DBError(ex, ProgressPanel);

            }
        }

    }
}
