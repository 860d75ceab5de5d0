/*
 * Checks amended credit and debit notes for unregistered dealers, held in
 * DataSource.CreditDebitsUnRegDealerAmedment, before they are uploaded. ValidateCDNURA resets each
 * row, then runs field checks and cross-row checks in a fixed order. Each failure adds its text to
 * the row's ErrorMessage, sets that field's flag to 2 and the upload flag to "V", and logs the
 * failure through AddErrorToValidationErrorList under "CDNURA". One shared statusFlag records
 * whether any row failed; it then decides the tab colours and whether the sfcdnurainv grid is
 * grouped by upload flag. Exceptions go to Logger.DBError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{

    public partial class GSTR1Upload : ApiUCBase
    {
        // Start Check amandment

        public async Task ValidateCDNURA()
        {
            try
            {
                // Waits 100 ms asynchronously, so all validation below runs only after that pause.
                await Task.Delay(100);
                // Shared by all rows: any single failure sets it to false, and nothing sets it
                // back to true during the loop.
                bool statusFlag = true;

                // The tab is reset to black first. If the collection is null or empty, nothing
                // else runs: the tab stays black and the grid's grouping is left as it was.
                TabCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                if (DataSource?.CreditDebitsUnRegDealerAmedment?.Count > 0)
                {
                    // Rows already marked "U" are skipped and keep their flags and messages. Every
                    // other row is cleared, its upload flag included, and checked again. A row
                    // that fails is set to "V".
                    foreach (var item in DataSource?.CreditDebitsUnRegDealerAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // A failing check overwrites msg and appends it to ErrorMessage, so a row
                        // with several faults collects their messages in check order.
                        string msg = "";
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.OriginalNoteNumValidationFlag = 0;
                        item.OriginalNoteDateValidationFlag = 0;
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
                        // Only "U" rows are skipped, so a row left "V" by an earlier run is
                        // checked again, and it ends with an empty flag if it now passes every
                        // check.
                        item.ctlUploadFlag = "";

                        // ViewMode must not be null here, or Contains throws and the catch ends
                        // the whole run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Start Original Note Number Validation Flag
                        if (item.OriginalNoteNum == null)
                        {
                            // Only null counts as "Not Given" here. An empty string goes on to the
                            // pattern check instead.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteNumValidationFlag = 2;
                            msg = "Original Note Number Not Given";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            // The error is keyed by the row's NoteNum, not by the original note
                            // number that failed.
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        else
                        {
                            // The empty block is the pass case: the pattern must allow one or more
                            // letters, digits, '-' or '/', and the length must be at most 16. For
                            // example "CN/24-001" passes, "CN 001" fails because of the space, and
                            // a 17-character value fails on length.
                            if (Shared.checkPattern(item.OriginalNoteNum, "^[a-zA-Z0-9-/]+$") && item?.OriginalNoteNum?.Length <= 16) { }
                            else
                            {
                                statusFlag = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteNumValidationFlag = 2;
                                msg = "Invalid Original Note Number, No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + msg;
                                AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                            }
                        }
                        // End Original Note Number Validation Flag

                        // Start Original Note Date Validation Flag
                        if (item.OriginalNoteDate == null)
                        {
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteDateValidationFlag = 2;
                            msg = "Original Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY: month from chars 0-1, year from
                            // chars 2-5. The date built is the last day of that month, so for
                            // "032024" it is 31/03/2024, whatever the current culture.
                            if (item.OriginalNoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                // With period "032024", a note dated 01/04/2024 fails. A value of
                                // 31/03/2024 with a time later than midnight also fails, because
                                // the limit built above is midnight of the last day.
                                statusFlag = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                msg = "Original Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + msg;
                                AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                            }
                            else
                            {
                                // The check against the invoice date runs only when the period
                                // check passed, so this field gets at most one message.
                                if (item.OrginalInvoiceDate != null)
                                {
                                    // Equal dates pass; only a note date strictly earlier than the
                                    // invoice date fails.
                                    if (item.OriginalNoteDate < item.OrginalInvoiceDate)
                                    {
                                        statusFlag = false;
                                        item.ctlUploadFlag = "V";
                                        item.OriginalNoteDateValidationFlag = 2;
                                        msg = "Original Credit/Debit note Date should be after the invoice date. ";
                                        item.ErrorMessage = item.ErrorMessage + msg;
                                        AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                                    }
                                }
                            }

                        }
                        // End Original Note Date Validation Flag

                        // Start Duplicate Note No Validation Flag

                        if ((DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == item.NoteNum && x.Rate == item.Rate && x.TotalNoteValue == item.TotalNoteValue && x.NoteType == item.NoteType)?.Count() ?? 0) > 1)
                        {
                            // The count covers the whole collection, "U" rows and this row
                            // included, so a result above 1 means another row shares NoteNum,
                            // Rate, TotalNoteValue and NoteType. Every row in such a pair or set
                            // is flagged.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            msg = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }


                        // End Duplicate Note No Validation Flag

                        // Start Note Date Validation Flag
                        if (item.NoteDate == null)
                        {
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            msg = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is parsed the same way as for the original note date,
                            // so it must be six digits, month first; otherwise Substring or
                            // Convert throws into the catch.
                            if (item.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                statusFlag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                msg = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + msg;
                                AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                            }
                            // Unlike the original-date checks, this one is not in an else. A note
                            // date that is past the period and also before the invoice date gets
                            // both messages.
                            if (item.OrginalInvoiceDate != null)
                            {
                                if (item.NoteDate < item.OrginalInvoiceDate)
                                {
                                    statusFlag = false;
                                    item.ctlUploadFlag = "V";
                                    item.NoteDateValidationFlag = 2;
                                    msg = "Credit/Debit note Date should be after the invoice date. ";
                                    item.ErrorMessage = item.ErrorMessage + msg;
                                    AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                                }
                            }

                        }
                        // End Note Date Validation Flag

                        // Start Note Number Validation Flag
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            // Here an empty string also counts as "Not Given", unlike the
                            // null-only check on the original note number.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            msg = "Note No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        else
                        {
                            // Same rule as the original note number: the pattern must match and
                            // the length must be at most 16.
                            if (Shared.checkPattern(item.NoteNum, "^[a-zA-Z0-9-/]+$") && item?.NoteNum?.Length <= 16) { }
                            else
                            {
                                statusFlag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteNumValidationFlag = 2;
                                msg = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + msg;
                                AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                            }
                        }
                        // End Note Number Validation Flag

                        // Start Note Type Validation Flag
                        if (item.NoteType == null)
                        {
                            // Only null is rejected; any other NoteType value is not checked here.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            msg = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        // End Note Type Validation Flag

                        // Start Total Note Value Validation Flag
                        if ((DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == item.NoteNum)?.Select(x => x.TotalNoteValue)?.Distinct()?.Count() ?? 0) > 1)
                        {
                            // Counts the distinct TotalNoteValue values among rows with this
                            // NoteNum, "U" rows included. For example, two "CN1" rows valued 1000
                            // and 1180 give 2, so both are flagged.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.TotalNoteValueValidationFlag = 2;
                            msg = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        // End Total Note Value Validation Flag

                        // Start Rate Wise Validation

                        if ((DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // Any two rows with the same NoteNum and Rate fail here, whatever
                            // their value or type. An exact duplicate therefore also gets the
                            // "Duplicate Note Number" message above.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            msg = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }
                        // End Rate Wise Validation

                        // Start Tax Validation

                        if ((item?.IGSTAmt ?? 0) == 0 && item?.Rate > 0 && item?.TaxableValue > 0)
                        {
                            // A null IGSTAmt counts as 0, and a null Rate or TaxableValue makes
                            // the comparison false. So rate 18, taxable 1000 and IGST 0 fails,
                            // while a rate of 0 passes. The amount is not compared with rate times
                            // value.
                            statusFlag = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            msg = "IGST Amount Not given. ";
                            item.ErrorMessage = item.ErrorMessage + msg;
                            AddErrorToValidationErrorList("CDNURA", "", item.NoteNum, "", msg, "", "", 0);
                        }

                        // End Tax Validation

                    }

                    if (!statusFlag)
                    {
                        // Both this tab and the combined TabCDNUROrCDNURA turn red; the else
                        // branch resets only TabCDNURA.
                        TabCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnurainv.ShowGroupDropArea = true;
                        sfcdnurainv.AutoExpandGroups = false;
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        // Groups rows by upload flag, and AutoExpandGroups false keeps every group
                        // collapsed except the one expanded below.
                        sfcdnurainv.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // At least one row is "V" here, so View.Groups is not empty. Only the last
                        // group in the view's order is expanded.
                        group = this.sfcdnurainv.View.Groups[this.sfcdnurainv.View.Groups.Count - 1] as Group;
                        sfcdnurainv.ExpandGroup(group);
                    }
                    else
                    {
                        TabCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        // When every row passes, grouping is removed and the grid shows a flat
                        // list again.
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends validation partway through: rows already visited keep their
                // new flags, later rows keep their old state, and the tab and grid updates are
                // skipped.
                Logger.DBError(ex, ProgressPanel);
            }
        }


        // End Check amandment
    }
}
