/*
 * Checks every credit/debit note row in DataSource.CreditDebit that is not flagged "U" before
 * upload, and marks the ones that fail. Each row first has its error text, upload flag and
 * per-field flags cleared. It is then run through every check, and none of them stops the ones
 * after it. A failed check sets the row's ctlUploadFlag to "V", sets the matching field flag to 2,
 * appends the message to ErrorMessage and passes the same text to AddErrorToValidationErrorList.
 * Once all rows are checked, the CDN tab and the sfcdninv grid show whether any row failed. Any
 * exception is logged through Logger.DBError and is not rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6_Upload.xaml
    /// </summary>
    public partial class GSTR6Upload
    {
        //Validation Code
        public async Task ValidateCDN()
        {
            try
            {
                // The method awaits a short delay before doing any work. When it is called from
                // the UI thread, the rest of the method resumes there, and the tab and grid
                // updates at the end need that thread.
                await Task.Delay(100);
                // Stays true only while no row checked in this pass has failed a check, and it
                // alone picks the styling branch after the loop.
                bool result = true;
                // If DataSource or its list is null, or the list is empty, nothing is checked and
                // the tab and grid keep whatever styling they had before.
                if (DataSource?.CreditDebit?.Count > 0)
                {
                    // Rows already flagged "U" are skipped and keep their earlier flags and
                    // messages. The duplicate checks further down still count them, because they
                    // query the full list.
                    foreach (var cdn_Item in DataSource?.CreditDebit.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds only the message from the most recent failed check, so each check
                        // must append it to ErrorMessage before the next check overwrites it.
                        string temp = "";
                        // Clearing both fields lets a row that was fixed since the last pass lose
                        // its old errors, so an empty ctlUploadFlag after the loop means the row
                        // passed.
                        cdn_Item.ErrorMessage = "";
                        cdn_Item.ctlUploadFlag = "";

                        // Field flags go back to 0, and a failed check sets one to 2. In this
                        // method only the GSTIN check ever sets a flag to 1.
                        cdn_Item.CGSTAmtValidationFlag = 0;
                        cdn_Item.CtinValidationFlag = 0;
                        cdn_Item.IGSTAmtValidationFlag = 0;
                        cdn_Item.InvCessAmtValidationFlag = 0;
                        cdn_Item.InvoiceDateValidationFlag = 0;
                        cdn_Item.InvoiceNumValidationFlag = 0;
                        cdn_Item.InvoiceValueValidationFlag = 0;
                        cdn_Item.NoteDateValidationFlag = 0;
                        cdn_Item.NoteNumValidationFlag = 0;
                        cdn_Item.NoteTypeValidationFlag = 0;
                        cdn_Item.PreGSTRegimeValidationFlag = 0;
                        cdn_Item.RateValidationFlag = 0;
                        cdn_Item.ReasonValidationFlag = 0;
                        cdn_Item.SGSTAmtValidationFlag = 0;
                        cdn_Item.TaxableValueValidationFlag = 0;

                        // In any view mode whose name contains "Save", each row that is checked
                        // also has its ActionFlag cleared.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            cdn_Item.ActionFlag = "";
                        }

                        // A null or empty CTIN fails as not given, and neither of the checks below
                        // runs for it.
                        if (!String.IsNullOrEmpty(cdn_Item.CTIN))
                        {
                            // The comparison with the return's own GSTIN is exact and untrimmed,
                            // while the check-digit test below works on the trimmed value.
                            if (cdn_Item.CTIN == GSTIN)
                            {
                                cdn_Item.CtinValidationFlag = 2;
                                cdn_Item.ctlUploadFlag = "V";
                                temp = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // The check-digit test runs even after the same-as-supplier check has
                            // failed. When both fail, temp ends up holding only "Invalid GSTIN. ".
                            if (GSTINValidator.validGstinWithCheckDigit(cdn_Item.CTIN.ToString().Trim()))
                            {
                                cdn_Item.CtinValidationFlag = 1;
                            }
                            else
                            {
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.CtinValidationFlag = 2;
                                temp = "Invalid GSTIN. ";
                            }
                        }
                        else
                        {
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.CtinValidationFlag = 2;
                            temp = "GSTIN Not Given. ";
                        }

                        // ctlUploadFlag was reset at the start of the row, so "V" here can only
                        // come from the GSTIN checks. Their single message in temp is recorded
                        // here, once.
                        if (cdn_Item.ctlUploadFlag == "V")
                        {
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            result = false;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // The count includes the row itself, so any value above 1 means another
                        // row shares all five of CTIN, note number, rate, note value and note
                        // type. For example, two such rows each see a count of 2 and both are
                        // flagged.
                        if ((DataSource?.CreditDebit?.Where(x => x.CTIN == cdn_Item.CTIN && x.NoteNum == cdn_Item.NoteNum && x.Rate == cdn_Item.Rate && x.InvoiceValue == cdn_Item.InvoiceValue && x.NoteType == cdn_Item.NoteType)?.Count()) > 1)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.NoteNumValidationFlag = 2;
                            temp = "Duplicate Note Number. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        if (!cdn_Item.NoteDate.HasValue)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.NoteDateValidationFlag = 2;
                            temp = "Note Date Not Given. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        else
                        {
                            // FilingPeriod is read as a two-digit month followed by a four-digit
                            // year. For example, "072017" gives month 7 and year 2017, so iDays is
                            // 31 and the limit becomes 31 July 2017 at midnight.
                            int iDays = DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)));
                            // A note dated after the last day of the filing month fails.
                            if ((Convert.ToDateTime(cdn_Item.NoteDate)) > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), iDays))
                            {
                                result = false;
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.NoteDateValidationFlag = 2;
                                temp = "Note Date should not greater than return period. ";
                                cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                            }
                            // A note dated before its invoice fails. When the invoice date is
                            // missing, this check is skipped and the missing date is reported
                            // further down.
                            if ((cdn_Item.InvoiceDate != null))
                            {
                                if ((Convert.ToDateTime(cdn_Item.NoteDate)) < (Convert.ToDateTime(cdn_Item.InvoiceDate)))
                                {
                                    result = false;
                                    cdn_Item.ctlUploadFlag = "V";
                                    cdn_Item.NoteDateValidationFlag = 2;
                                    temp = "Credit/Debit note Date should be after the invoice date. ";
                                    cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                    AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                                }
                            }
                        }
                        // A null or empty invoice number fails as not given, and the format check
                        // is skipped for it.
                        if (String.IsNullOrEmpty(cdn_Item.InvoiceNum))
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.InvoiceNumValidationFlag = 2;
                            temp = "Invoice No. Not Given. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        else
                        {
                            // The pattern allows only letters, digits, '-' and '/', and anything
                            // longer than 16 characters also fails. For example, "INV/01-A"
                            // passes, while "INV 01" fails because of the space.
                            if (!Shared.checkPattern(cdn_Item.InvoiceNum, "^[a-zA-Z0-9-/]+$") || cdn_Item?.InvoiceNum?.Length > 16)
                            {
                                result = false;
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.InvoiceNumValidationFlag = 2;
                                temp = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                            }
                        }
                        // The note number gets the same two checks as the invoice number. When it
                        // is missing, the empty value is still passed as the key to
                        // AddErrorToValidationErrorList.
                        if (String.IsNullOrEmpty(cdn_Item.NoteNum))
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.NoteNumValidationFlag = 2;
                            temp = "Note No. Not Given. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        else
                        {
                            if (!Shared.checkPattern(cdn_Item.NoteNum, "^[a-zA-Z0-9-/]+$") || cdn_Item?.NoteNum?.Length > 16)
                            {
                                result = false;
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.NoteNumValidationFlag = 2;
                                temp = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                            }
                        }
                        // This check applies to every row, so a row with no invoice date fails
                        // here even though the note-date comparison above was skipped for it.
                        if (!cdn_Item.InvoiceDate.HasValue)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.InvoiceDateValidationFlag = 2;
                            temp = "Invoice Date not given. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // A null taxable value counts as 0, so only a negative value fails this
                        // check. Zero and null both pass.
                        if ((cdn_Item?.TaxableValue ?? 0) < 0)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.TaxableValueValidationFlag = 2;
                            temp = "Invalid Taxable Value. It must be greater than 0. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // A null on either side counts as 0. For example, a taxable value of 1000
                        // against a note value of 900 fails.
                        if ((cdn_Item?.TaxableValue ?? 0) > (cdn_Item?.InvoiceValue ?? 0))
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.TaxableValueValidationFlag = 2;
                            temp = "Taxable Value can not be greater than Invoice Value. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // Only a null note type fails, so an empty string passes this check.
                        if (cdn_Item.NoteType == null)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.NoteTypeValidationFlag = 2;
                            temp = "Note Type not given. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        if (cdn_Item.InvoiceDate.HasValue)
                        {
                            // The boundary is 1 July 2017, the GST rollout date named in the
                            // message, independent of culture. A "Y" flag needs an invoice before
                            // that date, and an "N" flag needs one on or after it. Any other value
                            // skips both checks.
                            if ((cdn_Item?.PreGSTRegime ?? "") == "Y" && cdn_Item.InvoiceDate >= new DateTime(2017, 7, 1))
                            {
                                result = false;
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.PreGSTRegimeValidationFlag = 2;
                                cdn_Item.InvoiceDateValidationFlag = 2;
                                temp = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                            }
                            if ((cdn_Item?.PreGSTRegime ?? "") == "N" && cdn_Item.InvoiceDate < new DateTime(2017, 7, 1))
                            {
                                result = false;
                                cdn_Item.ctlUploadFlag = "V";
                                cdn_Item.PreGSTRegimeValidationFlag = 2;
                                cdn_Item.InvoiceDateValidationFlag = 2;
                                temp = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                                AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                            }
                        }
                        // When the two values are equal and the rate is above 0, the row fails.
                        // For example, 1000 and 1000 at rate 18 fail, while the same values at
                        // rate 0 pass. Two null values also count as equal here.
                        if (cdn_Item.InvoiceValue == cdn_Item.TaxableValue && (cdn_Item?.Rate ?? 0) > 0)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.InvoiceValueValidationFlag = 2;
                            temp = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // All rows with the same CTIN and note number must carry one note value.
                        // For example, two rate lines on one note with values 1180 and 1050 give
                        // two distinct values, so both rows are flagged.
                        if ((DataSource?.CreditDebit?.Where(x => x.CTIN == cdn_Item.CTIN && x.NoteNum == cdn_Item.NoteNum)?.Select(x => x.InvoiceValue)?.Distinct())?.Count() > 1)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.InvoiceValueValidationFlag = 2;
                            temp = "Note Value should not be different for same Note No.. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                        // Rows with the same CTIN and note number must each have a different rate.
                        // Any row flagged as a duplicate above is also caught here, since that
                        // check matches on the same three fields and more.
                        if ((DataSource?.CreditDebit?.Where(x => x.CTIN == cdn_Item.CTIN && x.NoteNum == cdn_Item.NoteNum && x.Rate == cdn_Item.Rate)?.Count()) > 1)
                        {
                            result = false;
                            cdn_Item.ctlUploadFlag = "V";
                            cdn_Item.RateValidationFlag = 2;
                            temp = "Do the Rate wise consolidate entry for same Note No. ";
                            cdn_Item.ErrorMessage = cdn_Item.ErrorMessage + temp;
                            AddErrorToValidationErrorList("CDN", cdn_Item.CTIN, cdn_Item.NoteNum, "", temp);
                        }
                    }
                    // On failure the tab turns red and the grid groups rows by ctlUploadFlag, with
                    // groups collapsed, so passed rows and "V" rows fall into separate groups.
                    // After that, only the last group in the view's list is expanded.
                    if (!result)
                    {
                        TabCDN.Foreground = Brushes.Red;
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group group = null;
                        group = sfcdninv.View.Groups[(sfcdninv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                        sfcdninv.ExpandGroup(group);
                    }
                    else
                    {
                        // When every checked row passes, the tab goes back to black and any
                        // earlier grouping is removed.
                        TabCDN.Foreground = Brushes.Black;
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so the caller's task completes
                // normally. Rows processed before the failure keep the flags and messages they
                // already received.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
