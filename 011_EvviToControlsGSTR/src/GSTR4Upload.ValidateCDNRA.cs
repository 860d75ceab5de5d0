/*
 * Checks each credit/debit note amendment row for missing or malformed fields, out-of-period
 * dates, duplicates and tax components that do not match the kind of supply. Rows whose
 * ctlUploadFlag is "U" are skipped. Every other row first has its flags and message cleared, then
 * runs a fixed series of checks; a failure sets a field flag to 2, sets ctlUploadFlag to "V",
 * appends a message to the row and reports it through AddErrorToValidationErrorList. Date bounds
 * come from the FilingPeriod string, and the duplicate and consistency checks search the whole
 * amendment list, skipped rows included. After the loop, the tab colour and the grid grouping show
 * whether any row failed, and any exception is logged instead of propagating.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvviTo.Controls.GSTR;
using Syncfusion.XlsIO;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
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
        /// Because this is async void, callers cannot await it or see it fail, so the try/catch
        /// below is the only error handling. The overall result never leaves the method; it shows
        /// up only as the tab colour, the grid grouping and the per-row flags and messages.
        /// </summary>
        public async void ValidateCDNRA()
        {
            try
            {
                // The await makes the method return to its caller before any row is checked. When
                // it is called on the UI thread, the rest of the method resumes there, which the
                // control updates at the end need.
                await Task.Delay(100);
                // Starts true and becomes false on any failed check in any row. If no row is
                // checked because all are "U", it stays true and the success branch clears the
                // grouping.
                bool isValidated = true;
                // A null DataSource, a null list or an empty list skips everything, including the
                // UI update. The tab colour and grouping from an earlier run then stay as they
                // were.
                if (DataSource?.CreditDebitAmedments?.Count > 0)
                {
                    // Rows marked "U" keep their earlier flags and message untouched. The
                    // duplicate queries further down still count them because they search the
                    // unfiltered list.
                    foreach (var CDNRAItem in DataSource.CreditDebitAmedments.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var errorMessage = "";
                        // Flags are reset so results from an earlier run do not linger. In this
                        // method 2 marks a failed field, and only the CTIN check ever sets 1.
                        CDNRAItem.OriginalNoteNumValidationFlag = 0;
                        CDNRAItem.OriginalNoteDateValidationFlag = 0;
                        CDNRAItem.ErrorMessage = "";
                        CDNRAItem.ActionFlagValidationFlag = 0;
                        CDNRAItem.CGSTAmtValidationFlag = 0;
                        CDNRAItem.CTINValidationFlag = 0;
                        CDNRAItem.IGSTAmtValidationFlag = 0;
                        CDNRAItem.InvCessAmtValidationFlag = 0;
                        CDNRAItem.InvoiceDateValidationFlag = 0;
                        CDNRAItem.InvoiceNumValidationFlag = 0;
                        CDNRAItem.NoteValueValidationFlag = 0;
                        CDNRAItem.NoteDateValidationFlag = 0;
                        CDNRAItem.NoteNumValidationFlag = 0;
                        CDNRAItem.NoteTypeValidationFlag = 0;
                        CDNRAItem.PreGSTRegimeValidationFlag = 0;
                        CDNRAItem.RateValidationFlag = 0;
                        CDNRAItem.ReasonValidationFlag = 0;
                        CDNRAItem.SGSTAmtValidationFlag = 0;
                        CDNRAItem.TaxableValueValidationFlag = 0;
                        // Clearing this means a row that passes every check ends with "", and a
                        // "V" seen later reflects this run only. The test that follows the CTIN
                        // checks depends on this reset.
                        CDNRAItem.ctlUploadFlag = "";
                        // In a view mode containing "Save", the row's ActionFlag is blanked before
                        // the checks run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            CDNRAItem.ActionFlag = "";
                        }
                        if (!String.IsNullOrEmpty(CDNRAItem.CTIN)) //if receiver gstin is given
                        {
                            // This is an exact, case-sensitive comparison without trimming, unlike
                            // the check-digit call below, which trims the CTIN first.
                            if (CDNRAItem.CTIN == GSTIN) //reciever gsin eqals to same as user gsin
                            {
                                CDNRAItem.CTINValidationFlag = 2;
                                CDNRAItem.ctlUploadFlag = "V";
                                errorMessage = "Supplier GSTIN can not be same as Receiver GSTIN. ";
                            }
                            // This runs whether or not the same-GSTIN test above matched. On
                            // failure the message is assigned rather than appended, so "Invalid
                            // GSTIN. " replaces any earlier CTIN message.
                            if (GSTINValidator.validGstinWithCheckDigit(CDNRAItem.CTIN.ToString().Trim())) //validate the gstin with its check digit
                            {
                                CDNRAItem.CTINValidationFlag = 1;
                            }
                            else//add to error list
                            {
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.CTINValidationFlag = 2;
                                errorMessage = "Invalid GSTIN. ";
                            }
                        }
                        else //  if receiver gstin is null then add to error list
                        {
                            // A null or empty receiver GSTIN is reported the same way as one that
                            // fails the check digit.
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.CTINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // Since ctlUploadFlag was reset at the top of the loop, a "V" here can
                        // only come from the CTIN checks. At most one CTIN message is appended and
                        // reported, keyed on the note number. From here on, each check appends and
                        // reports its own message directly.
                        if (CDNRAItem.ctlUploadFlag == "V")
                        {
                            CDNRAItem.ErrorMessage += errorMessage;
                            isValidated = false;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }

                        // Only null counts as missing here, so an empty string goes on to the
                        // pattern test. The original-number and original-date failures are
                        // reported under "B2BA" keyed on InvoiceNum and POS, while most other
                        // checks use "CDNR" and NoteNum.
                        if (CDNRAItem.OriginalNoteNum == null)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.OriginalNoteNumValidationFlag = 2;
                            errorMessage = "Original Invoice Number Not Given";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                        }
                        else if (!Controls.Shared.checkPattern(CDNRAItem.OriginalNoteNum, @"^[a-zA-Z0-9-/]+$") || CDNRAItem.OriginalNoteNum.Length > 16)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.OriginalNoteNumValidationFlag = 2;
                            errorMessage = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                        }
                        if (CDNRAItem.OriginalNoteDate == null)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.OriginalNoteDateValidationFlag = 2;
                            errorMessage = "Original Invoice Date Not Given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                        }
                        else
                        {
                            // FilingPeriod is read as a two-character quarter code followed by a
                            // four-digit year. Codes 13 to 16 map to April–June, July–September,
                            // October–December and January–March. The year is used as given for
                            // every code, so "162019" means January–March 2019.
                            string filingPeriodToMonth = "";
                            string filingPeriodToYear = FilingPeriod.Substring(2, 4);
                            string filingPeriodFromMonth = "";
                            // Any other code leaves the month strings empty, and
                            // Convert.ToInt16("") then throws a FormatException. A FilingPeriod
                            // shorter than six characters throws in Substring. Either way the
                            // catch below ends the whole run before the UI is updated.
                            switch (FilingPeriod.Substring(0,2))
                            {
                                case "13":
                                    filingPeriodFromMonth = "04";
                                    filingPeriodToMonth = "06";
                                    break;
                                case "14":
                                    filingPeriodFromMonth = "07";
                                    filingPeriodToMonth = "09";
                                    break;
                                case "15":
                                    filingPeriodFromMonth = "10";
                                    filingPeriodToMonth = "12";
                                    break;
                                case "16":
                                    filingPeriodFromMonth = "01";
                                    filingPeriodToMonth = "03";
                                    break;
                            }

                            // The upper bound is the last day of the quarter's closing month. For
                            // example, "142018" gives DaysInMonth(2018, 9) = 30 and 30/09/2018.
                            if (CDNRAItem.OriginalNoteDate > new DateTime(Convert.ToInt16(filingPeriodToYear), Convert.ToInt16(filingPeriodToMonth), DateTime.DaysInMonth(Convert.ToInt16(filingPeriodToYear), Convert.ToInt16(filingPeriodToMonth))))
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.OriginalNoteDateValidationFlag = 2;
                                errorMessage = "Original Invoice Date should not greater than return period. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                            }
                            // The lower bound is the first day of the quarter's opening month,
                            // moved back 18 months. For "132018", 01/04/2018 becomes 01/10/2016: a
                            // date of 30/09/2016 is flagged and 01/10/2016 passes.
                            if (CDNRAItem.OriginalNoteDate < new DateTime(Convert.ToInt16(filingPeriodToYear), Convert.ToInt16(filingPeriodFromMonth), 1).AddMonths(-18))
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.OriginalNoteDateValidationFlag = 2;
                                errorMessage = "Original Invoice Date should not be 18 months older. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                            }
                        }
                        // The query runs over the full list, so it counts the current row and any
                        // "U" rows. A count above 1 therefore means at least one other row shares
                        // the CTIN, original number, rate and note value. Every non-"U" row in
                        // such a group flags itself when its own turn comes.
                        if ((DataSource?.CreditDebitAmedments?.Where(x => x.CTIN == CDNRAItem.CTIN && x.OriginalNoteNum == CDNRAItem.OriginalNoteNum && x.Rate == CDNRAItem.Rate && x.NoteValue == CDNRAItem.NoteValue)?.Count() ?? 0) > 1)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.OriginalNoteNumValidationFlag = 2;
                            errorMessage = "Duplicate Original Invoice No. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("B2BA", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, CDNRAItem.POS, errorMessage);
                        }

                        // This duplicate search runs over the amendment list. A match needs the
                        // same CTIN, note number, rate and note type, counted more than once.
                        if ((DataSource?.CreditDebitAmedments?.Where(x => x.CTIN == CDNRAItem.CTIN && x.NoteNum == CDNRAItem.NoteNum && x.Rate == CDNRAItem.Rate && x.NoteType == CDNRAItem.NoteType)?.Count() ?? 0) > 1)
                        {
                            // As with the other duplicate checks, each non-"U" member of the
                            // matching group is flagged on its own pass, so a pair of duplicates
                            // yields two reported errors.
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteNumValidationFlag = 2;
                            errorMessage = "Duplicate Note Number. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }

                        // A missing note date skips both the period check and the comparison with
                        // the invoice date.
                        if (CDNRAItem.NoteDate == null)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteDateValidationFlag = 2;
                            errorMessage = "Note Date Not Given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        else
                        {
                            // Only an upper bound applies to the note date; there is no 18-month
                            // lower bound as for the original date. An unrecognised quarter code
                            // throws here just as it does above.
                            string FilingPeriodToMonth = "";
                            string FilingPeriodToYear = FilingPeriod.Substring(2, 4);
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    FilingPeriodToMonth = "06";
                                    break;
                                case "14":
                                    FilingPeriodToMonth = "09";
                                    break;
                                case "15":
                                    FilingPeriodToMonth = "12";
                                    break;
                                case "16":
                                    FilingPeriodToMonth = "03";
                                    break;
                            }
                            // This bound works the same way as the original-date bound: the last
                            // day of the quarter.
                            if (CDNRAItem.NoteDate > new DateTime(Convert.ToInt16(FilingPeriodToYear), Convert.ToInt16(FilingPeriodToMonth), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriodToYear), Convert.ToInt16(FilingPeriodToMonth))))
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.NoteDateValidationFlag = 2;
                                errorMessage = "Note Date should not greater than return period. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                            }
                            // The order test needs an invoice date; a missing one is reported
                            // separately further down. A note dated the same day as the invoice
                            // passes, and one dated a day earlier fails.
                            if (CDNRAItem.InvoiceDate != null)
                            {
                                if (CDNRAItem.NoteDate < CDNRAItem.InvoiceDate)
                                {
                                    isValidated = false;
                                    CDNRAItem.ctlUploadFlag = "V";
                                    CDNRAItem.NoteDateValidationFlag = 2;
                                    errorMessage = "Credit/Debit note Date should be after the invoice date. ";
                                    CDNRAItem.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                                }
                            }
                        }
                        // Unlike OriginalNoteNum, an empty string also counts as missing here. The
                        // pattern and length rules are the same as for the original number.
                        if (string.IsNullOrEmpty(CDNRAItem.InvoiceNum))
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.InvoiceNumValidationFlag = 2;
                            errorMessage = "Invoice No. Not Given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        else if (!Controls.Shared.checkPattern(CDNRAItem.InvoiceNum, @"^[a-zA-Z0-9-/]+$") || (CDNRAItem?.InvoiceNum?.Length??0) > 16)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.InvoiceNumValidationFlag = 2;
                            errorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        // Missing or malformed note numbers are reported keyed on InvoiceNum,
                        // because the note number itself may be absent.
                        if (string.IsNullOrEmpty(CDNRAItem.NoteNum))
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteNumValidationFlag = 2;
                            errorMessage = "Note No. is Not Given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, "", errorMessage);
                        }
                        else if (!Controls.Shared.checkPattern(CDNRAItem.NoteNum, @"^[a-zA-Z0-9-/]+$") || CDNRAItem.NoteNum.Length > 16)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteNumValidationFlag = 2;
                            errorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, "", errorMessage);
                        }
                        // This is the only invoice-date test that reports a missing date. The
                        // note-date and pre-GST checks simply skip when it is null.
                        if (CDNRAItem.InvoiceDate == null)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.InvoiceDateValidationFlag = 2;
                            errorMessage = "Invoice Date not given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        // This tests only null. The later empty-string check on NoteType also
                        // fires for null, so a null type gets two messages while an empty string
                        // gets only the later one.
                        if (CDNRAItem.NoteType== null)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteTypeValidationFlag = 2;
                            errorMessage = "Document Type not given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        // Both pre-GST checks need an invoice date and a PreGSTRegime of exactly
                        // "Y" or "N", compared case-sensitively. Any other value, including null,
                        // skips them. A failure sets both the PreGSTRegime and InvoiceDate flags.
                        if (CDNRAItem.InvoiceDate != null)
                        {
                            if ((CDNRAItem?.PreGSTRegime ?? "") == "Y")
                            {
                                // The boundary is 1 July 2017, independent of culture. An
                                // invoice dated exactly on it counts as after rollout.
                                if (CDNRAItem.InvoiceDate >= (new DateTime(2017, 7, 1)))
                                {
                                    isValidated = false;
                                    CDNRAItem.ctlUploadFlag = "V";
                                    CDNRAItem.PreGSTRegimeValidationFlag = 2;
                                    CDNRAItem.InvoiceDateValidationFlag = 2;
                                    errorMessage = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                    CDNRAItem.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                                }
                            }
                            if ((CDNRAItem?.PreGSTRegime ?? "") == "N")
                            {
                                // For example, an invoice dated 30/06/2017 marked "N" is flagged,
                                // while 01/07/2017 marked "N" passes.
                                if (CDNRAItem.InvoiceDate < (new DateTime(2017, 7, 1)))
                                {
                                    isValidated = false;
                                    CDNRAItem.ctlUploadFlag = "V";
                                    CDNRAItem.PreGSTRegimeValidationFlag = 2;
                                    CDNRAItem.InvoiceDateValidationFlag = 2;
                                    errorMessage = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                    CDNRAItem.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                                }
                            }
                        }
                        // Equal note and taxable values are allowed only when the rate is null or
                        // zero. For example, note 1000, taxable 1000 and rate 18 is flagged, while
                        // note 1180, taxable 1000 and rate 18 is not.
                        if (CDNRAItem.NoteValue == CDNRAItem.TaxableValue)
                        {

                            if ((CDNRAItem?.Rate ?? 0) > 0)
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.NoteValueValidationFlag = 2;
                                errorMessage = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                            }

                        }
                        // Rows sharing a CTIN and note number in the amendment list must all carry
                        // one note value. Two distinct values are enough to flag the row.
                        if ((DataSource?.CreditDebitAmedments?.Where(x => x.CTIN == CDNRAItem.CTIN && x.NoteNum == CDNRAItem.NoteNum).Select(x => x.NoteValue).Distinct()?.Count() ?? 0) > 1)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteValueValidationFlag = 2;
                            errorMessage = "Note Value should not be different for same Note No.. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        // Rows sharing a CTIN and note number in the amendment list must have one
                        // row per rate. A second row at the same rate is flagged.
                        if ((DataSource?.CreditDebitAmedments?.Where(x => x.CTIN == CDNRAItem.CTIN && x.NoteNum == CDNRAItem.NoteNum && x.Rate == CDNRAItem.Rate)?.Count() ?? 0) > 1)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.RateValidationFlag = 2;
                            errorMessage = "Do the Rate wise consolidate entry for same Note No. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                        }
                        // When SupplyType is given, only the literal "INTRA" triggers the IGST
                        // test. When it is empty, intra-state supply is inferred from the GSTIN
                        // prefixes instead.
                        if (!string.IsNullOrEmpty(CDNRAItem.SupplyType))
                        {
                            if (CDNRAItem.SupplyType == "INTRA" && (CDNRAItem.IGSTAmt ?? 0) > 0)
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.IGSTAmtValidationFlag = 2;
                                errorMessage = "Invalid IGST Amount expected CGST and SGST Amount in case of INTRA State Supply. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                            }
                        }
                        else
                        {
                            // This compares the leading two characters of the user's GSTIN and the
                            // CTIN, which in a GSTIN are the state code. For example, "27…" and
                            // "27…" count as intra-state. PadRight keeps a one-character CTIN from
                            // throwing in Substring, and a null CTIN makes the comparison false,
                            // so its IGST is not checked here. A GSTIN shorter than two characters
                            // after trimming throws and is caught below.
                            if (GSTIN.Trim().Substring(0, 2) == CDNRAItem?.CTIN?.Trim().PadRight(2).Substring(0, 2) )
                            {
                                if ((CDNRAItem?.IGSTAmt ?? 0) > 0)
                                {
                                    isValidated = false;
                                    CDNRAItem.ctlUploadFlag = "V";
                                    CDNRAItem.IGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                    CDNRAItem.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                                }
                            }
                        }
                        // This needs both CGST and SGST to be positive. An INTER row with only one
                        // of them above zero passes this check.
                        if (!string.IsNullOrEmpty(CDNRAItem.SupplyType))
                        {
                            if (CDNRAItem.SupplyType == "INTER" && (CDNRAItem.CGSTAmt ?? 0) > 0 && (CDNRAItem.SGSTAmt ?? 0) > 0)
                            {
                                isValidated = false;
                                CDNRAItem.ctlUploadFlag = "V";
                                CDNRAItem.CGSTAmtValidationFlag = 2;
                                CDNRAItem.SGSTAmtValidationFlag = 2;
                                errorMessage = "Invalid CGST and SGST Amount expected IGST Amount in case of INTER State Supply. ";
                                CDNRAItem.ErrorMessage += errorMessage;
                                AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                            }
                        }
                        else
                        {
                            // This is the inverse of the prefix test above. A null CTIN compares
                            // as different, so its CGST and SGST amounts are checked as if the
                            // supply were inter-state.
                            if (GSTIN.Trim().Substring(0, 2) != CDNRAItem?.CTIN?.Trim().PadRight(2).Substring(0, 2))
                            {
                                if ((CDNRAItem?.CGSTAmt ?? 0) > 0 && (CDNRAItem?.SGSTAmt ?? 0) > 0)
                                {
                                    isValidated = false;
                                    CDNRAItem.ctlUploadFlag = "V";
                                    CDNRAItem.CGSTAmtValidationFlag = 2;
                                    CDNRAItem.SGSTAmtValidationFlag = 2;
                                    errorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                    CDNRAItem.ErrorMessage += errorMessage;
                                    AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.NoteNum, "", errorMessage);
                                }
                            }
                        }


                        // This duplicate check uses the amendment list keyed on CTIN, invoice number,
                        // rate and note value. The count includes any matching row, so more than
                        // one means a repeat.
                        if ((DataSource?.CreditDebitAmedments?.Where(x => x.CTIN == CDNRAItem.CTIN && x.InvoiceNum == CDNRAItem.InvoiceNum && x.Rate == CDNRAItem.Rate && x.NoteValue == CDNRAItem.NoteValue)?.Count() ?? 0) > 1)
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.InvoiceNumValidationFlag = 2;
                            errorMessage = "Duplicate Invoice No. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, "", errorMessage);
                        }

                        //Invoice type check 
                        if (string.IsNullOrEmpty(CDNRAItem.NoteType))
                        {
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.NoteTypeValidationFlag = 2;
                            errorMessage = "Invoice Type Not given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", CDNRAItem.CTIN, CDNRAItem.InvoiceNum, "", errorMessage);
                        }

                        //SupplyType check
                        if (string.IsNullOrEmpty(CDNRAItem.SupplyType))
                        {
                            // The prefix-based tax checks above have already run for this row, so
                            // a missing SupplyType can add a tax error as well as this one. This
                            // entry is reported with an empty CTIN.
                            isValidated = false;
                            CDNRAItem.ctlUploadFlag = "V";
                            CDNRAItem.SupplyTypeValidationFlag = 2;
                            errorMessage = "SupplyType is not given. ";
                            CDNRAItem.ErrorMessage += errorMessage;
                            AddErrorToValidationErrorList("CDNR", "", CDNRAItem.InvoiceNum, "", errorMessage);
                        }
                    }
                    // The UI is updated only after every row has been checked, so one failing row
                    // anywhere turns the whole tab red.
                    if (!isValidated)
                    {
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag splits the grid into groups by flag value,
                        // such as "" for passing rows, "V" for failing ones and "U" for skipped
                        // ones.
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        { ColumnName = "ctlUploadFlag" });
                        // With auto-expansion off, only the group that comes last in the view's
                        // order is opened. At least one row failed, so the group list is not empty
                        // here. Which flag value sits last depends on the grid's group ordering.
                        var LastGroup = sfcdnainv.View.Groups[(sfcdnainv.View.Groups.Count - 1)] as Group;
                        sfcdnainv.ExpandGroup(LastGroup);
                    }
                    else
                    {
                        // On success the grouping is removed, but the group drop area set by an
                        // earlier failure stays visible.
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a malformed FilingPeriod, is logged here and ends the
                // run. Rows checked before it keep their new flags, and the tab and grid are not
                // updated.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
