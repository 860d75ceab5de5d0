/*
 * Checks each B2BA row in DataSource whose ctlUploadFlag is not "U", and records any failure both
 * on the row and in a shared error list. For each row, the per-field validation flags are first
 * reset to 0. Each field check that fails then sets its flag to 2, sets ctlUploadFlag to "V",
 * appends a message to ErrorMessage and sends the same message to AddErrorToValidationErrorList.
 * Several checks query the whole B2BAInvs list, so one row's result depends on its siblings, and
 * the date checks read FilingPeriod, RegistrationDate and the control's GSTIN. After every row is
 * checked, one combined outcome sets the tab colours and, on failure, groups the sfb2bainv grid by
 * ctlUploadFlag.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Newtonsoft.Json;
using NLog;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.Core;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr1;
using System.Windows.Controls.Ribbon;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls.Ribbon.Primitives;
using System.Xml.Serialization;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region B2BA

        /// <summary>
        /// Returns no result; the outcome is held in the row flags, the shared error list and the
        /// tab colours set at the end. Any exception ends the pass early and goes to the catch at
        /// the bottom. Examples are a FilingPeriod shorter than six characters, or a one-character
        /// CTIN on a row with no POS. The returned task then still completes normally.
        /// </summary>
        public async Task ValidateB2BA()
        {
            try
            {
                // The method hands control back to its caller at this await and continues about
                // 100 ms later. The code after it sets WPF control properties, so it must resume
                // on the UI thread that started it.
                await Task.Delay(100);
                // Starts true and can only turn false; one failing field on any row is enough to
                // take the failure branch after the loop.
                bool validated = true;
                // Set to black before any check, so a tab left red by an earlier pass does not
                // stay red when the list is now empty or every row passes.
                TabB2BA.Foreground = Brushes.Black;


                // With a null DataSource or an empty list nothing below runs: no row changes, the
                // grid grouping stays as it was, and only the black colour set above applies.
                if (DataSource != null && DataSource.B2BAInvs?.Count > 0)
                {
                    // Rows marked "U" are skipped here. The duplicate and consistency queries
                    // further down still scan the full B2BAInvs list, so a "U" row can still make
                    // a visited row fail.
                    foreach (var item in DataSource.B2BAInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the text of the latest failure. Each failing check overwrites it
                        // before appending it to ErrorMessage and sending it to the error list.
                        string invalidmsg = "";
                        // Validate Customer GSTIN
                        if (item.CtinValidationFlag != 1) item.CtinValidationFlag = 0;
                        // Validate CGST Amount
                        item.CGSTAmtValidationFlag = 0;
                        // Validate Ecommerce CTIN
                        if (item.EcomCTINValidationFlag != 1) item.EcomCTINValidationFlag = 0;
                        // Validate IGST Amount
                        item.IGSTAmtValidationFlag = 0;
                        // Validate Invoice Cess Amount
                        item.InvCessAmtValidationFlag = 0;
                        // Validate Original Invoice No.
                        item.OriginalInvoiceNumValidationFlag = 0;
                        // Validate Original Invoice Date
                        item.OriginalInvoiceDateValidationFlag = 0;
                        // Validate Invoice Date
                        item.InvoiceDateValidationFlag = 0;
                        // Validate Invoice No.
                        item.InvoiceNumValidationFlag = 0;
                        // Validate Invoice Type
                        item.InvoiceTypeValidationFlag = 0;
                        // Validate Invoice Value
                        item.InvoiceValueValidationFlag = 0;
                        // Validate POS
                        item.POSValidationFlag = 0;
                        // Validate Rate
                        item.RateValidationFlag = 0;
                        // Validate Reverse Charge
                        item.ReverseChargeValidationFlag = 0;
                        // Validate SGST Amount
                        item.SGSTAmtValidationFlag = 0;
                        // Validate Taxable Value
                        item.TaxableValueValidationFlag = 0;
                        // ErrorMessage is rebuilt on every run, and a "V" left on ctlUploadFlag by
                        // an earlier run is cleared so the checks below decide it again.
                        item.ErrorMessage = "";
                        if (item.ctlUploadFlag == "V") item.ctlUploadFlag = "";
                        // When the view mode contains "Save", every row checked here has its
                        // ActionFlag cleared, whether or not it later fails.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // CTIN
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // A CTIN equal to the control's own GSTIN fails first. The check-digit
                            // test below still runs. If that test passes, it sets
                            // CtinValidationFlag back to 1, while ctlUploadFlag stays "V" and
                            // invalidmsg keeps this message.
                            if (item.CTIN == GSTIN)
                            {
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                invalidmsg = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // The flag values used throughout are 0 for reset, 1 for passed and 2
                            // for failed. CTIN and EcomCTIN keep a 1 from an earlier pass, so a
                            // row already marked 1 skips the check-digit test.
                            if (item.CtinValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                                {
                                    item.CtinValidationFlag = 1;
                                }
                                else
                                {
                                    // When the CTIN also matches GSTIN, this message replaces the
                                    // same-GSTIN one, so only the check-digit failure is reported.
                                    item.ctlUploadFlag = "V";
                                    item.CtinValidationFlag = 2;
                                    invalidmsg = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // A null or empty CTIN fails without calling the validator.
                            item.ctlUploadFlag = "V";
                            item.CtinValidationFlag = 2;
                            invalidmsg = "Invalid GSTIN. ";
                        }

                        // Records the CTIN failure. The test reads ctlUploadFlag rather than
                        // CtinValidationFlag; at this point only a CTIN failure has set it to "V".
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += invalidmsg;
                            validated = false;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }

                        // EcomCTIN
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // An empty or null EcomCTIN is never checked, so the field is
                            // optional. A value already marked 1 is also skipped.
                            if (item.EcomCTINValidationFlag != 1)
                            {
                                // The pattern describes 15 characters, with "C" in the fourteenth
                                // place, and the length test rejects any longer value.
                                if (!Shared.checkPattern(item.EcomCTIN, @"[0-9]{2}[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}[1-9A-Za-z]{1}[C]{1}[0-9a-zA-Z]{1}") || item.EcomCTIN.Length > 15)
                                {
                                    validated = false;
                                    item.ctlUploadFlag = "V";
                                    item.EcomCTINValidationFlag = 2;
                                    invalidmsg = "Invalid ETIN. ";
                                    item.ErrorMessage += invalidmsg;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);

                                }
                            }
                        }
                        // OriginalInvoiceNum
                        if (item.OriginalInvoiceNum == null)
                        {
                            // Only null counts as missing here; an empty string goes on to the
                            // pattern and length test in the else branch.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            invalidmsg = "Original Invoice Number Not Given";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        else
                            if (!Shared.checkPattern(item.OriginalInvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.OriginalInvoiceNum.Length > 16)
                        {
                            // Only letters, digits, "-" and "/" are accepted, up to 16 characters.
                            // "INV-24/01" passes, "INV 01" fails on the space, and a 17-character
                            // value fails on length alone.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            invalidmsg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }

                        // OriginalInvoiceDate
                        if (!item.OriginalInvoiceDate.HasValue)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceDateValidationFlag = 2;
                            invalidmsg = "Original Invoice Date Not Given. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. The upper bound is the last day of
                            // that month, built from year, month and day. For example, "032024"
                            // gives 31/03/2024.
                            if (item.OriginalInvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                // Any date after the last day of the filing month fails. The bound
                                // is midnight at the start of that last day.
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                invalidmsg = "Original Invoice Date should not greater than return period. ";
                                item.ErrorMessage += invalidmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                            }
                            else if (item.OriginalInvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                // The lower bound is the first day of the filing month moved back
                                // 18 months. A March period therefore reaches back to the first of
                                // September, two years earlier, and any date before that fails.
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                invalidmsg = "Original Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += invalidmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                            }

                        }
                        // This check runs even when OriginalInvoiceDate is empty. Comparing a null
                        // nullable date with a DateTime gives false, so a missing date only gets
                        // the "Not Given" error above. DateTime.Parse reads RegistrationDate using
                        // the current culture.
                        if (Shared.CheckDate(RegistrationDate))
                        {
                            if (item.OriginalInvoiceDate < DateTime.Parse(RegistrationDate))
                            {
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                invalidmsg = "Original Invoice date must be after Registration Date of Supplier GSTIN. ";
                                item.ErrorMessage += invalidmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                            }
                        }
                        // Counts matching rows across the whole list, this row included. A count
                        // above 1 means at least one other row has the same CTIN,
                        // OriginalInvoiceNum, Rate and InvoiceValue. Each visited row in such a
                        // set gets its own error.
                        if (DataSource.B2BAInvs?.Where(x=>x.CTIN== item.CTIN&& x.OriginalInvoiceNum== item.OriginalInvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue).Count()>1)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            invalidmsg = "Duplicate Original Invoice No. ";
                            item.ErrorMessage += invalidmsg;
                            // This report passes OriginalInvoiceNum where every other report
                            // passes InvoiceNum.
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.OriginalInvoiceNum, item.POS, invalidmsg, "", "", 0);

                        }

                        // Invoice Date
                        if (!item.InvoiceDate.HasValue)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            invalidmsg = "Invoice Date Not Given. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        else
                        {
                            // Applies the same filing-month bounds used for the original date,
                            // this time to InvoiceDate.
                            if (item.InvoiceDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                invalidmsg = "Invoice Date should not greater than return period. ";
                                item.ErrorMessage += invalidmsg;

                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                            }
                            else if (item.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                            {
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceDateValidationFlag = 2;
                                invalidmsg = "Invoice Date should not be 18 months older. ";
                                item.ErrorMessage += invalidmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);

                            }
                            // This registration check sits inside the branch for a present
                            // InvoiceDate, so it runs only when a date is given.
                            if (Shared.CheckDate(RegistrationDate))
                            {
                                if (item.InvoiceDate < DateTime.Parse(RegistrationDate))
                                {
                                    validated = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceDateValidationFlag = 2;
                                    invalidmsg = "Invoice date must be after Registration Date of Supplier GSTIN. ";
                                    item.ErrorMessage += invalidmsg;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                                }
                            }
                        }

                        // Invoice Num
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            // A null or empty InvoiceNum fails here; the pattern and length test
                            // below only sees non-empty values.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            invalidmsg = "Invoice No. Not Given. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        else if (!Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            // Uses the same character and 16-character rule as the original
                            // invoice number.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            invalidmsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        // Works like the original-number duplicate test but uses InvoiceNum as the
                        // key. Rows caught here also share CTIN, InvoiceNum and Rate, so the
                        // rate-wise test below flags them too and they carry both messages.
                        if (DataSource.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue).Count() > 1)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalInvoiceNumValidationFlag = 2;
                            invalidmsg = "Duplicate Invoice No. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);

                        }

                        // POS
                        if (string.IsNullOrEmpty(item.POS))
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.POSValidationFlag = 2;
                            invalidmsg = "POS Not Given. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        else
                        {
                            // POS must equal a Code in SharedLists.StateCodeList exactly, with no
                            // trimming. A POS missing from the list gets a message that covers
                            // both the missing and the invalid case.
                            var recCount = SharedLists.StateCodeList.Where(x => x.Code == item.POS).Count() ;
                            if (recCount == 0)
                            {
                                validated = false;
                                item.ctlUploadFlag = "V";
                                item.POSValidationFlag = 2;
                                invalidmsg = "POS Not Given or Invalid. ";
                                item.ErrorMessage += invalidmsg;
                                AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                            }
                        }

                        // ReverseCharge
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            // Only emptiness is tested; any non-empty text passes.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            invalidmsg = "Reverse Charge applicable Yes/No not selected. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }

                        // Invoice Type
                        // Invoice Value

                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            // Only emptiness is tested; the type's value is used again in the IGST
                            // checks below.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            invalidmsg = "Invoice Type Not given. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                        // Looks at all rows with this CTIN and InvoiceNum and fails if they carry
                        // more than one distinct InvoiceValue. For example, values of 1000 and
                        // 1180 give a distinct count of 2, so both rows fail.
                        if (DataSource.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum).Select(x=>x.InvoiceValue).Distinct().Count() > 1)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            invalidmsg = "Invoice Value should not be different for same Invoice No. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);

                        }
                        // Allows one row per rate per invoice. Two rows with the same CTIN and
                        // InvoiceNum, both at Rate 18, give a count of 2 and both fail.
                        if (DataSource.B2BAInvs?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate).Count() > 1)
                        {
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            invalidmsg = "Do the Rate wise consolidate entry for same Invoice No. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);

                        }

                        // IGST Amount, SGST Amount & CGST Amount
                        // Validate IGST Amount
                        // If GSTR1 POS = Our GSTIN then SGST & CGST Amount Must be 0
                        // If GSTR1 POS = Other State then IGST Amount Must be 0
                        if (item?.CTIN?.Trim().Length > 0 && string.IsNullOrEmpty(item.POS))
                        {
                            // With no POS, the supply state comes from the first two characters of
                            // CTIN, compared with the first two characters of GSTIN. The inner
                            // test repeats the outer one. A one-character CTIN makes Substring
                            // throw, which ends the pass in the catch.
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                if (GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().Substring(0, 2))
                                {
                                    // When the states match, a positive IGST fails unless
                                    // InvoiceType is "SEWP" or "SEWOP". The single & evaluates all
                                    // three parts, and a null IGSTAmt compares as false.
                                    if (item?.IGSTAmt > 0 & item.InvoiceType != "SEWP" & item.InvoiceType != "SEWOP")
                                    {
                                        validated = false;
                                        item.ctlUploadFlag = "V";
                                        item.IGSTAmtValidationFlag = 2;
                                        invalidmsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        item.ErrorMessage += invalidmsg;
                                        AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                                    }
                                }
                            }
                        }
                        else
                                if (!string.IsNullOrEmpty(item.POS))
                        {
                            // When a POS is given, it is compared directly with the first two
                            // characters of GSTIN. When POS is empty and CTIN is blank, neither
                            // branch runs and no IGST check takes place.
                            if (item.POS == GSTIN.Substring(0, 2))
                            {
                                if (item?.IGSTAmt > 0 & item.InvoiceType != "SEWP" & item.InvoiceType != "SEWOP")
                                {
                                    validated = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    invalidmsg = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    item.ErrorMessage += invalidmsg;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                                }
                            }
                        }
                        // Validate CGST and SGST Amount
                        // If GSTR1 POS = Our GSTIN then SGST & CGST Amount Must be 0
                        // If GSTR1 POS = Other State then IGST Amount Must be 0
                        if (item?.CTIN?.Trim().Length > 0 && string.IsNullOrEmpty(item.POS))
                        {
                            if (string.IsNullOrEmpty(item.POS))
                            {
                                // When the states differ, the row fails only if both CGST and SGST
                                // are positive. For example, CGST 90 with SGST 0 passes.
                                if (GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().Substring(0, 2))
                                {
                                    if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                    {
                                        validated = false;
                                        item.ctlUploadFlag = "V";
                                        item.SGSTAmtValidationFlag = 2;
                                        item.CGSTAmtValidationFlag = 2;
                                        invalidmsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        item.ErrorMessage += invalidmsg;
                                        AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                                    }
                                }
                            }
                        }
                        else
                            if (!string.IsNullOrEmpty(item.POS))
                        {
                            // Same rule as the branch above, but here the state is taken from the
                            // given POS.
                            if (item.POS != GSTIN.Substring(0, 2))
                            {
                                if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                                {
                                    validated = false;
                                    item.ctlUploadFlag = "V";
                                    item.SGSTAmtValidationFlag = 2;
                                    item.CGSTAmtValidationFlag = 2;
                                    invalidmsg = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    item.ErrorMessage += invalidmsg;
                                    AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                                }
                            }
                        }

                        // Taxable Value
                        if (item?.TaxableValue < 0)
                        {
                            // Only negative values fail; a taxable value of zero passes.
                            validated = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            invalidmsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += invalidmsg;
                            AddErrorToValidationErrorList("B2BA", item.CTIN, item.InvoiceNum, item.POS, invalidmsg, "", "", 0);
                        }
                    }
                    // Checked once after all rows, so the grid is regrouped at most once per pass.
                    if (validated == false)
                    {
                        TabB2BA.Foreground = Brushes.Red;
                        TabB2BOrB2BA.Foreground = Brushes.Red;
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        // Cleared before the new description is added, so repeated passes do not
                        // stack grouping columns.
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        // Grouping by ctlUploadFlag puts failing rows ("V") in a group of their
                        // own, apart from the rest.
                        sfb2bainv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // Takes the last group in the view's current order; it is the only group
                        // that is expanded, since AutoExpandGroups was turned off above.
                        g = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                        sfb2bainv.ExpandGroup(g);
                    }
                    else
                    {
                        TabB2BA.Foreground = Brushes.Black;
                        // On success the grouping is removed. TabB2BOrB2BA is not changed in this
                        // branch.
                        sfb2bainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception goes to Logger.DBError together with ProgressPanel and is not
                // rethrown. Any row flags, messages and tab colours set before the failure stay as
                // they are.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion
    }
}
