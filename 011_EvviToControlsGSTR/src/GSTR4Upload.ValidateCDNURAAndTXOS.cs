/*
 * Checks two grids of the upload screen, the CDNURA rows and the TaxOnOutwardSupply rows, each in
 * its own async method that re-checks every row whose ctlUploadFlag is not "U". For each such row
 * the method first resets the row's validation flags, error text and upload flag. It then runs a
 * fixed series of field, date-range and cross-row checks. Every failed check sets a flag for the
 * field to 2, sets ctlUploadFlag to "V", appends text to the row's ErrorMessage and passes the
 * same text to AddErrorToValidationErrorList. A local c1 records whether any row failed, and after
 * the loop it sets the tab header colour and decides whether the grid is grouped by ctlUploadFlag.
 * Exceptions are caught and sent to Logger.DBError with ProgressPanel.
 */
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Rebuilds the validation state of each CDNURA row from scratch on every call, so a row
        /// that was fixed loses its old flags and messages. It is async void, so callers cannot
        /// await it or see its exceptions; the try/catch below is the only place failures are
        /// handled.
        /// </summary>
        public async void ValidateCDNURA()
        {
            try
            {
                // Awaiting the delay hands control back to the caller at once; the rest of the
                // method runs about 100 ms later on the captured context, which is where the tab
                // and grid changes at the end take effect.
                await System.Threading.Tasks.Task.Delay(100);
                // Starts true and turns false on the first failed check of any row; it is never
                // set back to true within the call, so one bad row is enough to colour the tab
                // red.
                bool c1 = true;
                // A null DataSource or null list makes the lifted comparison false, so the whole
                // block is skipped and the tab colour is left as it was.
                if (DataSource?.CDNURA?.Count > 0)
                {
                    // Rows flagged "U" are neither reset nor checked, but the cross-row counts
                    // further down still include them.
                    foreach (var obj in DataSource?.CDNURA?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errMsg = "";
                        // Zeroing every flag first means a flag is 2 after this pass only if a
                        // check below sets it again.
                        obj.OriginalNoteNumValidationFlag = 0;
                        obj.InvoiceDateValidationFlag = 0;
                        obj.OriginalNoteDateValidationFlag = 0;
                        obj.InvoiceNumValidationFlag = 0;
                        obj.TaxableValueValidationFlag = 0;
                        obj.SupplyTypeValidationFlag = 0;
                        obj.ReasonValidationFlag = 0;
                        obj.PreGSTRegimeValidationFlag = 0;
                        obj.NoteValueValidationFlag = 0;
                        obj.NoteNumValidationFlag = 0;
                        obj.IGSTAmtValidationFlag = 0;
                        obj.CGSTAmtValidationFlag = 0;
                        obj.SGSTAmtValidationFlag = 0;
                        obj.InvCessAmtValidationFlag = 0;
                        obj.NoteDateValidationFlag = 0;
                        obj.NoteTypeValidationFlag = 0;
                        obj.RateValidationFlag = 0;

                        obj.ErrorMessage = "";
                        // Clearing the upload flag here leaves rows that pass every check with an
                        // empty flag, and those that fail with "V".
                        obj.ctlUploadFlag = "";
                        // Contains matches any ViewMode text that includes "Save", not just the
                        // exact word.
                        if (DataSource.ViewMode.Contains("Save"))
                            obj.ActionFlag = "";
                        // The format check in the else branch is reached only when the number is
                        // present, so a null value produces exactly one message.
                        if (obj.OriginalNoteNum == null)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.OriginalNoteNumValidationFlag = 2;
                            errMsg = "Original Invoice Number Not Given";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                        }
                        else if (Shared.checkPattern(obj.OriginalNoteNum, "^[a-zA-Z0-9-/]+$") == false || obj.OriginalNoteNum.Length > 16)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.OriginalNoteNumValidationFlag = 2;
                            errMsg = "Invalid Original Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                        }

                        if (obj.OriginalNoteDate == null)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.OriginalNoteDateValidationFlag = 2;
                            errMsg = "Original Invoice Date Not Given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                        }
                        else
                        {
                            // The first two characters of FilingPeriod choose a three-month
                            // window, and characters 2 to 5 give the year. For "142024", monMin is
                            // "07", monMax is "09" and yrMax is "2024". Any other leading code
                            // leaves monMax empty, so Convert.ToInt16 below throws a
                            // FormatException, which the outer catch logs, and validation of all
                            // remaining rows stops.
                            string monMin = "", yrMax = FilingPeriod.Substring(2, 4), monMax = "";
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    monMin = "04";
                                    monMax = "06";
                                    break;
                                case "14":
                                    monMin = "07";
                                    monMax = "09";
                                    break;
                                case "15":
                                    monMin = "10";
                                    monMax = "12";
                                    break;
                                case "16":
                                    monMin = "01";
                                    monMax = "03";
                                    break;
                            }
                            // The bound is the last day of monMax. Any date after that day falls
                            // outside the return period.
                            if (obj.OriginalNoteDate > new System.DateTime(System.Convert.ToInt16(yrMax), System.Convert.ToInt16(monMax), System.DateTime.DaysInMonth(System.Convert.ToInt16(yrMax), System.Convert.ToInt16(monMax))))
                            {
                                c1 = false;
                                obj.ctlUploadFlag = "V";
                                obj.OriginalNoteDateValidationFlag = 2;
                                errMsg = "Original Invoice Date should not greater than return period. ";
                                obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                            }
                            // The lower bound is the first day of monMin, moved back 18 months.
                            // For "142024", that is 1 Jul 2024 minus 18 months, or 1 Jan 2023; an
                            // original date of 31 Dec 2022 fails, and 1 Jan 2023 passes.
                            if (obj.OriginalNoteDate < new System.DateTime(System.Convert.ToInt16(yrMax), System.Convert.ToInt16(monMin), 1).AddMonths(-18))
                            {
                                c1 = false;
                                obj.ctlUploadFlag = "V";
                                obj.OriginalNoteDateValidationFlag = 2;
                                errMsg = "Original Invoice Date should not be 18 months older. ";
                                obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                            }
                        }
                        // The count includes obj itself, so a result above 1 means at least one
                        // other row, including "U" rows, shares the same original number, rate and
                        // note value. Both rows of such a pair are flagged when they are checked.
                        if (DataSource?.CDNURA?.Where(x => (x.OriginalNoteNum == obj.OriginalNoteNum && x.Rate == obj.Rate && x.NoteValue == obj.NoteValue)).Count() > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.OriginalNoteNumValidationFlag = 2;
                            errMsg = "Duplicate Original Invoice No. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("B2BA", "", obj.InvoiceNum, "", errMsg);
                        }

                        // The note date has only an upper bound at the end of the filing window,
                        // plus the ordering check against the invoice date; there is no 18-month
                        // lower bound as there is for the original date.
                        if (obj.NoteDate == null)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteDateValidationFlag = 2;
                            errMsg = "Note Date Not Given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }
                        else
                        {
                            // The same period decoding as above, but only the closing month is
                            // needed. For "162024", the bound is 31 Mar 2024, so a note dated 1
                            // Apr 2024 fails.
                            string yrMax = FilingPeriod.Substring(2, 4), monMax = "";
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "13":
                                    monMax = "06";
                                    break;
                                case "14":
                                    monMax = "09";
                                    break;
                                case "15":
                                    monMax = "12";
                                    break;
                                case "16":
                                    monMax = "03";
                                    break;
                            }
                            if (obj.NoteDate > new System.DateTime(System.Convert.ToInt16(yrMax), System.Convert.ToInt16(monMax), System.DateTime.DaysInMonth(System.Convert.ToInt16(yrMax), System.Convert.ToInt16(monMax))))
                            {
                                c1 = false;
                                obj.ctlUploadFlag = "V";
                                obj.NoteDateValidationFlag = 2;
                                errMsg = "Note Date should not greater than return period. ";
                                obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                            }
                            // This check is skipped when InvoiceDate is missing; that case is
                            // reported separately further down. A note dated on the same day as
                            // the invoice passes.
                            if (obj.InvoiceDate != null && obj.NoteDate < obj.InvoiceDate)
                            {
                                c1 = false;
                                obj.ctlUploadFlag = "V";
                                obj.NoteDateValidationFlag = 2;
                                errMsg = "Credit/Debit note Date should be after the invoice date. ";
                                obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                            }
                        }

                        // IsNullOrEmpty treats an empty note number like a missing one, and the
                        // else branch then checks characters and the 16-character limit.
                        if (string.IsNullOrEmpty(obj.NoteNum))
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteNumValidationFlag = 2;
                            errMsg = "Note No. is Not Given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }
                        else if (Shared.checkPattern(obj.NoteNum, "^[a-zA-Z0-9-/]+$") == false || obj.NoteNum.Length > 16)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteNumValidationFlag = 2;
                            errMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }
                        // A note number, rate and note type shared with any other row, including
                        // "U" rows, makes both rows duplicates. The broader check on NoteNum and
                        // Rate further down catches any pair this one catches, so such rows get
                        // both messages.
                        if(DataSource?.CDNURA?.Where(x => (x.NoteNum == obj.NoteNum && x.Rate == obj.Rate && x.NoteType == obj.NoteType)).Count() > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteNumValidationFlag = 2;
                            errMsg = "Duplicate Note Number. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }

                        if (string.IsNullOrEmpty(obj.InvoiceNum))
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.InvoiceNumValidationFlag = 2;
                            errMsg = "Invoice No. Not Given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }
                        else if (Shared.checkPattern(obj.InvoiceNum, "^[a-zA-Z0-9-/]+$") == false || obj.InvoiceNum.Length > 16)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.InvoiceNumValidationFlag = 2;
                            errMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }

                        if (obj.InvoiceDate == null)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.InvoiceDateValidationFlag = 2;
                            errMsg = "Invoice Date not given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }
                        // The regime check needs an invoice date; for a missing date only the
                        // message above is recorded.
                        if (obj.InvoiceDate != null)
                        {
                            // "Y" requires an invoice date before 1 Jul 2017, and "N" requires
                            // that date or later. A null regime becomes "" and any other value
                            // skips both checks. For example, "N" with an invoice dated 30 Jun
                            // 2017 fails and marks both the regime and date flags.
                            if ((obj?.PreGSTRegime ?? "") == "Y")
                            {
                                if (obj.InvoiceDate >= new System.DateTime(2017, 7, 1))
                                {
                                    c1 = false;
                                    obj.ctlUploadFlag = "V";
                                    obj.PreGSTRegimeValidationFlag = 2;
                                    obj.InvoiceDateValidationFlag = 2;
                                    errMsg = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                    obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                    AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                                }
                            }
                            if ((obj?.PreGSTRegime ?? "") == "N")
                            {
                                if (obj.InvoiceDate < new System.DateTime(2017, 7, 1))
                                {
                                    c1 = false;
                                    obj.ctlUploadFlag = "V";
                                    obj.PreGSTRegimeValidationFlag = 2;
                                    obj.InvoiceDateValidationFlag = 2;
                                    errMsg = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                    obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                    AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                                }
                            }
                        }

                        // With a positive rate the note value should carry tax on top of the
                        // taxable value, so equal values fail. For example, taxable 1000, rate 18
                        // and note value 1000 is flagged; a null Rate makes the comparison false
                        // and skips the check.
                        if (obj.NoteValue == obj.TaxableValue && obj?.Rate > 0)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteValueValidationFlag = 2;
                            errMsg = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }
                        // Collects the distinct note values across all rows sharing this note
                        // number. For example, two rows for note "N1" with values 500 and 600 give
                        // a count of 2, and each of those rows that is not "U" is flagged.
                        if (DataSource?.CDNURA?.Where(x => (x.NoteNum == obj.NoteNum)).Select(x => x.NoteValue).Distinct().Count() > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteValueValidationFlag = 2;
                            errMsg = "Note Value should not be different for same Note No.. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }

                        // Null and empty both fail here; a null NoteType also fails the separate
                        // null check further down, so that row gets two messages.
                        if (string.IsNullOrEmpty(obj.NoteType))
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteTypeValidationFlag = 2;
                            errMsg = "Invoice Type Not given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }
                        if (string.IsNullOrEmpty(obj.SupplyType))
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.SupplyTypeValidationFlag = 2;
                            errMsg = "SupplyType is not given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.InvoiceNum, "", errMsg);
                        }
                        if (obj.NoteType == null)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.NoteTypeValidationFlag = 2;
                            errMsg = "Note Type not given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }

                        // Rows must be consolidated per rate, so any other row with the same note
                        // number and rate, regardless of type or value, fails both rows.
                        if (DataSource?.CDNURA?.Where(x => (x.NoteNum == obj.NoteNum && x.Rate == obj.Rate)).Count() > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.RateValidationFlag = 2;
                            errMsg = "Do the Rate wise consolidate entry for same Note No. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }

                        // A missing or zero IGST amount fails only when both Rate and TaxableValue
                        // are above zero; a null in either of those makes the lifted comparison
                        // false and skips the check.
                        if ((obj?.IGSTAmt ?? 0) == 0 && obj?.Rate > 0 && obj?.TaxableValue > 0)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.IGSTAmtValidationFlag = 2;
                            errMsg = "IGST Amount Not given. ";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("CDNUR", "", obj.NoteNum, "", errMsg);
                        }
                    }
                    // Groups the grid by ctlUploadFlag without auto-expanding, then expands only
                    // the group the view lists last. This relies on the grid having at least one
                    // group once grouping is applied.
                    if (c1 == false)
                    {
                        TabCDNURA.Foreground = Brushes.Red;
                        sfcdnurainv.ShowGroupDropArea = true;
                        sfcdnurainv.AutoExpandGroups = false;
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = sfcdnurainv.View.Groups[sfcdnurainv.View.Groups.Count - 1] as Group;
                        sfcdnurainv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no failures, any grouping from an earlier failed pass is removed so
                        // the grid shows a flat list again.
                        TabCDNURA.Foreground = Brushes.Black;
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including a FormatException from an unknown FilingPeriod code,
                // ends the pass here. Rows already checked keep their new flags and later rows
                // keep their reset or old state.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Checks each TaxOnOutwardSupply row's SGST and CGST against half of turnover times the
        /// rate, allowing a difference of at most 1 after rounding. It is async void, like the
        /// CDNURA check, with the same delay and catch.
        /// </summary>
        public async void ValidateTXOS()
        {
            try
            {
                await System.Threading.Tasks.Task.Delay(100);
                bool c1 = true;
                // Unlike the CDNURA check, the tab is reset to black before the list is examined,
                // so an empty or missing list leaves it black.
                TabTXOS.Foreground = Brushes.Black;
                if (DataSource?.TaxOnOutwardSupply?.Count > 0)
                {
                    foreach (var obj in DataSource?.TaxOnOutwardSupply.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errMsg = "";
                        obj.ErrorMessage = "";
                        // Only these four flags and the error text are reset; other flags on the
                        // row are left as they are.
                        obj.ActionFlagValidationFlag = 0;
                        obj.CGSTAmtValidationFlag = 0;
                        obj.RateValidationFlag = 0;
                        obj.SGSTAmtValidationFlag = 0;
                        obj.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            obj.ActionFlag = "";

                        // Both amounts are rounded to whole units and a null amount counts as 0,
                        // so the comparisons below work on whole numbers.
                        var csg = Math.Round(obj?.SGSTAmt ?? 0, 0);
                        var ccg = Math.Round(obj?.CGSTAmt ?? 0, 0);
                        // Fails only when Rate's text form is empty and at least one rounded tax
                        // amount is above zero. A row with no rate and no tax passes this check.
                        if (string.IsNullOrEmpty(obj.Rate.ToString()))
                        {
                            if (csg > 0 || ccg > 0)
                            {
                                c1 = false;
                                obj.ctlUploadFlag = "V";
                                obj.RateValidationFlag = 2;
                                errMsg = "Rate is not given.";
                                obj.ErrorMessage = obj.ErrorMessage + errMsg;
                                AddErrorToValidationErrorList("TXOS", "", "", "", errMsg);
                            }
                        }
                        // The expected share is half of turnover times the rate percent, rounded.
                        // For example, turnover 10000 at rate 1 gives 10000 × 0.01 × 0.5 = 50. A
                        // missing turnover or rate gives 0.
                        var c2 = Math.Round((obj?.Turnover ?? 0) * ((obj?.Rate ?? 0) / 100) * 0.5, 0);
                        // The two one-sided tests allow a difference of at most 1 either way. With
                        // an expected share of 50, rounded SGST values from 49 to 51 pass and 52
                        // fails.
                        if (csg - c2 > 1 || c2 - csg > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.SGSTAmtValidationFlag = 2;
                            errMsg = "Invalid SGST Amount as per Rate.";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("TXOS", "", "", "", errMsg);
                        }
                        // CGST is held to the same expected half-share and tolerance as SGST, so a
                        // row can fail on either amount, or on both.
                        if (ccg - c2 > 1 || c2 - ccg > 1)
                        {
                            c1 = false;
                            obj.ctlUploadFlag = "V";
                            obj.CGSTAmtValidationFlag = 2;
                            errMsg = "Invalid CGST Amount as per Rate.";
                            obj.ErrorMessage = obj.ErrorMessage + errMsg;
                            AddErrorToValidationErrorList("TXOS", "", "", "", errMsg);
                        }
                    }
                    // The same grouping and expand-last-group handling as the CDNURA grid, applied
                    // to the TXOS grid and tab.
                    if (c1 == false)
                    {
                        TabTXOS.Foreground = Brushes.Red;
                        sftxos.ShowGroupDropArea = true;
                        sftxos.AutoExpandGroups = false;
                        sftxos.GroupColumnDescriptions.Clear();
                        sftxos.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = sftxos.View.Groups[sftxos.View.Groups.Count - 1] as Group;
                        sftxos.ExpandGroup(group);
                    }
                    else
                    {
                        TabTXOS.Foreground = Brushes.Black;
                        sftxos.GroupColumnDescriptions.Clear();
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


    }
}
