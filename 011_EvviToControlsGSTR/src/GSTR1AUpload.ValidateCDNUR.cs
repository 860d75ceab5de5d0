/*
 * Checks the credit/debit note rows for unregistered dealers in
 * DataSource.CreditDebitsUnRegDealer, skipping rows whose ctlUploadFlag is "U". Each checked row
 * first has its error text and field flags cleared, then goes through a fixed series of checks. A
 * failed check sets ctlUploadFlag to "V" and the matching field flag to 2, appends text to
 * ErrorMessage and reports it through AddErrorToValidationErrorList under "CDNUR". After the loop,
 * one shared result either colours the tabs red and groups the sfcdnurinv grid by ctlUploadFlag,
 * or resets the tab colour and removes the grouping.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Syncfusion.Windows;
using Syncfusion.XlsIO;
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Media;
using EvviTo.Core;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        public async Task ValidateCDNUR()
        {
            try
            {
                // The awaited delay hands control back to the caller before any row is touched, so
                // validation runs as a continuation about 100 ms later.
                await Task.Delay(100);
                // Shared across all rows: one failing check on any row makes the whole run count
                // as failed.
                bool validatedFlag = true;
                // Reset first so an earlier red state is cleared; if the list is null or empty,
                // nothing else runs and the tab stays black.
                TabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                if (DataSource?.CreditDebitsUnRegDealer?.Count > 0)
                {
                    // Rows marked "U" keep their flags and messages untouched, but the duplicate
                    // checks below still count them, because they query the whole list.
                    foreach (var item in DataSource?.CreditDebitsUnRegDealer.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // All flags and the error text are cleared because ErrorMessage is built
                        // with +=, so a second run would otherwise repeat the earlier messages.
                        string message = "";
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.NoteDateValidationFlag = 0;
                        item.NoteNumValidationFlag = 0;
                        item.NoteTypeValidationFlag = 0;
                        item.OrginalInvoiceDateValidationFlag = 0;
                        item.OrginalInvoiceNumValidationFlag = 0;
                        item.PreGSTRegimeValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ReasonCodeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.TotalNoteValueValidationFlag = 0;
                        item.TypeValidationFlag = 0;
                        item.ctlUploadFlag = "";
                        // In a view mode containing "Save", the row's ActionFlag is blanked on
                        // every validation pass.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // The count includes the row itself, so more than one means another row
                        // matches on all four fields. For example, two rows "CN-1", rate 18, value
                        // 1180, type C are both flagged.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum == item.NoteNum & x.Rate == item.Rate & x.TotalNoteValue == item.TotalNoteValue & x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            message = "Duplicate Note Number. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        // A missing date skips both date comparisons below.
                        if (item.NoteDate == null)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            message = "Note Date Not Given. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY and turned into the last day of that
                            // month. For example, "032024" gives DaysInMonth(2024, 3) = 31 and the
                            // date 31/03/2024, whatever the current culture. The result is midnight of
                            // that day.
                            DateTime calculatedReturnDate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                            // For FilingPeriod "022024" the limit is 29/02/2024, so a note dated
                            // 01/03/2024 fails.
                            if (item.NoteDate > calculatedReturnDate)
                            {
                                validatedFlag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                message = "Note Date should not greater than return period. ";
                                item.ErrorMessage += message;
                                AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                            }
                            // Only applied when an original invoice date exists; otherwise the
                            // note date needs no order against it.
                            if (item.OrginalInvoiceDate != null && item.NoteDate < item.OrginalInvoiceDate)
                            {
                                validatedFlag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                message = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage += message;
                                AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                            }
                        }
                        // The else-if means an empty number gets only this message and not also
                        // the pattern error. Otherwise, letters, digits, '-' and '/' are allowed,
                        // up to 16 characters.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            message = "Note No. Not Given. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        else if (!Shared.checkPattern(item.NoteNum, "^[a-zA-Z0-9-/]+$") | item?.NoteNum?.Length > 16)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            message = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        if (item.NoteType == null)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            message = "Note Type not given. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        // Compares all rows sharing this note number. If "CN-1" appears with
                        // values 1180 and 1200, the two distinct values make every "CN-1" row
                        // fail.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum == item.NoteNum)?.Select(x => x.TotalNoteValue)?.Distinct()?.Count() > 1)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.TotalNoteValueValidationFlag = 2;
                            message = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        // Only a negative value is rejected; zero passes, and a null value passes
                        // because the lifted comparison is false.
                        if (item?.TaxableValue < 0)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            message = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        // Any repeat of note number plus rate fails here. Every row caught by the
                        // four-field duplicate check above therefore also gets this message.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum == item.NoteNum & x.Rate == item.Rate)?.Count() > 1)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            message = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                        // A missing IGST amount counts as 0. The row fails only when both Rate and
                        // TaxableValue are positive; a null in either makes the condition false.
                        if ((item?.IGSTAmt ?? 0) == 0 & item?.Rate > 0 & item?.TaxableValue > 0)
                        {
                            validatedFlag = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            message = "IGST Amount Not given. ";
                            item.ErrorMessage += message;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", message);
                        }
                    }
                    // Decided once after all rows, so the grid is regrouped at most once per run.
                    if (!validatedFlag)
                    {
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        // Grouping on ctlUploadFlag gathers the "V" rows together.
                        // AutoExpandGroups false leaves the groups collapsed until one is expanded
                        // below.
                        sfcdnurinv.ShowGroupDropArea = true;
                        sfcdnurinv.AutoExpandGroups = false;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group g = null;
                        // Takes the last group in the grouped view and expands only that one.
                        g = sfcdnurinv.View.Groups[sfcdnurinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfcdnurinv.ExpandGroup(g);
                        // Returning here skips the success branch, so the grouping stays in place
                        // for the user.
                        return;
                    }
                    else
                    {
                        // Only TabCDNUR is set back to black here; TabCDNUROrCDNURA keeps whatever
                        // colour it had.
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, for example from Substring when FilingPeriod is shorter than six
                // characters, ends the loop. Rows already processed keep their new flags, and the
                // error is logged with ProgressPanel.
                Logger.DBError(e, ProgressPanel);
            }
        }
    }
}
