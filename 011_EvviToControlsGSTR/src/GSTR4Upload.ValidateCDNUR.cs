/*
 * Checks the unregistered credit/debit note rows in DataSource before upload and reports every
 * failing field back to the grid. ValidateCDNUR goes through each row not marked "U". For each one
 * it clears the row's earlier validation state and then runs the field checks in order. Each
 * failure sets that field's flag to 2, sets ctlUploadFlag to "V", adds its text to the row's
 * ErrorMessage and records it through AddErrorToValidationErrorList. After the loop, one shared
 * pass/fail result decides the colour of the CDNUR tab and whether the grid is grouped by
 * ctlUploadFlag so the failing rows are easy to find.
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Being async void, callers cannot await it. The awaited 100 ms delay returns control to
        /// the caller at once, and the checks run later on the captured WPF context, where the grid
        /// and tab can be touched.
        /// </summary>
        public async void ValidateCDNUR()
        {
            try
            {
                await Task.Delay(100);
                // A single flag shared by all rows: it starts true and any one failure in any row
                // turns it false for good, which drives the tab and grid update after the loop.
                bool ErrorFlg = true;//If any wrong data

                // With a null or empty list nothing runs at all, so the tab colour and the grid
                // grouping keep whatever state they had before.
                if (DataSource?.CreditDebitsUnregister?.Count > 0)
                {
                   
                    // Rows marked "U" are skipped completely and keep their flags, message and
                    // ctlUploadFlag. Every other row is revalidated from scratch each time this
                    // runs.
                    foreach (var item in DataSource?.CreditDebitsUnregister?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string ErrorMsg = "";
                        // The flags are reset so that a row fixed since the last run loses its old
                        // highlights. ctlUploadFlag is cleared to "", so a row that passes ends
                        // with "" and a failing row ends with "V".
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.SupplyTypeValidationFlag = 0;
                        item.ReasonValidationFlag = 0;
                        item.PreGSTRegimeValidationFlag = 0;
                        item.NoteValueValidationFlag = 0;
                        item.NoteNumValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.NoteDateValidationFlag = 0;
                        item.NoteTypeValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        // ActionFlag is cleared only when ViewMode contains "Save"; in other modes
                        // it keeps its value.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // With no note date, both period checks below are skipped, so only this
                        // one message is given for the date.
                        if (item.NoteDate == null)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            ErrorMsg = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                        }
                        else
                        {
                            // FilingPeriod is read as a two-character code followed by a
                            // four-digit year, e.g. "142018" gives code "14" and year "2018".
                            var Year = FilingPeriod.Substring(2, 4);
                            var Month = "";
                            // Only codes 13 to 16 set a closing month. Any other code leaves Month
                            // empty, so the Int16 conversion below throws, and the catch at the
                            // end stops validation for the remaining rows.
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    Month = "06";
                                    break;
                                case "14":
                                    Month = "09";
                                    break;
                                case "15":
                                    Month = "12";
                                    break;
                                case "16":
                                    Month = "03";
                                    break;
                            }
                            // Builds the last day of that closing month, e.g. code "14", year
                            // "2018" gives 30/09/2018, whatever the current culture.
                            var FPeriod = new DateTime(System.Convert.ToInt16(Year), System.Convert.ToInt16(Month), DateTime.DaysInMonth(System.Convert.ToInt16(Year), System.Convert.ToInt16(Month)));
                            // For example, with period "142018" the limit is 30/09/2018, so a note
                            // dated 01/10/2018 fails.
                            if (item.NoteDate > FPeriod)
                            {
                                ErrorFlg = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                ErrorMsg = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                            }
                            // A note dated on the same day as its invoice passes; only a strictly
                            // earlier note date fails.
                            if (item.InvoiceDate != null && item.NoteDate < item.InvoiceDate)
                            {
                                ErrorFlg = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                ErrorMsg = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                            }
                        }
                        // An empty number gets only this message, because the format check below
                        // is an else-if. This error entry is keyed by InvoiceNum, as are the
                        // format error below and the invoice number checks.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ErrorMsg = "Note No. is Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        else if (!Shared.checkPattern(item.NoteNum, "^[a-zA-Z0-9-/]+$") || item.NoteNum.Length > 16)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ErrorMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        // The count covers the whole list, including rows marked "U" that were
                        // skipped above, and includes the row itself. A count above 1 means at
                        // least one other row has the same note number, rate and note type, and
                        // each of those rows gets this flag too.
                        var CheckCDN = DataSource?.CreditDebitsUnregister?.Where(x => x.NoteNum == item.NoteNum &&
                        x.Rate == item.Rate && x.NoteType == item.NoteType)?.Count();
                        if ((CheckCDN ?? 0) > 1)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            ErrorMsg = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                        }

                        // Same rules as the note number: a missing number gets one message,
                        // otherwise the pattern and the 16-character limit apply.
                        if (string.IsNullOrEmpty(item.InvoiceNum))
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        else if (!Shared.checkPattern(item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || item.InvoiceNum.Length > 16)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            ErrorMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        // A missing invoice date also skips the Pre-GST check below.
                        if (item.InvoiceDate == null)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            ErrorMsg = "Invoice Date not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                        }
                        if (item.InvoiceDate!=null)
                        {
                            // The boundary is 1 July 2017, independent of culture. "Y"
                            // requires an invoice date before that day. Any value other than "Y"
                            // or "N" is not checked.
                            if ((item?.PreGSTRegime ?? "") == "Y")
                            {
                                // Both the Pre-GST field and the invoice date are flagged, because
                                // either one could be the wrong value.
                                if(item.InvoiceDate >= new DateTime(2017, 7, 1))
                                {
                                    ErrorFlg = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    ErrorMsg = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                    AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                                }
                            }
                            if ((item?.PreGSTRegime ?? "") == "N")
                            {
                                if (item.InvoiceDate < new DateTime(2017, 7, 1))
                                {
                                    ErrorFlg = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    ErrorMsg = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                    AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                                }
                            }
                        }

                        // With a positive rate, a note whose total equals its taxable value fails.
                        // For example, taxable 1000 at rate 18 fails with a note value of 1000 but
                        // passes with 1180. A null or zero rate skips the check.
                        if (item.NoteValue == item.TaxableValue)
                        {
                            if (item?.Rate>0)
                            {
                                ErrorFlg = false;
                                item.ctlUploadFlag = "V";
                                item.NoteValueValidationFlag = 2;
                                ErrorMsg = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                                item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                            }
                        }
                        // Counts the distinct note values among all rows with this note number.
                        // For example, two "CN1" rows with values 1180 and 590 give 2, and both
                        // rows fail.
                        var CheckCNDNoteValue = DataSource?.CreditDebitsUnregister?.Where(x => x.NoteNum == item.NoteNum)?.Select(x => x.NoteValue)?.Distinct()?.Count();
                        if ((CheckCNDNoteValue??0) > 1)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteValueValidationFlag = 2;
                            ErrorMsg = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                        }

                        // Both null and empty note types fail here.
                        if (string.IsNullOrEmpty(item.NoteType))
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            ErrorMsg = "Invoice Type Not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        if (string.IsNullOrEmpty(item.SupplyType))
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.SupplyTypeValidationFlag = 2;
                            ErrorMsg = "SupplyType is not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.InvoiceNum,"", ErrorMsg);
                        }
                        // A null NoteType has already failed the empty check above, so it gets
                        // both messages; an empty string gets only the first one.
                        if(item.NoteType== null)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            ErrorMsg = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR","", item.NoteNum,"", ErrorMsg);
                        }
                        // Unlike the duplicate check above, this one ignores NoteType. Two rows
                        // with the same note number and rate fail here even if their note types
                        // differ, and every row that failed the earlier duplicate check also fails
                        // here.
                        var CheckCDNRate = DataSource?.CreditDebitsUnregister?.Where(x => x.NoteNum == item.NoteNum &&
                        x.Rate==item.Rate)?.Count();
                        if ((CheckCDNRate??0) > 1)
                        {
                            ErrorFlg = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            ErrorMsg = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum,"", ErrorMsg);
                        }
                        // A null IGST amount counts as 0. For example, taxable 1000 at rate 18
                        // with no IGST fails, while a rate or taxable value of 0 (or null) passes.
                        if ((item?.IGSTAmt ?? 0) == 0)
                        {
                            if(item?.Rate > 0)
                            {
                                if (item?.TaxableValue > 0)
                                {
                                    ErrorFlg = false;
                                    item.ctlUploadFlag = "V";
                                    item.IGSTAmtValidationFlag = 2;
                                    ErrorMsg = "IGST Amount Not given. ";
                                    item.ErrorMessage = item.ErrorMessage + ErrorMsg;
                                    AddErrorToValidationErrorList("CDNUR", "", item.NoteNum,"", ErrorMsg);
                                }
                            }
                        }                       
                    }
                    // Runs once, after every row has been checked, so the tab and grid reflect the
                    // whole list and not just the last row.
                    if (ErrorFlg == false)
                    {
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Red;
                        // With AutoExpandGroups off, the groups start collapsed. Grouping by
                        // ctlUploadFlag splits the rows into "" (passed) and "V" (failed) groups.
                        sfcdnurinv.ShowGroupDropArea = true;
                        sfcdnurinv.AutoExpandGroups = false;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        GroupColumnDescription groupColumn = new GroupColumnDescription() { ColumnName = "ctlUploadFlag" };
                        sfcdnurinv.GroupColumnDescriptions.Add(groupColumn);
                        Syncfusion.Data.Group group = null;
                        // The list has at least one row at this point, so the grouping yields at
                        // least one group and indexing Count - 1 is in range.
                        group = sfcdnurinv.View.Groups[sfcdnurinv.View.Groups.Count - 1] as Syncfusion.Data.Group; //Toexpand last group
                        sfcdnurinv.ExpandGroup(group); //Toexpand last group
                    }
                    else
                    {
                        // When no row failed, the grouping is removed, but ShowGroupDropArea keeps
                        // whatever value it was given before.
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception stops validation part way. Rows already processed keep their new
                // flags, and the tab colour and grouping are not updated.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
    }
}
