/*
 * Runs one validation pass over the B2B invoice rows in DataSource.B2BInvs and writes the results
 * onto each row: per-field flags (0 cleared, 1 passed, 2 failed), an accumulated ErrorMessage, and
 * an upload flag of "V" on any row that fails. Some checks look only at the row, such as GSTIN,
 * ETIN, dates against FilingPeriod and RegistrationDate, invoice number, POS and tax amounts.
 * Others query the whole list for duplicates and inconsistent values. Each failure is also passed
 * to AddErrorToValidationErrorList. After the loop, the B2B tabs and the sfb2binv grid are
 * recolored and regrouped. WPF control properties are set between awaits, so the method relies on
 * resuming on the UI thread.
 */
namespace EvviTo.Controls.GSTR
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Syncfusion.UI.Xaml.Grid;
    using Microsoft.Win32;
    using System.Threading.Tasks;
    using DataTable = System.Data.DataTable;

    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Validates b2b records during upload asynchronously.
        /// </summary>
        /// <returns></returns>
        public async Task ValidateB2B()    //await method to validate records asynchronously.
        {
            // All the work sits inside this try, including the UI updates after the loop. A
            // failure partway through leaves the rows already processed with their new flags and
            // the remaining rows with the flags from the previous run.
            try
            {
                // The short delay lets the caller's progress display render before the loop
                // starts.
                await Task.Delay(100);
                // blnValid starts true and is only ever set to false by a failed check. It is read
                // once, after the loop, to choose between the red grouped view and the plain view.
                bool blnValid = true;
                // ds counts every row, including rows flagged "U" that the loop skips. A list made
                // only of "U" rows still enters the block below and ends in the plain black view,
                // because blnValid stays true.
                int ds = DataSource?.B2BInvs?.Count ?? 0;
                // CurrentRecord counts only the rows the loop actually visits and drives the
                // progress text. It is not an index into B2BInvs.
                int CurrentRecord = 0;
                // The tab color is reset before any check runs, so an empty list or a run that
                // ends in the else branch leaves it black.
                TabB2B.Foreground = Brushes.Black;
                // Grouping from an earlier run is removed before the row flags are reset.
                if (sfb2binv.GroupColumnDescriptions != null && sfb2binv.GroupColumnDescriptions.Count > 0)
                {
                    sfb2binv.GroupColumnDescriptions.Clear();
                }
                if (ds > 0)
                {
                    // Rows already flagged "U" are skipped here. The duplicate, value and rate
                    // checks below still count them, because those queries run over the full
                    // B2BInvs list.
                    foreach (Core.Gstr1.B2BInv item in DataSource?.B2BInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // errorMessage is declared per row and holds the text of the most recent
                        // failed check. Each check below assigns it before appending, so no text
                        // carries over between rows.
                        string errorMessage = "";
                        CurrentRecord++;
                        //Clear all validation flags
                        if (item.CtinValidationFlag != 1)
                        {
                            // A CtinValidationFlag of 1 from an earlier run survives this reset,
                            // and the check-digit test further down is then skipped for that row.
                            // Every other value is cleared to 0.
                            item.CtinValidationFlag = 0;
                        }
                        item.CGSTAmtValidationFlag = 0;
                        if (item.EcomCTINValidationFlag != 1)
                        {
                            // EcomCTINValidationFlag follows the same rule: a 1 is kept and makes
                            // the ETIN pattern check below skip the row.
                            item.EcomCTINValidationFlag = 0;
                        }
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.POSValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ReverseChargeValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        // ErrorMessage is emptied so that messages from a previous pass do not
                        // pile up, and each failing check below appends to it.
                        item.ErrorMessage = "";
                        // The row's upload flag is cleared here and set to "V" by any check that
                        // fails. The grouping after the loop relies on "V" marking exactly the
                        // rows that failed in this pass.
                        item.ctlUploadFlag = "";
                        // ActionFlag is reset only when the view mode mentions Save; in other
                        // modes it keeps its value.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        //Validations

                        //CTIN Validations
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // The comparison with GSTIN, which the message calls the supplier
                            // GSTIN, is an exact, case-sensitive string comparison with no
                            // trimming.
                            if (item.CTIN == GSTIN)
                            {
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                errorMessage = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.CtinValidationFlag != 1)
                            {
                                // The check-digit test receives the trimmed CTIN, while the
                                // equality test above used it untrimmed. On success the flag
                                // becomes 1 and is kept across runs by the reset above.
                                if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                                {
                                    item.CtinValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.CtinValidationFlag = 2;
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // A null or empty CTIN fails here, but the row still goes through
                            // every later check, and the IGST and CGST/SGST checks then take their
                            // no-CTIN branches.
                            item.ctlUploadFlag = "V";
                            item.CtinValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // errorMessage holds only the latest CTIN message at this point. Each
                        // later check assigns its own message and appends it to the row, so a row
                        // can collect several messages.
                        if (item.ctlUploadFlag == "V")
                        {
                            // This append and the error-list entry happen once for the whole CTIN
                            // group, after both CTIN tests, which is why those tests only set
                            // errorMessage.
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            // Every failed check passes the section tag "B2B", the row's CTIN,
                            // invoice number and POS, and that check's message, so one row can
                            // produce several entries.
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        //ETIN Validations

                        if (!string.IsNullOrEmpty(item.EcomCTIN) && item.EcomCTINValidationFlag != 1)
                        {
                            // The pattern has no anchors, so it can match inside a longer string.
                            // The length test caps the whole value at 15 characters.
                            if (!Shared.checkPattern(item.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                            {
                                // Unlike the CTIN tests, the ETIN check reports its own failure at
                                // once, as every later check does.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.EcomCTINValidationFlag = 2;
                                errorMessage = "Invalid ETIN. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                        }

                        //Duplicate Invoice Validations

                        if ((DataSource?.B2BInvs?.Where(x => !string.IsNullOrEmpty(x.CTIN) && x.CTIN == item.CTIN && !string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue)?.Count()) > 1)
                        {
                            // The count includes the current row, which matches itself whenever
                            // its CTIN and invoice number are non-empty, so a count above 1 means
                            // at least one other row matches. Example: two rows with the same
                            // CTIN, invoice "12", rate 18 and value 1180 give a count of 2, and
                            // both are flagged.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            errorMessage = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }
                        else
                        {
                            // The same invoice number under two different CTINs is also reported
                            // as a duplicate. Rows with a null invoice number compare equal to
                            // each other here.
                            if ((DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => new { x.CTIN, x.InvoiceNum }).Distinct()?.Count()) > 1)
                            {
                                // The anonymous type compares by value, so Distinct yields one
                                // entry per CTIN. Example: invoice "12" under CTINs A and B gives
                                // 2 distinct pairs and both rows are flagged, even though the
                                // exact-duplicate test above passed them.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                errorMessage = "Duplicate Invoice No. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                            else if ((DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => new { x.CTIN, x.InvoiceNum, x.POS }).Distinct()?.Count()) > 1)
                            {
                                // This branch is reached only when every row with this invoice
                                // number shares one CTIN, so a count above 1 here can only come
                                // from differing POS values. Example: two rows A/"12" with POS
                                // "27" and "29" give 2.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                errorMessage = "Duplicate Invoice No. POS / Place of supply must be same for same invoice number.";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                        }

                        //Invoice Date Validations

                        if (!item.InvoiceDate.HasValue)
                        {
                            // A missing date skips all three date checks below.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            errorMessage = "Invoice Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, and the last day of that month is
                            // built from year, month and day. For "032024" that gives 31 days and
                            // 31/03/2024, whatever the current culture.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMessage = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                            // The lower limit is 18 months before the first day of the filing
                            // month. For "032024" that is 01/03/2024 minus 18 months, which gives
                            // 01/09/2022. Earlier dates are rejected.
                            if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                errorMessage = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                            // The registration date check runs only when RegistrationDate passes
                            // Shared.CheckDate.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                // DateTime.Parse reads RegistrationDate under the current culture,
                                // so the same text can give different dates on machines with
                                // different date formats.
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    errorMessage = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                                }
                            }
                        }

                        //Invoice No. Validations

                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            // Both null and empty numbers fail here. The second and third
                            // duplicate tests and the invoice value tests above have already
                            // compared this row with other rows that carry the same empty or null
                            // number.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            errorMessage = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }
                        else
                        {
                            // Only letters, digits, '-' and '/' are accepted, up to 16 characters.
                            if (!Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                            {
                                // The length limit is tested separately from the pattern, so a
                                // 17-character number made only of allowed characters still fails
                                // with the same message.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                errorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                        }

                        //POS Validations

                        if (string.IsNullOrEmpty(item.POS))
                        {
                            // When POS is missing, the IGST and CGST/SGST checks below fall back
                            // on the first two characters of the CTIN.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            errorMessage = "POS Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }
                        else
                        {
                            // POS must equal one of the codes in SharedLists.StateCodeList.
                            if ((SharedLists.StateCodeList.Where(x => x.Code == item.POS)?.Count() ?? 0) == 0)
                            {
                                // Matching against Code is exact, so a POS with surrounding spaces
                                // or in a different form from the list's codes fails.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                errorMessage = "POS Not Given or Invalid. ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                        }

                        //Reverse Charge Validations

                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            // Only presence is checked, and any non-empty text is accepted as the
                            // reverse-charge value.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            errorMessage = "Reverse Charge applicable Yes/No not selected. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        //Invoice Type Validations

                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            // Only presence is checked here. The type's value is used later only
                            // to exempt "SEWP" and "SEWOP" from the IGST check.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            errorMessage = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        //Invoice Value Validation

                        if ((DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count()) > 1)
                        {
                            // Rows of one invoice under one CTIN may differ in rate, but they must
                            // all carry the same InvoiceValue. Example: A/"12" at rate 5 with 1050
                            // and at rate 18 with 1180 give 2 distinct values, and both rows are
                            // flagged.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            errorMessage = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }
                        else
                        {
                            if ((DataSource?.B2BInvs?.Where(x => x.InvoiceNum == item.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count()) > 1)
                            {
                                // This is reached only when each CTIN's rows agree, so it catches
                                // the same number used under different CTINs with different
                                // values. Example: A/"12" at 1000 and B/"12" at 2000 pass the test
                                // above and fail here.
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceValueValidationFlag = 2;
                                errorMessage = "Invoice Value should not be different for same Invoice No. Also Check Duplicate Invoice Entry not done ";
                                item.ErrorMessage = item.ErrorMessage + errorMessage;
                                AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                            }
                        }
                        // A null value is treated as 0, and only negative values are rejected.
                        if ((item?.InvoiceValue ?? 0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            errorMessage = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        //Taxable Value Validation

                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            // As with InvoiceValue, a null TaxableValue counts as 0 and only a
                            // negative value fails.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            errorMessage = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        //Rate Validation

                        if ((DataSource?.B2BInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate)?.Count()) > 1)
                        {
                            // Two rows with the same CTIN, invoice number and rate give a count of
                            // 2, and both are flagged. An exact duplicate row therefore also fails
                            // here and collects both messages.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            errorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                        }

                        
                        //IGST Validations

                        if ((item?.CTIN?.Trim().Length ?? 0) > 0)
                        {
                            // The supplier state is the first two characters of the trimmed GSTIN.
                            // The row counts as intra-state when POS equals it, or, when POS is
                            // empty, when the CTIN starts with the same two characters.
                            if (string.IsNullOrEmpty(item.POS) || item.POS == GSTIN.Trim().Substring(0, 2))
                            {
                                if (!string.IsNullOrEmpty(item.POS) || GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
                                {
                                    // On an intra-state row any positive IGST fails unless the
                                    // invoice type is "SEWP" or "SEWOP". Example: supplier "27…",
                                    // POS "27", IGST 100 and type "R" is flagged, while a zero or
                                    // null IGST passes.
                                    if ((item?.IGSTAmt ?? 0) > 0 && item.InvoiceType != "SEWP" && item.InvoiceType != "SEWOP")
                                    {
                                        blnValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + errorMessage;
                                        AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a CTIN, only a non-empty POS can decide the state. Here
                            // GSTIN is not trimmed before its first two characters are taken.
                            if (!string.IsNullOrEmpty(item.POS) && item.POS == GSTIN.Substring(0, 2))
                            {
                                if ((item?.IGSTAmt ?? 0) > 0 && item.InvoiceType != "SEWP" && item.InvoiceType != "SEWOP")
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                                }
                            }
                        }

                        //CGST SGST Validation

                        if ((item?.CTIN?.Trim().Length ?? 0) > 0)
                        {
                            // This mirrors the IGST test. The row counts as inter-state when POS
                            // is set and differs from the supplier state, or, when POS is empty,
                            // when the CTIN's first two characters differ from it.
                            if (string.IsNullOrEmpty(item.POS) || item.POS != GSTIN.Trim().Substring(0, 2))
                            {
                                if (!string.IsNullOrEmpty(item.POS) || GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
                                {
                                    // Only rows with both CGST and SGST above zero fail, and a row
                                    // with just one of them positive passes this check. Example:
                                    // supplier "27", POS "29", CGST 90 and SGST 90 is flagged.
                                    if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                                    {
                                        blnValid = false;
                                        item.ctlUploadFlag = "V";
                                        item.SGSTAmtValidationFlag = 2;
                                        item.CGSTAmtValidationFlag = 2;
                                        errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage = item.ErrorMessage + errorMessage;
                                        AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a CTIN, a row with an empty POS is not checked here at all.
                            if (!string.IsNullOrEmpty(item.POS) && item.POS != GSTIN.Substring(0, 2))
                            {
                                if ((item?.CGSTAmt ?? 0) > 0 && (item?.SGSTAmt ?? 0) > 0)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.SGSTAmtValidationFlag = 2;
                                    item.CGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage = item.ErrorMessage + errorMessage;
                                    AddErrorToValidationErrorList("B2B", item.CTIN, item.InvoiceNum, item.POS, errorMessage);
                                }
                            }
                        }

                        // Every 100 rows the progress text is updated and the loop pauses briefly.
                        // This gives the UI thread a chance to repaint during long runs.
                        if (CurrentRecord % 100 == 0)
                        {
                            // The text changes only on multiples of 100 visited rows. Example:
                            // after 250 visited rows it last reads "200 Done."
                            ProgressPanel.progressText = "Validating B2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }

                    // A single failing row anywhere turns the B2B tabs red and groups the grid.
                    if (!blnValid)
                    {
                        // TabB2BOrB2BA is colored red here, but the else branch and the reset at
                        // the top change only TabB2B.
                        TabB2B.Foreground = Brushes.Red;
                        TabB2BOrB2BA.Foreground = Brushes.Red;
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.AutoExpandGroups = false;
                        // Clearing before adding leaves exactly one grouping column, whatever
                        // grouping was set since the clear at the top.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // The grid is grouped by ctlUploadFlag, so passing rows (empty flag) and
                        // failing rows ("V") fall into separate groups.
                        sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group lastGroup = null;
                        // Only the last group is expanded, and the others stay collapsed because
                        // AutoExpandGroups is false. With groups in ascending order, the "V" group
                        // comes after the empty one.
                        lastGroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2binv.ExpandGroup(lastGroup);
                    }
                    else
                    {
                        // With no failed rows the grid is shown ungrouped again. The
                        // ShowGroupDropArea and AutoExpandGroups settings from an earlier failing
                        // run are left as they were.
                        TabB2B.Foreground = Brushes.Black;
                        sfb2binv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged to the progress panel and not rethrown, so the awaiting
                // caller sees the task finish normally.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
