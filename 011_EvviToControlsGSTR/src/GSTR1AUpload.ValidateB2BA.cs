/*
 * Checks every B2BA amendment row in DataSource.B2BAInvs that is not marked "U" against rules for
 * GSTIN, ETIN, invoice number, dates, place of supply, duplicates and the tax split. Each row
 * first has its per-field flags and error text cleared. Each failed rule then sets the matching
 * field flag to 2, marks ctlUploadFlag as "V", appends a message to ErrorMessage and reports the
 * same message through AddErrorToValidationErrorList under "B2BA". The rules read the control's
 * GSTIN, FilingPeriod, RegistrationDate and the shared state-code list. After the loop, a single
 * local flag decides whether the tabs turn red and the grid groups rows by ctlUploadFlag, or
 * whether the B2BA tab goes back to black and grouping is removed.
 */
using Newtonsoft.Json;
using System;
using Syncfusion.XlsIO;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;

using EvviTo.Core;
using EvviTo.API;

using EvviTo.Controls;
using System.Security.Cryptography;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Returns no value, and its results are left on the rows and the grid. Any exception is
        /// caught and logged inside, so the returned task completes normally even when validation
        /// stops partway.
        /// </summary>
        public async Task ValidateB2BA()
        {
            try
            {
                // The short await hands control back to the caller before any work. The rest runs
                // as a continuation on the captured context, and that context must be the UI
                // thread because later steps set properties on tabs and the grid.
                await Task.Delay(100);
                // Starts true and is set false by any failed rule on any row. After the loop it
                // picks the red-tab and grouping branch or the black-tab branch.
                var flag = true;
                TabB2BA.Foreground = Brushes.Black;
                // When the collection is null or empty, nothing below runs, and the tab stays
                // black with the grid grouping untouched.
                if (this.DataSource?.B2BAInvs?.Count > 0)
                {
                    // Rows marked "U" are skipped and keep their old flags and messages. The
                    // duplicate queries further down still count them, because those queries scan
                    // the whole collection.
                    foreach (EvviTo.Core.Gstr1.B2BAInv eb2bInv in this.DataSource?.B2BAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string msg = "";

                        // A value of 1 in CtinValidationFlag or EcomCTINValidationFlag survives
                        // this reset. That 1 makes the later GSTIN check-digit test or the ETIN
                        // pattern test skip, so a value that already passed is not tested again.
                        if (eb2bInv.CtinValidationFlag != 1) { eb2bInv.CtinValidationFlag = 0; }
                        eb2bInv.CGSTAmtValidationFlag = 0;
                        if (eb2bInv.EcomCTINValidationFlag != 1) { eb2bInv.EcomCTINValidationFlag = 0; }
                        eb2bInv.IGSTAmtValidationFlag = 0;
                        eb2bInv.InvCessAmtValidationFlag = 0;
                        eb2bInv.OriginalInvoiceNumValidationFlag = 0;
                        eb2bInv.OriginalInvoiceDateValidationFlag = 0;
                        eb2bInv.InvoiceDateValidationFlag = 0;
                        eb2bInv.InvoiceNumValidationFlag = 0;
                        eb2bInv.InvoiceTypeValidationFlag = 0;
                        eb2bInv.InvoiceValueValidationFlag = 0;
                        eb2bInv.POSValidationFlag = 0;
                        eb2bInv.RateValidationFlag = 0;
                        eb2bInv.ReverseChargeValidationFlag = 0;
                        eb2bInv.SGSTAmtValidationFlag = 0;
                        eb2bInv.TaxableValueValidationFlag = 0;
                        eb2bInv.ErrorMessage = "";
                        // Only an earlier "V" is cleared, so a row corrected since the last pass
                        // loses its failed mark unless a rule fails again. Any other value is left
                        // as it is.
                        if (eb2bInv.ctlUploadFlag == "V") { eb2bInv.ctlUploadFlag = ""; }
                        if (DataSource.ViewMode.Contains("Save"))
                            eb2bInv.ActionFlag = "";
                        // A null or empty CTIN fails with the same "Invalid GSTIN" message as a
                        // bad check digit.
                        if (!string.IsNullOrEmpty(eb2bInv.CTIN))
                        {
                            // This is an exact, case-sensitive comparison with no trimming on
                            // either side.
                            if (eb2bInv.CTIN == this.GSTIN)
                            {
                                eb2bInv.CtinValidationFlag = 2;
                                eb2bInv.ctlUploadFlag = "V";
                                msg = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // The same-GSTIN test leaves the flag at 2, so the check-digit test
                            // still runs after it. A failing check digit then replaces msg, so
                            // only the last CTIN message is reported below.
                            if (eb2bInv.CtinValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(eb2bInv.CTIN.ToString().Trim()))
                                {
                                    eb2bInv.CtinValidationFlag = 1;
                                }
                                else
                                {
                                    eb2bInv.ctlUploadFlag = "V";
                                    eb2bInv.CtinValidationFlag = 2;
                                    msg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.CtinValidationFlag = 2;
                            msg = "Invalid GSTIN. ";
                        }
                        // At this point "V" can only come from the CTIN tests, because the reset
                        // cleared any earlier "V". Every CTIN branch assigns msg rather than
                        // appending, so exactly one CTIN message is reported.
                        if (eb2bInv.ctlUploadFlag == "V")
                        {
                            eb2bInv.ErrorMessage += msg;
                            flag = false;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        // ETIN is optional, and an empty value skips the test entirely.
                        if (!string.IsNullOrEmpty(eb2bInv.EcomCTIN) && eb2bInv.EcomCTINValidationFlag != 1)
                        {
                            // The pattern describes 15 positions, and any value longer than 15
                            // characters is rejected separately.
                            if (!Shared.checkPattern(eb2bInv.EcomCTIN, "[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || eb2bInv.EcomCTIN.Length > 15)
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.EcomCTINValidationFlag = 2;
                                msg = "Invalid ETIN. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                        }
                        // Only null is treated as missing here. An empty string goes on to the
                        // pattern test.
                        if (eb2bInv.OriginalInvoiceNum == null)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.OriginalInvoiceNumValidationFlag = 2;
                            msg = "Original Invoice Number Not Given";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        else
                        {
                            // Only letters, digits, hyphen and slash are allowed, up to 16
                            // characters. "INV/24-001" passes, while "INV 001" fails on the space.
                            if (!Shared.checkPattern(eb2bInv.OriginalInvoiceNum, "^[a-zA-Z0-9-/]+$") || eb2bInv.OriginalInvoiceNum.Length > 16)
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.OriginalInvoiceNumValidationFlag = 2;
                                msg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                        }
                        if (!eb2bInv.OriginalInvoiceDate.HasValue)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.OriginalInvoiceDateValidationFlag = 2;
                            msg = "Original Invoice Date Not Given. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, and the last day of that month is
                            // built from year, month and day. For "022024" that gives 29 days and
                            // 29/02/2024, whatever the culture. The result is midnight at the start of that
                            // day, so a date with a later time on the same day counts as beyond
                            // the period.
                            if (eb2bInv.OriginalInvoiceDate.Value > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                // Both date-range failures for the original invoice are recorded
                                // in InvoiceDateValidationFlag. OriginalInvoiceDateValidationFlag
                                // is set only when the date is missing.
                                eb2bInv.InvoiceDateValidationFlag = 2;
                                msg = "Original Invoice Date should not greater than return period. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                            else
                            {
                                // The lower bound is the first day of the filing month moved back
                                // 18 months. For "062024", 1 June 2024 becomes 1 December 2022, so
                                // a date of 30 November 2022 fails while 1 December 2022 passes.
                                var eighteenMonthsOlderdate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18);
                                if (eb2bInv.OriginalInvoiceDate.Value < eighteenMonthsOlderdate)
                                {
                                    flag = false;
                                    eb2bInv.ctlUploadFlag = "V";
                                    eb2bInv.InvoiceDateValidationFlag = 2;
                                    msg = "Original Invoice Date should not be 18 months older. ";
                                    eb2bInv.ErrorMessage += msg;
                                    AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                }
                            }
                        }
                        // This test sits outside the missing-date branch. With no
                        // OriginalInvoiceDate, the lifted comparison is false and no extra error
                        // is added. RegistrationDate is parsed again for each row with the current
                        // culture.
                        if (Shared.CheckDate(RegistrationDate))
                        {
                            if (eb2bInv.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.InvoiceDateValidationFlag = 2;
                                msg = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                        }
                        // The count includes the current row, hence the test for more than one.
                        // Two rows with the same CTIN, original invoice number, rate and value
                        // give a count of 2, and each is flagged when the loop reaches it. Rows
                        // marked "U" count too.
                        if (this.DataSource?.B2BAInvs.Where(x => x.CTIN == eb2bInv.CTIN && x.OriginalInvoiceNum == eb2bInv.OriginalInvoiceNum && x.Rate == eb2bInv.Rate && x.InvoiceValue == eb2bInv.InvoiceValue)?.Count() > 1)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.OriginalInvoiceNumValidationFlag = 2;
                            msg = "Duplicate Original Invoice No. ";
                            eb2bInv.ErrorMessage += msg;
                            // Unlike the other reports, this one passes OriginalInvoiceNum in the
                            // invoice-number position.
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.OriginalInvoiceNum, eb2bInv.POS, msg);
                        }
                        // A missing invoice date skips the period and registration tests below,
                        // since those sit in the else branch.
                        if (!eb2bInv.InvoiceDate.HasValue)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.InvoiceDateValidationFlag = 2;
                            msg = "Invoice Date Not Given. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        else
                        {
                            // Uses the same last-day-of-period bound as the original invoice date
                            // check above.
                            if (eb2bInv.InvoiceDate.Value > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.InvoiceDateValidationFlag = 2;
                                msg = "Invoice Date should not greater than return period. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                            else
                            {
                                var eighteenMonthsOlderdate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18);
                                if (eb2bInv.InvoiceDate.Value < eighteenMonthsOlderdate)
                                {
                                    flag = false;
                                    eb2bInv.ctlUploadFlag = "V";
                                    eb2bInv.InvoiceDateValidationFlag = 2;
                                    msg = "Invoice Date should not be 18 months older. ";
                                    eb2bInv.ErrorMessage += msg;
                                    AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                }
                            }
                            // Sits inside the else branch, so InvoiceDate.Value is known to exist
                            // here.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (eb2bInv.InvoiceDate.Value < DateTime.Parse(RegistrationDate))
                                {
                                    flag = false;
                                    eb2bInv.ctlUploadFlag = "V";
                                    eb2bInv.InvoiceDateValidationFlag = 2;
                                    msg = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    eb2bInv.ErrorMessage += msg;
                                    AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                }
                            }
                        }

                        // Unlike the original number, an empty string is treated as missing here.
                        if (String.IsNullOrEmpty(eb2bInv.InvoiceNum))
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.InvoiceNumValidationFlag = 2;
                            msg = "Invoice No. Not Given. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        else
                        {
                            // Applies the same character set and 16-character limit as the
                            // original invoice number.
                            if (!Shared.checkPattern(eb2bInv.InvoiceNum, "^[a-zA-Z0-9-/]+$") || eb2bInv.InvoiceNum.Length > 16)
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.InvoiceNumValidationFlag = 2;
                                msg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                        }

                        // Uses the same key as the original-number duplicate test, but with
                        // InvoiceNum. The failure is recorded in OriginalInvoiceNumValidationFlag.
                        if (this.DataSource?.B2BAInvs.Where(x => x.CTIN == eb2bInv.CTIN && x.InvoiceNum == eb2bInv.InvoiceNum && x.Rate == eb2bInv.Rate && x.InvoiceValue == eb2bInv.InvoiceValue)?.Count() > 1)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.OriginalInvoiceNumValidationFlag = 2;
                            msg = "Duplicate Invoice No. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        if (String.IsNullOrEmpty(eb2bInv.POS))
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.POSValidationFlag = 2;
                            msg = "POS Not Given. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        else
                        {
                            // The POS must equal a Code in SharedLists.StateCodeList exactly, with
                            // no trimming.
                            if ((from x in SharedLists.StateCodeList where x.Code == eb2bInv.POS select x)?.Count() == 0)
                            {
                                flag = false;
                                eb2bInv.ctlUploadFlag = "V";
                                eb2bInv.POSValidationFlag = 2;
                                msg = "POS Not Given or Invalid. ";
                                eb2bInv.ErrorMessage += msg;
                                AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                            }
                        }
                        // Only emptiness is tested, and any non-empty text is accepted.
                        if (String.IsNullOrEmpty(eb2bInv.ReverseCharge))
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.ReverseChargeValidationFlag = 2;
                            msg = "Reverse Charge applicable Yes/No not selected. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        // As with reverse charge, any non-empty invoice type passes.
                        if (String.IsNullOrEmpty(eb2bInv.InvoiceType))
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.InvoiceTypeValidationFlag = 2;
                            msg = "Invoice Type Not given. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                        // Rows sharing CTIN and invoice number must all carry one invoice value.
                        // With values 1000 and 1200 there are 2 distinct values, so every row of
                        // that invoice is flagged.
                        if (this.DataSource?.B2BAInvs.Where(x => x.CTIN == eb2bInv.CTIN && x.InvoiceNum == eb2bInv.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.InvoiceValueValidationFlag = 2;
                            msg = "Invoice Value should not be different for same Invoice No. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }

                        // Only one row per CTIN, invoice number and rate is allowed. Any row
                        // caught by the duplicate invoice test above also matches here and gets
                        // both messages.
                        if (this.DataSource?.B2BAInvs.Where(x => x.CTIN == eb2bInv.CTIN && x.InvoiceNum == eb2bInv.InvoiceNum && x.Rate == eb2bInv.Rate)?.Count() > 1)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.RateValidationFlag = 2;
                            msg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }

                        // This is the intra-state rule, where supplier and place of supply share a
                        // state. With a buyer GSTIN and no POS, it applies when the first two
                        // characters of both GSTINs match. Otherwise POS is compared with the
                        // supplier's state code. Any IGST then fails, unless the invoice type is
                        // SEWP or SEWOP.
                        if (eb2bInv?.CTIN?.Trim().Length > 0 && String.IsNullOrEmpty(eb2bInv.POS))
                        {
                            if (String.IsNullOrEmpty(eb2bInv.POS))
                            {
                                // Compares the first two characters of the trimmed supplier GSTIN
                                // and the trimmed buyer CTIN.
                                if (this.GSTIN.Trim().Substring(0, 2) == eb2bInv?.CTIN?.Trim().Substring(0, 2))
                                {
                                    // A null IGST makes the lifted comparison false and passes.
                                    // Example: both GSTINs start with "27", IGST is 180 and the
                                    // type is "R", so the row fails; with type "SEWP" it passes.
                                    if (eb2bInv?.IGSTAmt > 0 && eb2bInv.InvoiceType != "SEWP" && eb2bInv.InvoiceType != "SEWOP")
                                    {
                                        flag = false;
                                        eb2bInv.ctlUploadFlag = "V";
                                        eb2bInv.IGSTAmtValidationFlag = 2;
                                        msg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        eb2bInv.ErrorMessage += msg;
                                        AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This branch is also reached when CTIN is empty. The POS is compared
                            // with the untrimmed supplier GSTIN.
                            if (!string.IsNullOrEmpty(eb2bInv.POS) && eb2bInv.POS == GSTIN.Substring(0, 2))
                            {
                                if (eb2bInv?.IGSTAmt > 0 && eb2bInv.InvoiceType != "SEWP" && eb2bInv.InvoiceType != "SEWOP")
                                {
                                    flag = false;
                                    eb2bInv.ctlUploadFlag = "V";
                                    eb2bInv.IGSTAmtValidationFlag = 2;
                                    msg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    eb2bInv.ErrorMessage += msg;
                                    AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                }
                            }
                        }

                        // This mirrors the intra-state rule for inter-state supply, where state
                        // codes differ.
                        if (eb2bInv?.CTIN?.Trim().Length > 0 && String.IsNullOrEmpty(eb2bInv.POS))
                        {
                            if (String.IsNullOrEmpty(eb2bInv.POS))
                            {
                                if (this.GSTIN.Trim().Substring(0, 2) != eb2bInv?.CTIN?.Trim().Substring(0, 2))
                                {
                                    // The row fails only when both CGST and SGST are positive. One
                                    // of them alone, or a null, passes.
                                    if (eb2bInv?.CGSTAmt > 0 && eb2bInv?.SGSTAmt > 0)
                                    {
                                        flag = false;
                                        eb2bInv.ctlUploadFlag = "V";
                                        eb2bInv.SGSTAmtValidationFlag = 2;
                                        eb2bInv.CGSTAmtValidationFlag = 2;
                                        msg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        eb2bInv.ErrorMessage += msg;
                                        AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(eb2bInv.POS))
                            {
                                // Example: GSTIN starts with "27", POS is "29", CGST is 90 and
                                // SGST is 90, so the row fails because IGST was expected.
                                if (eb2bInv.POS != GSTIN.Substring(0, 2))
                                {
                                    if (eb2bInv?.CGSTAmt > 0 && eb2bInv?.SGSTAmt > 0)
                                    {
                                        flag = false;
                                        eb2bInv.ctlUploadFlag = "V";
                                        eb2bInv.SGSTAmtValidationFlag = 2;
                                        eb2bInv.CGSTAmtValidationFlag = 2;
                                        msg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        eb2bInv.ErrorMessage += msg;
                                        AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                                    }
                                }
                            }
                        }
                        // Only a negative value is rejected. Zero and null pass.
                        if (eb2bInv?.TaxableValue < 0)
                        {
                            flag = false;
                            eb2bInv.ctlUploadFlag = "V";
                            eb2bInv.TaxableValueValidationFlag = 2;
                            msg = "Invalid Taxable Value. It must be greater than 0. ";
                            eb2bInv.ErrorMessage += msg;
                            AddErrorToValidationErrorList("B2BA", eb2bInv.CTIN, eb2bInv.InvoiceNum, eb2bInv.POS, msg);
                        }
                    }
                    // Reached once after all rows, so the UI reflects the whole pass, not a single
                    // row.
                    if (!flag)
                    {
                        TabB2BA.Foreground = Brushes.Red;
                        // TabB2BOrB2BA is only turned red here and is not reset in the else
                        // branch.
                        TabB2BOrB2BA.Foreground = Brushes.Red;
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag gathers the "V" rows in one group. Groups
                        // start collapsed because AutoExpandGroups is off.
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group grp = null;
                        // Only the last group in the view is expanded, and the others stay
                        // collapsed.
                        grp = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfb2bainv.ExpandGroup(grp);
                    }
                    else
                    {
                        TabB2BA.Foreground = Brushes.Black;
                        // Removes any grouping left from an earlier failed pass.
                        sfb2bainv.GroupColumnDescriptions.Clear();

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. Rows already processed keep their new flags, rows
                // not yet reached keep their earlier state, and the tab and grid update is
                // skipped.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
