/*
 * Checks the amended credit/debit note rows and the ISD distribution rows held in DataSource,
 * marking each failing row in place and then restyling its tab and grid. For each row not flagged
 * "U", both validators clear the row's error text, upload flag and field flags, then run their
 * checks. On a failure they set ctlUploadFlag to "V" and a field flag to 2, append the message to
 * ErrorMessage and add an entry through AddErrorToValidationErrorList. Both compare against the
 * page's own GSTIN, and the note validator also needs FilingPeriod to hold two month digits
 * followed by four year digits. An exception ends the pass and is logged through Logger.DBError.
 */
using System.Data;
using EvviTo.API;
using Syncfusion.Windows.Shared;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media;
using EvviTo.Core;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using System;
using Image = System.Windows.Controls.Image;
using Syncfusion.UI.Xaml.Grid;
using System.IO.Compression;
using System.Windows.Resources;
using System.Reflection.Emit;
using System.Windows.Shell;
using TextBox = System.Windows.Controls.TextBox;
using System.Windows.Media.TextFormatting;
using Syncfusion.Data.Extensions;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Convert = System.Convert;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR6Upload : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Validates each amended credit/debit note row not flagged "U" and signals any failure by
        /// turning the tab red and grouping the grid on ctlUploadFlag. The checks run in a fixed
        /// order and each appends to ErrorMessage, so one row can collect several messages and
        /// several error-list entries. A field flag stays 0 when it was not checked or passed, and
        /// becomes 2 on failure; only the CTIN flag is ever set to 1.
        /// </summary>
        async public Task ValidateCDNA()
        {
            try
            {
                // The 100 ms pause is the only await, so all the checks and the restyling after it
                // run as one continuous block.
                await Task.Delay(100);
                // Starts true and any failed check on any row sets it false; only its final value
                // decides the tab colour and grouping below.
                var Isvalid = true;

                // With a null or empty collection nothing runs, so the tab colour and grid
                // grouping keep whatever an earlier pass left.
                if (DataSource?.CreditDebitAmedment?.Count > 0)
                {
                    // The filter is evaluated lazily, but it only tests rows not yet reached, so
                    // clearing the current row's flag below does not change which rows are
                    // visited. Rows flagged "U" keep their flags and messages untouched.
                    foreach (EvviTo.Core.Gstr6.CDNA item in DataSource?.CreditDebitAmedment?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string eMsg = ""; ;
                        // Clearing ctlUploadFlag matters: the "V" test after the GSTIN checks
                        // relies on it holding only what those checks set, and a row corrected
                        // since the last pass ends with an empty flag.
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.CGSTAmtValidationFlag = 0;
                        item.CtinValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.OriginalNoteNumValidationFlag = 0;
                        item.OriginalNoteDateValidationFlag = 0;
                        item.InvoiceDateValidationFlag =0;
                        item.InvoiceNumValidationFlag =0;
                        item.InvoiceValueValidationFlag =0;
                        item.NoteDateValidationFlag =0;
                        item.NoteNumValidationFlag =0;
                        item.NoteTypeValidationFlag =0;
                        item.PreGSTRegimeValidationFlag =0;
                        item.RateValidationFlag =0;
                        item.ReasonValidationFlag =0;
                        item.SGSTAmtValidationFlag =0;
                        item.TaxableValueValidationFlag =0;
                        // In a view mode containing "Save", ActionFlag is blanked on every checked
                        // row, whether or not the row later passes.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // GSTIN messages wait in eMsg and are committed once at the "V" test
                        // below, unlike the later checks, which commit at once. A match with the
                        // page's own GSTIN is still followed by the check-digit test. If that test
                        // fails, its message replaces the first one. If it passes, the flag
                        // becomes 1 while ctlUploadFlag stays "V".
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            if (item.CTIN == GSTIN)
                            {
                                item.CtinValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                eMsg = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }

                            if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                            {
                                item.CtinValidationFlag = 1;

                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.CtinValidationFlag = 2;
                                eMsg = "Invalid GSTIN. ";
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.CtinValidationFlag = 2;
                            eMsg = "GSTIN Not Given. ";
                        }

                        // ctlUploadFlag was cleared at the top of the loop, so "V" here comes only
                        // from the GSTIN checks, and exactly one GSTIN message is written per
                        // failing row.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            Isvalid = false;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        // Only null counts as missing here. An empty string goes on to the pattern
                        // test, where the pattern's + needs at least one character.
                        if (item.OriginalNoteNum == null)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteNumValidationFlag = 2;
                            eMsg = "Original Note Number Not Given";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        else
                        {
                            // The pattern admits letters, digits, hyphen and slash only, and the
                            // length must be at most 16. For example "CN-24/0017" passes, "CN
                            // 0017" fails on the space, and any 17-character number fails on
                            // length. A pass falls into the empty branch and leaves the flag at 0.
                            if ((Shared.checkPattern(item.OriginalNoteNum, @"^[a-zA-Z0-9-/]+$"))&&((item?.OriginalNoteNum?.Length ?? 0) <= 16))
                            {

                            }
                            else
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteNumValidationFlag = 2;
                                eMsg = "Invalid Original Note Number, No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                        }
                        // With month digits 04 the period end is day 30 at midnight, so any later
                        // day fails, and so does a time of day on that last day. A FilingPeriod
                        // shorter than six characters makes Substring throw. The outer catch then
                        // logs it, and the remaining rows stay unchecked.
                        if (item.OriginalNoteDate == null)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteDateValidationFlag = 2;
                            eMsg = "Original Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        else
                        {
                            // The period end is derived from FilingPeriod as two month digits
                            // followed by four year digits, at the month's last day. For example,
                            // month "02" in a leap year yields day 29.
                            if (item.OriginalNoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                eMsg = "Original Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                            else
                            {
                                // This comparison is reached only when the original note date lies
                                // inside the period, so a date failing both tests gets only the
                                // period message. A missing invoice date skips it and is reported
                                // further down.
                                if (item.InvoiceDate != null)
                                {
                                    if (item.OriginalNoteDate < item.InvoiceDate)
                                    {
                                        Isvalid = false;
                                        item.ctlUploadFlag = "V";
                                        item.OriginalNoteDateValidationFlag = 2;
                                        eMsg = "Original Credit/Debit note Date should be after the invoice date. ";
                                        item.ErrorMessage = item.ErrorMessage + eMsg;
                                        AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                                    }
                                }
                            }

                        }
                        // The count includes the current row and rows flagged "U". A result above
                        // one means another row matches on CTIN, NoteNum, Rate, InvoiceValue and
                        // NoteType, and each non-"U" row of such a set is flagged. Such rows also
                        // fail the rate-wise check below, which compares a subset of these fields.
                        if (DataSource?.CreditDebitAmedment?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue && x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            eMsg = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        if (item.NoteDate == null)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            eMsg = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        else
                        {
                            if (item.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                eMsg = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                            // Unlike the original note date, the period test above and this
                            // invoice-date test both run, so one note date can collect two
                            // messages.
                            if(item.InvoiceDate != null)
                            {
                                if (item.NoteDate < item.InvoiceDate)
                                {
                                    Isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.NoteDateValidationFlag = 2;
                                    eMsg = "Credit/Debit note Date should be after the invoice date. ";
                                    item.ErrorMessage = item.ErrorMessage + eMsg;
                                    AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                                }
                            }
                            
                        }
                       
                        // Unlike the original note number, an empty invoice number counts as
                        // missing here. The pattern and 16-character limit that follow are the
                        // same as for the note numbers.
                        if (String.IsNullOrEmpty(item.InvoiceNum))
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNumValidationFlag = 2;
                            eMsg = "Invoice No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        else
                        {
                            if ((Shared.checkPattern(item.InvoiceNum, @"^[a-zA-Z0-9-/]+$"))&&(item?.InvoiceNum?.Length <= 16))
                            {

                            }
                            else
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                eMsg = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                        }
                        // Rows whose NoteNum is null compare equal in the duplicate, note-value
                        // and rate-wise checks, so several such rows with one CTIN can fail those
                        // as well.
                        if (String.IsNullOrEmpty(item.NoteNum))
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            eMsg = "Note No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        else
                        {
                            if ((Shared.checkPattern(item.NoteNum, @"^[a-zA-Z0-9-/]+$")) && (item?.NoteNum?.Length <= 16))
                            {

                            }
                            else
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.NoteNumValidationFlag = 2;
                                eMsg = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                        }
                        // A missing invoice date is reported only here. The note-date comparisons
                        // above skipped it, and the Pre-GST check below skips it too.
                        if (item.InvoiceDate == null)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            eMsg = "Invoice Date not given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        // Only null counts as missing, and a non-null note type passes whatever
                        // its value.
                        if (item.NoteType == null)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            eMsg = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        // Only "Y" and "N" are checked, and any other value, or null, passes. A
                        // failure marks both the Pre-GST flag and the invoice date flag. An
                        // invoice dated on or after the cutoff with "Y" fails, and so does one
                        // dated before it with "N".
                        if (item.InvoiceDate != null)
                        {
                            if ((item?.PreGSTRegime ?? "") == "Y")
                            {
                                // The boundary is 1 July 2017, independent of culture.
                                if (item.InvoiceDate >= new DateTime(2017, 7, 1))
                                {
                                    Isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    eMsg = "If Invoice Date after GST Rollout then Pre-GST Regim should be No. ";
                                    item.ErrorMessage = item.ErrorMessage + eMsg;
                                    AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                                }
                            }
                            if ((item?.PreGSTRegime ?? "") == "N")
                            {
                                if (item.InvoiceDate < new DateTime(2017, 7, 1))
                                {
                                    Isvalid = false;
                                    item.ctlUploadFlag = "V";
                                    item.PreGSTRegimeValidationFlag = 2;
                                    item.InvoiceDateValidationFlag = 2;
                                    eMsg = "If Invoice Date before GST Rollout then Pre-GST Regim should be Yes. ";
                                    item.ErrorMessage = item.ErrorMessage + eMsg;
                                    AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                                }
                            }
                        }
                        // Two null values also compare equal here, and a null Rate counts as 0.
                        // For example, InvoiceValue 1180, TaxableValue 1180 and Rate 18 fail,
                        // while the same values with Rate 0 pass.
                        if (item.InvoiceValue == item.TaxableValue)
                        {
                            if ((item?.Rate ?? 0) > 0)
                            {
                                Isvalid = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceValueValidationFlag = 2;
                                eMsg = "Total Note Value and Taxable value can not be same as Rate > 0. ";
                                item.ErrorMessage = item.ErrorMessage + eMsg;
                                AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                            }
                        }
                        // All rows sharing CTIN and NoteNum, "U" rows included, must carry one
                        // InvoiceValue. If two such rows hold 1180 and 1200, every non-"U" row of
                        // that note is flagged, even one that holds the more common value.
                        if (DataSource?.CreditDebitAmedment?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            eMsg = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        // The rows of one note must each have a different rate. Two rows for the
                        // same CTIN and NoteNum at rate 18 both fail, while rows at 12 and 18
                        // pass.
                        if (DataSource?.CreditDebitAmedment?.Where(x => x.CTIN == item.CTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            eMsg = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.NoteNum, "", eMsg, "", "");
                        }
                        // Only a negative value fails, and zero or a missing value, read as 0,
                        // passes. This entry and the next pass InvoiceNum as the error-list key,
                        // where the earlier entries pass NoteNum.
                        if ((item?.TaxableValue ?? 0) < 0)
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            eMsg = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.InvoiceNum, "", eMsg, "", "");
                        }
                        // Null values are read as 0. A taxable value of 500 with no invoice value
                        // fails, while a missing taxable value fails only against a negative
                        // invoice value.
                        if ((item?.TaxableValue ?? 0) > (item?.InvoiceValue ?? 0))
                        {
                            Isvalid = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            eMsg = "Taxable Value can not be greater than Invoice Value. ";
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            AddErrorToValidationErrorList("CDNA", item.CTIN, item.InvoiceNum, "", eMsg, "", "");
                        }
                    }
                    // The previous grouping is cleared before the ctlUploadFlag grouping is added,
                    // so repeated passes do not stack group columns. With auto-expand off, every
                    // group starts collapsed.
                    if (!Isvalid)
                    {
                        TabCDNA.Foreground = Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // Only the last group in the view is expanded. Which flag value that group
                        // holds depends on the grid's group order.
                        var grpfiles = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfcdnainv.ExpandGroup(grpfiles); //Expandgroup
                    }
                    else
                    {
                        // A pass with no failures restores the black tab and removes the grouping,
                        // leaving a flat grid.
                        TabCDNA.Foreground = Brushes.Black;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the pass here. Rows already visited keep their new flags,
                // later rows keep their old ones, and the tab keeps its colour unless the failure
                // came during the restyle.
                Logger.DBError(ex,ProgressPanel);
            }
        }

        /// <summary>
        /// Validates ISD distribution rows. Only the recipient GSTIN is checked, and rows flagged
        /// "U" are skipped. As in the note validation, ctlUploadFlag is cleared first, so a
        /// corrected row loses an earlier "V".
        /// </summary>
        async public Task ValidateISD()
        {
            try
            {
                // The same 100 ms pause as in the note validation comes before the checks, and it
                // is again the only await.
                await Task.Delay(100);
                var Isvalid = true;

                // A null or empty ISD collection leaves the tab colour and the grid grouping as an
                // earlier pass set them.
                if (DataSource?.Isd?.Count > 0)
                {
                    foreach (EvviTo.Core.Gstr6.ISD item in DataSource?.Isd?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string eMsg = "";
                        item.ErrorMessage = "";
                        item.ctlUploadFlag ="";
                        item.GSTINValidationFlag =0;
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // These GSTIN checks work as in the note validator. Messages wait in eMsg
                        // until the "V" test, and a match with the page's own GSTIN is still
                        // followed by the check-digit test, whose failure replaces the first
                        // message.
                        if (!string.IsNullOrEmpty(item.GSTIN))
                        {
                            if (item.GSTIN == GSTIN)
                            {
                                item.GSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                eMsg = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (GSTINValidator.validGstinWithCheckDigit(item.GSTIN.ToString().Trim()))
                            {
                                item.GSTINValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.GSTINValidationFlag = 2;
                                eMsg = "Invalid GSTIN. ";
                            }
                        }
                        else if (item.TypeofUser == "Eligible")
                        {
                            item.ctlUploadFlag = "V";
                            item.GSTINValidationFlag = 2;
                            eMsg = "GSTIN Not Given. ";
                        }
                        // ctlUploadFlag was cleared at the top of the loop and the GSTIN checks
                        // are the only checks on ISD rows. So "V" here comes from them alone, and
                        // each failing row adds exactly one error-list entry, with empty note
                        // fields.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + eMsg;
                            Isvalid = false;
                            AddErrorToValidationErrorList("ISD", item.GSTIN, "", "", eMsg, "", "");
                        }
                    }
                    // The restyle matches the note grid. On failure the tab turns red and the grid
                    // is grouped on ctlUploadFlag with only the last group expanded; otherwise the
                    // tab is black and the grouping is removed.
                    if(!Isvalid)
                    {
                        TabISD.Foreground = Brushes.Red;
                        sfISD.ShowGroupDropArea = true;
                        sfISD.AutoExpandGroups = false;
                        sfISD.GroupColumnDescriptions.Clear();
                        sfISD.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        var grpfiles = sfISD.View.Groups[sfISD.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfISD.ExpandGroup(grpfiles); //Expandgroup
                    }
                    else
                    {
                        TabISD.Foreground = Brushes.Black;
                        sfISD.GroupColumnDescriptions.Clear(); 
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the pass. Rows already visited keep their new flags, and the
                // remaining rows keep their earlier state.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
