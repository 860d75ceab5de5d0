/*
 * Checks every credit/debit note row for registered dealers in the GSTR1 upload grid before upload
 * and marks each failed field so the grid can show it. ValidateCDNR walks the rows not flagged "U"
 * and clears their error state. It then runs GSTIN, date, number, value, duplicate,
 * place-of-supply and required-field checks, comparing each row against the whole collection where
 * a rule spans rows. Each failure sets the field's validation flag to 2, marks the row "V",
 * appends a message to the row and reports it through AddErrorToValidationErrorList. If any row
 * fails, the CDNR tabs turn red and the grid is regrouped by upload flag.
 */
using Microsoft.Win32;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        public async Task ValidateCDNR()
        {
            try
            {
                // Awaiting a short delay makes the method yield before doing any work. When it is
                // called on the WPF UI thread, the rest resumes on that thread, which the brush
                // and grid changes below require.
                await Task.Delay(100);
                // Starts true and is set to false by any failure in any row, so it decides the tab
                // colour and grid grouping after the loop.
                bool flag = true;
                TabCDNR.Foreground = Brushes.Black;
                if (DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    // Rows already flagged "U" are skipped and keep their state, but the duplicate
                    // and consistency checks below still count them, because they query the full
                    // collection.
                    var list = DataSource?.CreditDebitsRegDealer.Where(x => x.ctlUploadFlag != "U");
                    foreach (var item in list)
                    {
                        // Holds only the latest message. Each failing check appends it to
                        // ErrorMessage, so one row can collect several messages.
                        string vErrXX = "";
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // A GSTIN that already passed the check-digit test keeps flag 1, so that
                        // test is not run again on later validations. Every other field flag is
                        // reset to 0 each time.
                        if (item.CGSTINValidationFlag != 1)
                        {
                            item.CGSTINValidationFlag = 0;
                        }
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.InvoiceValueValidationFlag = 0;
                        item.NoteDateValidationFlag = 0;
                        item.NoteNumValidationFlag = 0;
                        item.NoteTypeValidationFlag = 0;
                        item.PreGSTRegimeValidationFlag = 0;
                        item.RateValidationFlag = 0;
                        item.ReasonValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.PlaceOfSupplyValidationFlag = 0;
                        item.ReverseChargeValidationFlag = 0;
                        item.InvoiceTypeValidationFlag = 0;

                        // In a view mode containing "Save", the row's ActionFlag is blanked before
                        // the checks run.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // GSTIN holds the filer's own GSTIN; a receiver equal to it is
                            // rejected.
                            if(item.CGSTIN == GSTIN)
                            {
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                vErrXX = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // After a match with the own GSTIN the flag is 2, so the check-digit
                            // test still runs. If that test fails, its message replaces the
                            // earlier one, because at most one GSTIN message is recorded per row.
                            if (item.CGSTINValidationFlag != 1)
                            {
                                if(GSTINValidator.validGstinWithCheckDigit(item.CGSTIN.ToString().Trim()) == true)
                                {
                                    item.CGSTINValidationFlag = 1;
                                }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.CGSTINValidationFlag = 2;
                                    vErrXX = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.CGSTINValidationFlag = 2;
                            vErrXX = "GSTIN Not Given. ";
                        }
                        // The GSTIN result is reported once, here, after all three GSTIN cases
                        // have set vErrXX.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            flag = false;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }


                        // A row counts as a duplicate when another row has the same GSTIN, note
                        // number, rate, value and note type. Because the row matches itself, a
                        // count above 1 is needed. Example: two identical rows both get this
                        // message, and both also fail the rate check below.
                        if (DataSource?.CreditDebitsRegDealer?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue && x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            vErrXX = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }

                        if (item.NoteDate == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            vErrXX = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        else
                        {
                            // FilingPeriod is read as two month digits followed by four year
                            // digits, and the result is the last day of that month. For month 02
                            // in a leap year, DaysInMonth gives 29, so notes dated up to the 29th
                            // pass. The date is built from year, month and day, so the current
                            // culture does not affect it.
                            DateTime _maxdate = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));

                            // A note dated after the last day of the filing month is rejected.
                            // Example: with FilingPeriod "032024", the limit is 31 March 2024, so
                            // a note dated 1 April 2024 fails. A FilingPeriod that cannot be
                            // parsed throws, which stops validation through the catch below.
                            if (item.NoteDate > _maxdate)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                vErrXX = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + vErrXX;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                            }
                            if (item.InvoiceDate != null)
                            {
                                // Checked only when an invoice date exists; a note dated the same
                                // day as the invoice passes.
                                if (item.NoteDate < item.InvoiceDate)
                                {
                                    flag = false;
                                    item.ctlUploadFlag = "V";
                                    item.NoteDateValidationFlag = 2;
                                    vErrXX = "Credit/Debit note Date should be after the invoice date. ";
                                    item.ErrorMessage = item.ErrorMessage + vErrXX;
                                    AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            vErrXX = "Note No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        else
                        {
                            // The number must satisfy Shared.checkPattern for the pattern and be
                            // at most 16 characters long. Example: "CN/24-001" has 9 characters; a
                            // 17-character number fails even if the pattern matches.
                            if (!(Shared.checkPattern(item.NoteNum, @"^[a-zA-Z0-9-/]+$") == true && item?.NoteNum?.Length <= 16))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteNumValidationFlag = 2;
                                vErrXX = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + vErrXX;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                            }
                        }
                        // Only negative values are rejected here; a taxable value of exactly 0
                        // passes this test.
                        if (item?.TaxableValue < 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            vErrXX = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        if (item.NoteType == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            vErrXX = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        // All rows sharing a GSTIN and note number must carry one note value.
                        // Example: two rows for the same note with values 1000 and 1200 give 2
                        // distinct values, so both rows fail.
                        if (DataSource?.CreditDebitsRegDealer?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            vErrXX = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        // Only one row per GSTIN, note number and rate is allowed; lines at the
                        // same rate must be merged into a single entry.
                        if (DataSource?.CreditDebitsRegDealer?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            vErrXX = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        if (string.IsNullOrEmpty(item.PlaceOfSupply))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.PlaceOfSupplyValidationFlag = 2;
                            vErrXX = "Place of Supply Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        else
                        {
                            // The code must appear as a Code in SharedLists.StateCodeList.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.PlaceOfSupply)?.Count() == 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.PlaceOfSupplyValidationFlag = 2;
                                vErrXX = "Invalid Place of Supply or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + vErrXX;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                            }
                        }
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            vErrXX = "Reverse Charge Applicable Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            vErrXX = "Invoice Type Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + vErrXX;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "", vErrXX);
                        }
                    }
                    // The result reflects every row checked in this pass, not only the last one.
                    if (flag == false)
                    {
                        TabCDNR.Foreground = Brushes.Red;
                        TabCDNROrCDNRA.Foreground = Brushes.Red;
                        // Grouping by ctlUploadFlag separates rows marked "V" from the rest.
                        // Groups start collapsed, and the group drop area is shown so the user can
                        // change the grouping.
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        GroupColumnDescription groupColumn0 = new GroupColumnDescription()
                        {
                            ColumnName = "ctlUploadFlag"
                        };
                        sfcdninv.GroupColumnDescriptions.Add(groupColumn0);

                        Group group = null;
                        // Only the group at the end of View.Groups is expanded. At this point at
                        // least one row has failed, so there is at least one group.
                        group = sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] as Group;
                        this.sfcdninv.ExpandGroup(group);
                    }
                    else
                    {
                        TabCDNR.Foreground = Brushes.Black;
                        // Clearing the grouping returns the grid to a flat list once no row fails.
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, such as from an unparsable FilingPeriod, is logged with
                // ProgressPanel and is not rethrown. Rows processed before it keep their updated
                // flags and messages, and the tab keeps the black colour set at the start.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
