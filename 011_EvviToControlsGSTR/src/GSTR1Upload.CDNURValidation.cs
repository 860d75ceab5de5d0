/*
 * Checks each credit or debit note for unregistered dealers before upload. Each row that is not
 * marked "U" has its error state reset and then goes through duplicate, date, number, type, value,
 * rate and IGST checks. A failing row gets ctlUploadFlag "V", a field flag of 2 and a message
 * added to both its ErrorMessage and the shared validation error list. A single method-wide flag
 * then decides whether the tabs turn red and the grid is grouped on ctlUploadFlag to surface
 * failures, or whether the tab is reset and grouping cleared.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        public async Task ValidateCDNUR()
        {
            try
            {
                // Awaiting the delay returns control to the caller first; all validation below
                // runs after the pause.
                await Task.Delay(100);
                // Stays true only if every checked row passes; the first failure on any row makes
                // it false for the whole list.
                bool flag = true;
                TabCDNUR.Foreground = Brushes.Black;
                // A null or empty list skips everything, leaving the tab black and the grid
                // grouping untouched.
                if (DataSource?.CreditDebitsUnRegDealer?.Count > 0)
                {
                    // Rows already flagged "U" are neither reset nor revalidated, but the
                    // cross-row checks below still compare against them.
                    foreach (Gstr1.CreditDebitUnRegistredDealer item in DataSource?.CreditDebitsUnRegDealer.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strError = "";
                        item.ErrorMessage = "";
                        // Every field flag is reset to 0 so only errors found in this pass remain;
                        // 2 marks a failing field.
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
                        // Cleared so that only rows failing this pass end up with "V".
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // The list includes the item itself, so a count above 1 means another row
                        // matches on all four fields. Two rows "CN1", rate 18, total 1000, same
                        // type both get flagged.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => item.NoteNum == x.NoteNum && item.Rate == x.Rate && x.TotalNoteValue == item.TotalNoteValue && x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            strError = "Duplicate Note Number. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }

                        // With no note date, the return-period and invoice-date comparisons are
                        // skipped.
                        if (item.NoteDate == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            strError = "Note Date Not Given. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY, so characters 0-2 are the month and
                            // 2-6 the year. For "032024" this builds 31/03/2024, whatever the
                            // current culture.
                            if (item.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                strError = "Note Date should not greater than return period. ";
                                item.ErrorMessage += strError;
                                AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                            }

                            // Applies only when an original invoice date is present.
                            if (item.OrginalInvoiceDate != null && (item.NoteDate < item.OrginalInvoiceDate))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                strError = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage += strError;
                                AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                            }
                        }

                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            strError = "Note No. Not Given. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }
                        else
                        {
                            // The pattern admits letters, digits, '-' and '/', with no spaces, and
                            // the length limit is 16. "CN-24/001" passes, while "CN 01" fails on
                            // the space.
                            if (!Shared.checkPattern(item.NoteNum, @"^[a-zA-Z0-9-/]+$") || !((item?.NoteNum?.Length ?? 0) <= 16))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteNumValidationFlag = 2;
                                strError = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += strError;
                                AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                            }
                        }

                        if (item.NoteType == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            strError = "Note Type not given. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }

                        // Every row sharing the note number is flagged. For example, "CN1" with
                        // totals 1000 and 1200 flags both rows.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum == item.NoteNum)?.Select(x => x.TotalNoteValue)?.Distinct()?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.TotalNoteValueValidationFlag = 2;
                            strError = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }

                        // This overlaps the duplicate check above, so an exact duplicate row gets
                        // both messages.
                        if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            strError = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }

                        // A null IGST counts as zero. A null Rate or TaxableValue makes its
                        // comparison false, so no error is raised.
                        if ((item?.IGSTAmt ?? 0) == 0 && item?.Rate > 0 && item?.TaxableValue > 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.IGSTAmtValidationFlag = 2;
                            strError = "IGST Amount Not given. ";
                            item.ErrorMessage += strError;
                            AddErrorToValidationErrorList("CDNUR", "", item.NoteNum, "", strError);
                        }

                    }

                    // The flag is only read after every row has been checked, so the tab colour
                    // reflects the whole list.
                    if (flag == false)
                    {
                        TabCDNUR.Foreground = Brushes.Red;
                        TabCDNUROrCDNURA.Foreground = Brushes.Red;
                        sfcdnurinv.ShowGroupDropArea = true;
                        sfcdnurinv.AutoExpandGroups = false;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag separates the "V" rows from the rest.
                        // AutoExpandGroups is off, so groups start collapsed and only the last
                        // group in the view is expanded.
                        sfcdnurinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = sfcdnurinv.View.Groups[sfcdnurinv.View.Groups.Count - 1] as Group;
                        sfcdnurinv.ExpandGroup(group);
                    }
                    else
                    {
                        // Only TabCDNUR is reset here; TabCDNUROrCDNURA keeps whatever colour it
                        // already had.
                        TabCDNUR.Foreground = Brushes.Black;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Rows processed before the failure keep
                // the flags and messages already set on them.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
