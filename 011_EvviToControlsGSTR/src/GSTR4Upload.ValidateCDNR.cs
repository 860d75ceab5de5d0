/*
 * Checks the credit/debit note rows in DataSource and records each failure on the row itself.
 * ValidateCDNR goes through the rows whose ctlUploadFlag is not "U" and clears each row's flags
 * and message. It then runs field, date, duplicate and tax-split checks in a fixed order. Each
 * failing check sets one or more field flags to 2, sets ctlUploadFlag to "V", appends text to
 * ErrorMessage and passes the error to AddErrorToValidationErrorList. Duplicate checks compare
 * against the whole CreditDebits list, "U" rows included. After the loop, one isValid result sets
 * the CDNR tab colour and the grouping of the sfcdninv grid.
 */
using System;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using Group = Syncfusion.Data.Group;
using static EvviTo.Core.Gstr4;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Callers cannot await this async void method. Any exception thrown after the first await
        /// is caught by the outer catch and logged, so no error reaches the caller.
        /// </summary>
        public async void ValidateCDNR()
        {
            try
            {
                // The method returns to its caller at this await and resumes after about 100 ms.
                // When called on the WPF UI thread, it resumes on that thread, which the tab and
                // grid updates at the end need.
                await Task.Delay(100);
                // One flag for the whole run: a single failing check on any row turns the tab red.
                var isValid = true;
                // If DataSource or CreditDebits is null, the null-conditional gives a null count
                // and the comparison is false. Validation is then skipped and the tab and grid are
                // left as they were.
                if (DataSource?.CreditDebits?.Count > 0)
                {
                    // Rows already marked "U" are skipped entirely and keep their earlier flags
                    // and message.
                    foreach (CreditDebit item in DataSource.CreditDebits.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the text of the most recent failing check, appended to
                        // ErrorMessage and sent to the error list right after that check.
                        var ValidationError = "";
                        // Every flag and the message are reset so results from an earlier run do
                        // not carry over. 0 means unchecked, 1 passed and 2 failed.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.CTINValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.NoteValueValidationFlag = 0;
                        item.NoteDateValidationFlag = 0;
                        item.NoteNumValidationFlag = 0;
                        item.NoteTypeValidationFlag = 0;
                        item.PreGSTRegimeValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ReasonValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        // ctlUploadFlag is cleared here, so any "V" seen later in this iteration
                        // was set by a check in this run.
                        item.ctlUploadFlag = "";
                        // In any view mode whose name contains "Save", the row's ActionFlag is
                        // cleared before validation.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // A supplier GSTIN equal to the filer's own GSTIN is rejected. The
                            // format check below still runs and can replace the message.
                            if (item.CTIN == GSTIN)
                            {
                                item.CTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                ValidationError = "Supplier GSTIN can not be same as Receiver GSTIN. ";
                            }
                            // The check-digit test runs on the trimmed CTIN. A pass sets the CTIN
                            // flag to 1.
                            if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                            {
                                item.CTINValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.CTINValidationFlag = 2;
                                ValidationError = "Invalid GSTIN. ";
                            }
                        }
                        else
                        {
                            // A null or empty CTIN is treated as an invalid GSTIN.
                            item.ctlUploadFlag = "V";
                            item.CTINValidationFlag = 2;
                            ValidationError = "Invalid GSTIN. ";
                        }
                        // Only the CTIN checks can have set "V" by now, so this reports at most
                        // one CTIN message, the last one assigned.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            isValid = false;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // The count includes the row itself, so more than one means another row,
                        // possibly a "U" row, has the same CTIN, NoteNum, Rate and NoteType. Every
                        // member of such a set is flagged.
                        if (DataSource?.CreditDebits?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate && x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ValidationError = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        if (item.NoteDate == null)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            ValidationError = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        else
                        {
                            // Validate Note Date as per return period
                            string Finyr = FilingPeriod.Substring(2, 4);
                            // The first two characters of FilingPeriod are a quarter code, and the
                            // next four are the year. For "132018", FinMoth becomes "06",
                            // DaysInMonth(2018, 6) is 30, and the limit is 30/06/2018. Any code
                            // other than 13–16 leaves FinMoth empty, so Convert.ToInt16 throws and
                            // the outer catch logs the error, which ends the whole run.
                            string FinMoth = "";
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    FinMoth = "06";
                                    break;
                                case "14":
                                    FinMoth = "09";
                                    break;
                                case "15":
                                    FinMoth = "12";
                                    break;
                                case "16":
                                    FinMoth = "03";
                                    break;
                            }
                            // The date is built as day/month/year text and parsed with that exact
                            // format, independent of the current culture.
                            var ReturnPeriodLast = DateTime.DaysInMonth(Convert.ToInt16(Finyr), Convert.ToInt16(FinMoth)) + "/" + FinMoth + "/" + Finyr;
                            // ParseExact yields midnight of the last day. A NoteDate later than
                            // that instant fails.
                            if (item.NoteDate > DateTime.ParseExact(ReturnPeriodLast, "d/M/yyyy", CultureInfo.InvariantCulture))
                            {
                                isValid = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                ValidationError = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                            }
                            // A note dated before its invoice fails. If InvoiceDate is missing,
                            // this comparison is skipped and the missing date is reported further
                            // down.
                            if (item.InvoiceDate != null)
                            {
                                if (item.NoteDate < item.InvoiceDate)
                                {
                                    isValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.NoteDateValidationFlag = 2;
                                    ValidationError = "Credit/Debit note Date should be after the invoice date. ";
                                    item.ErrorMessage = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ValidationError = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        else if (item?.InvoiceNum?.Length > 16 || !Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$"))
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ValidationError = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // An empty note number is recorded against the InvoiceNum, because there
                        // is no note number to identify the row.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ValidationError = "Note No. is Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.InvoiceNum, "", ValidationError);
                        }
                        else if (!Shared.checkPattern(item.NoteNum, @"^[a-zA-Z0-9-/]+$") || item.NoteNum.Length > 16)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ValidationError = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.InvoiceNum, "", ValidationError);
                        }
                        // InvoiceDate is also needed by the note-date comparison above and the
                        // Pre-GST checks below.
                        if (item.InvoiceDate == null)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            ValidationError = "Invoice Date not given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        if (item.NoteType == null)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            ValidationError = "Document Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // Pre-GST checks run only when an invoice date is given. Only "Y" and "N"
                        // are checked, so a blank or other value passes.
                        if (item.InvoiceDate != null)
                        {
                            // The GST rollout date used here is 01/07/2017 (1 July 2017).
                            if ((item?.PreGSTRegime ?? "") == "Y")
                            {
                                // "Y" with an invoice dated on or after the rollout date fails.
                                // Both the regime flag and the invoice date flag are marked.
                                if (item.InvoiceDate >= (new DateTime(2017, 7, 1)))
                                {
                                    isValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    ValidationError = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                    item.ErrorMessage = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                                }
                            }
                            if ((item?.PreGSTRegime ?? "") == "N")
                            {
                                // "N" with an invoice dated before the rollout date fails.
                                if (item.InvoiceDate < (new DateTime(2017, 7, 1)))
                                {
                                    isValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    ValidationError = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                    item.ErrorMessage = item.ErrorMessage + ValidationError;
                                    AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                                }
                            }
                        }
                        // When a rate is set, the note value is expected to differ from the
                        // taxable value. For example, taxable 1000 at rate 18 with a note value of
                        // 1000 fails, while 1180 passes. A zero or null Rate skips this check.
                        if ((item.NoteValue == item.TaxableValue) && item?.Rate > 0)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteValueValidationFlag = 2;
                            ValidationError = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // Rows with the same CTIN and NoteNum must all carry one note value. For
                        // example, two rows of the same note valued 1000 and 1200 give two
                        // distinct values, and both rows fail.
                        if (DataSource?.CreditDebits?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum)?.Select(x => x.NoteValue).Distinct().Count() > 1)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteValueValidationFlag = 2;
                            ValidationError = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // Two rows of one note with the same rate should be merged into one
                        // rate-wise entry. This overlaps the earlier duplicate check but ignores
                        // NoteType.
                        if (DataSource?.CreditDebits?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            ValidationError = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // An explicit supply type of "INTRA" is flagged when it carries an IGST
                        // amount. Only when the type is blank does the code fall back to
                        // comparing the state codes, which are the first two characters of each
                        // GSTIN.
                        if (!string.IsNullOrEmpty(item.SupplyType))
                        {
                            if (item.SupplyType == "INTRA" && item?.IGSTAmt > 0)
                            {
                                isValid = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                ValidationError = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                            }
                        }
                        else if (GSTIN.Trim().Substring(0, 2) == item?.CTIN?.Trim().PadRight(2).Substring(0, 2))
                        {
                            // Matching state codes with a blank supply type means an intra-state
                            // note, so any IGST amount fails.
                            if (item?.IGSTAmt > 0)
                            {
                                isValid = false;
                                item.ctlUploadFlag = "V";
                                item.IGSTAmtValidationFlag = 2;
                                ValidationError = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                            }
                        }
                        // An explicit "INTER" supply type is flagged when it carries CGST and
                        // SGST amounts.
                        if (!string.IsNullOrEmpty(item.SupplyType) && item.SupplyType == "INTER" && item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.CGSTAmtValidationFlag = 2;
                            item.SGSTAmtValidationFlag = 2;
                            ValidationError = "Invalid CGST and SGST Amount expected IGST Amount. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                        }
                        // This runs whatever the supply type is. A null CTIN makes the comparison
                        // true, and an "INTER" row with different state codes can get the
                        // CGST/SGST message twice.
                        if (GSTIN.Trim().Substring(0, 2) != item?.CTIN?.Trim().PadRight(2).Substring(0, 2))
                        {
                            if (item?.CGSTAmt > 0 && item?.SGSTAmt > 0)
                            {
                                isValid = false;
                                item.ctlUploadFlag = "V";
                                item.CGSTAmtValidationFlag = 2;
                                item.SGSTAmtValidationFlag = 2;
                                ValidationError = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                item.ErrorMessage = item.ErrorMessage + ValidationError;
                                AddErrorToValidationErrorList("CDNR", item.CTIN, item.NoteNum, "", ValidationError);
                            }
                        }
                        // Two or more rows sharing CTIN, InvoiceNum, Rate and NoteValue are
                        // flagged as duplicate invoices, and the error is keyed by InvoiceNum.
                        if (DataSource?.CreditDebits?.Where(x => x.CTIN == item.CTIN && x.InvoiceNum == item.InvoiceNum && x.Rate == item.Rate && x.NoteValue == item.NoteValue)?.Count() > 1)
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ValidationError = "Duplicate Invoice No. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.InvoiceNum, "", ValidationError);
                        }
                        // Unlike the earlier null check, this also catches an empty NoteType. A
                        // null NoteType fails both checks and gets two messages.
                        if (string.IsNullOrEmpty(item.NoteType))
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            ValidationError = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", item.CTIN, item.InvoiceNum, "", ValidationError);
                        }
                        // A blank supply type is always an error, even though it also enables the
                        // state-code fallback above. The error is recorded with an empty CTIN.
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            isValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            ValidationError = "SupplyType is not given. ";
                            item.ErrorMessage = item.ErrorMessage + ValidationError;
                            AddErrorToValidationErrorList("CDNR", "", item.InvoiceNum, "", ValidationError);
                        }
                    }
                    // Grouping the grid by ctlUploadFlag with automatic expansion off keeps every
                    // group collapsed except the one expanded below.
                    if (!isValid)
                    {
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Only the last group in the view is expanded. The grid must already hold
                        // at least one group at this point, or the index is out of range and the
                        // catch logs the error.
                        group = sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] as Group;
                        sfcdninv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no errors, the grouping is removed so the grid shows the flat list
                        // again.
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through ProgressPanel rather than rethrown, so a failure
                // leaves the flags and tab colour partly updated.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
