/*
 * Runs the business checks for the unregistered-dealer credit/debit note amendment rows and marks
 * every failing row and the tab that shows them. Each row that isn't marked "U" gets its per-field
 * validation flags cleared, is tested field by field, and on each failure gets ctlUploadFlag "V",
 * an error icon on the failing field, text appended to its ErrorMessage, and an entry in the
 * shared validation error list under "CDNURA". Duplicate and consistency checks compare each row
 * against the whole collection. If any row fails, the grid is grouped by ctlUploadFlag; otherwise
 * grouping is removed.
 */
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Business Validation
        /// <summary>
        /// Both the tab colour and the grid grouping are decided only after every row has been
        /// checked, so a single failure anywhere turns the whole tab red.
        /// </summary>
        public async Task ValidateCDNURA()
        {
            try
            {
                // The method awaits this delay before touching any state, so control goes back to
                // the caller first and the checks continue afterwards.
                await Task.Delay(100);
                // Shared by all rows: it starts true and is only ever set to false, so it ends
                // false if at least one check on at least one row failed.
                bool IsValid = true;
                // The colour is reset before the rows are checked, so an empty or missing
                // collection leaves the tab black.
                TabCDNURA.Foreground = Brushes.Black;
                if (DataSource?.CreditDebitsUnRegDealerAmedment?.Count > 0)
                {
                    // Only the rows checked here are filtered on "U". The duplicate, rate and
                    // note-value queries further down still search the full collection, including
                    // "U" rows.
                    IEnumerable<Gstr1.CreditDebitUnRegistredDealerAmedment> netList = DataSource?.CreditDebitsUnRegDealerAmedment
                        .Where(x => x.ctlUploadFlag != "U");

                    foreach (Gstr1.CreditDebitUnRegistredDealerAmedment dr in netList)
                    {
                        string ErrMsg = "";
                        // The message and all the field flags are cleared so that markers from an
                        // earlier run don't stay on fields the user has since corrected.
                        // ctlUploadFlag is not reset here.
                        dr.ErrorMessage = "";
                        dr.NoteNumValidationFlag = 0;
                        dr.OriginalNoteNumValidationFlag = 0;
                        dr.NoteDateValidationFlag = 0;
                        dr.NoteTypeValidationFlag = 0;
                        dr.PreGSTRegimeValidationFlag = 0;
                        dr.OriginalNoteDateValidationFlag = 0;
                        dr.RateValidationFlag = 0;
                        dr.TaxableValueValidationFlag = 0;
                        dr.IGSTAmtValidationFlag = 0;
                        dr.OrginalInvoiceDateValidationFlag = 0;
                        dr.OrginalInvoiceNumValidationFlag = 0;
                        dr.TotalNoteValueValidationFlag = 0;
                        dr.ActionFlagValidationFlag = 0;
                        dr.TypeValidationFlag = 0;
                        dr.InvCessAmtValidationFlag = 0;
                        dr.ReasonCodeValidationFlag = 0;

                        // The action flag is blanked before any check runs whenever the view mode
                        // text contains "Save".
                        if (DataSource.ViewMode.Contains("Save"))
                            dr.ActionFlag = "";

                        #region OriginalNoteNum
                        // Only one of these two errors can apply: a missing number is reported
                        // alone, and a present one fails if Shared.checkPattern rejects it or it
                        // is longer than 16 characters. A 17-character value fails even when it
                        // matches the pattern.
                        if (dr.OriginalNoteNum == null)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.OriginalNoteNumValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Original Note Number Not Given";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            // The error entry is keyed by the row's NoteNum, not by the original
                            // note number being checked.
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        else if (!(Shared.checkPattern(dr.OriginalNoteNum, "^[a-zA-Z0-9-/]+$") && dr?.OriginalNoteNum?.Length <= 16))
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.OriginalNoteNumValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Invalid Original Note Number, No Special character allowed except - and /. Don't give space. Max length 16. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        #endregion
                        #region OriginalNoteDate
                        // This is an else-if chain, so the row gets at most one original-date
                        // error. The upper limit is the last day of the filing month, with the
                        // month taken from the first two characters of FilingPeriod and the year
                        // from the next four; for "032024" the limit is 31 March 2024, and any
                        // later date fails.
                        if (dr.OriginalNoteDate == null)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.OriginalNoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Original Note Date Not Given. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        else if (dr.OriginalNoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.OriginalNoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Original Note Date should not greater than return period. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        else if (dr.OrginalInvoiceDate != null && dr.OriginalNoteDate < dr.OrginalInvoiceDate)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.OriginalNoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Original Credit/Debit note Date should be after the invoice date. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        #endregion
                        #region NoteNum
                        // The query counts the row itself, so a count above 1 means at least one
                        // other row shares all four values. Each of the matching rows is flagged
                        // when its own turn comes.
                        if (DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == dr.NoteNum && x.Rate == dr.Rate &&
                        x.TotalNoteValue == dr.TotalNoteValue && x.NoteType == dr.NoteType)?.Count() > 1)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteNumValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Duplicate Note Number. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        // The null test and the period test are exclusive. The invoice-date test
                        // that follows is a separate if, so a date past the period and before the
                        // invoice date gets both messages.
                        if (dr.NoteDate == null)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Note Date Not Given. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        else if (dr.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Note Date should not greater than return period. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        // Only runs when an original invoice date exists. A note date earlier than
                        // that date fails.
                        if (dr.OrginalInvoiceDate != null && dr.NoteDate < dr.OrginalInvoiceDate)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteDateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Credit/Debit note Date should be after the invoice date. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        // An empty string fails here as well as null. Otherwise the same pattern
                        // and 16-character rules as the original note number apply.
                        if (string.IsNullOrEmpty(dr.NoteNum))
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteNumValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Note No. Not Given. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        else if (!(Shared.checkPattern(dr.NoteNum, "^[a-zA-Z0-9-/]+$") && dr?.NoteNum?.Length <= 16))
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteNumValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        if (dr.NoteType == null)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.NoteTypeValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Note Type not given. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        // Collects the distinct TotalNoteValue values among all rows with this
                        // note number. For example, two rows for one note with values 1000 and
                        // 1200 give two distinct values, and every row of that note is flagged.
                        if (DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == dr.NoteNum)?.Select(x => x.TotalNoteValue)?.Distinct()?.Count() > 1)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.TotalNoteValueValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Note Value should not be different for same Note No.. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        #endregion
                        #region Rate
                        // Any two rows with the same note number and rate fail, whatever their
                        // values. Rows that fail the four-field duplicate check above therefore
                        // also get this message.
                        if (DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == dr.NoteNum && x.Rate == dr.Rate)?.Count() > 1)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.RateValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "Do the Rate wise consolidate entry for same Note No. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        #endregion
                        #region IGSTAmt
                        // A missing IGST amount counts as 0. The check fails only when both Rate
                        // and TaxableValue are positive, so a row with a zero or missing rate or
                        // taxable value passes with no IGST.
                        if ((dr?.IGSTAmt ?? 0) == 0 && dr?.Rate > 0 && dr?.TaxableValue > 0)
                        {
                            IsValid = false;
                            dr.ctlUploadFlag = "V";
                            dr.IGSTAmtValidationFlag = Convert.ToInt32(StatusIcon.Error);
                            ErrMsg = "IGST Amount Not given. ";
                            dr.ErrorMessage = dr.ErrorMessage + ErrMsg;
                            AddErrorToValidationErrorList("CDNURA", "", dr.NoteNum, "", ErrMsg);
                        }
                        #endregion
                    }
                    // Evaluated once, after the loop, so the grid is regrouped a single time
                    // however many rows failed.
                    if (IsValid == false)
                    {
                        TabCDNURA.Foreground = Brushes.Red;
                        // The combined tab is also coloured red here. This method never sets that
                        // tab back to black.
                        TabCDNUROrCDNURA.Foreground = Brushes.Red;
                        sfcdnurainv.ShowGroupDropArea = true;
                        sfcdnurainv.AutoExpandGroups = false;
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        // Groups the grid by ctlUploadFlag so the rows marked "V" by the checks
                        // above collect together, with groups collapsed by default.
                        sfcdnurainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        Group group = null;
                        // Only the last group in the view's order is expanded. The return below
                        // skips the reset to black and the removal of the grouping.
                        group = sfcdnurainv.View.Groups[sfcdnurainv.View.Groups.Count - 1] as Group;
                        sfcdnurainv.ExpandGroup(group);
                        return;
                    }

                    // Reached only when every checked row passed, so any grouping left from an
                    // earlier failing run is removed.
                    TabCDNURA.Foreground = Brushes.Black;
                    sfcdnurainv.GroupColumnDescriptions.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while checking rows or updating the grid ends the run here.
                // Changes already made to rows, the tab colours or the grouping are not undone.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion
    }
}
#pragma warning restore IDE1006 // Naming Styles
