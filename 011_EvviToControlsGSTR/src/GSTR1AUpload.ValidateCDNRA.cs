/*
 * Validates the amended credit/debit note rows for registered dealers (CDNRA) held in DataSource.
 * Each row not already marked "U" is reset and then put through a fixed sequence of checks: GSTIN,
 * original note number and date, duplicate rows, note date, note number and type, value and rate
 * consistency across rows, taxable value, place of supply, reverse charge and invoice type. A
 * failing check sets a validation flag to 2, marks the row "V", appends text to the row's
 * ErrorMessage and records the error through AddErrorToValidationErrorList. After the loop, the
 * shared validSave result decides whether the CDNRA tab turns red and whether the sfcdnainv grid
 * is grouped by upload flag.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Shared;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Nothing is returned. The outcome is left in each row's flags and ErrorMessage, in the
        /// validation error list, and in the tab colour and grid grouping.
        /// </summary>
        public async Task ValidateCDNRA()
        {
            // Any exception stops validation of the remaining rows and is passed to Logger.DBError
            // with ProgressPanel. Examples are a FilingPeriod shorter than six characters, or one
            // whose digits Convert.ToInt16 cannot read. The tab colour and grid grouping then stay
            // as they were at that point.
            try
            {
                // Awaiting the delay returns control to the caller for 100 ms before any row is
                // touched.
                await Task.Delay(100);
                // One flag covers the whole collection. Any failing check on any row sets it
                // false, and at the end it decides the tab colour and the grid grouping.
                bool validSave = true;
                // Reset first so that a red colour from an earlier run does not remain. If the
                // collection is empty, the method ends with the tab black.
                TabCDNRA.Foreground = Brushes.Black;

                #region CDNRA
                // A null DataSource, a null collection and an empty collection all count as zero.
                // In each case nothing below runs and the grid grouping is left unchanged.
                if ((DataSource?.CreditDebitsRegDealerAmedment?.Count ?? 0) > 0)
                {
                    // Rows with ctlUploadFlag "U" are skipped and keep their existing flags and
                    // messages. Every other row has its flag cleared and is checked again; rows
                    // that fail get "V".
                    foreach (var item in DataSource?.CreditDebitsRegDealerAmedment.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the latest message for this row. Each check below overwrites it
                        // before use, and only the GSTIN checks wait before appending it.
                        string err = "";
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // A GSTIN already marked 1 from an earlier run keeps that mark, so the
                        // check-digit test below is skipped for it. Every other flag goes back to
                        // 0.
                        if (item.CGSTINValidationFlag != 1) item.CGSTINValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.OriginalNoteNumValidationFlag = 0;
                        item.OriginalNoteDateValidationFlag = 0;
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

                        // In a Save view mode, ActionFlag is emptied for every revalidated row,
                        // whether or not the row later fails.
                        if (DataSource.ViewMode.Contains("Save")) item.ActionFlag = "";

                        #region GSTIN
                        // Flags follow one scheme throughout: 0 means not checked, 1 passed and 2
                        // failed. A null or empty GSTIN goes straight to the "not given" branch.
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // GSTIN is the supplier GSTIN of this control. It is compared exactly,
                            // with no trimming.
                            if (item.CGSTIN == GSTIN)
                            {
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                err = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.CGSTINValidationFlag != 1)
                            {
                                // Only a GSTIN not yet marked 1 is run through GSTINValidator,
                                // using its trimmed value. A pass sets 1; a failure sets 2 and
                                // replaces err with its own message.
                                if (GSTINValidator.validGstinWithCheckDigit(item.CGSTIN.ToString().Trim()))
                                    item.CGSTINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.CGSTINValidationFlag = 2;
                                    err = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.CGSTINValidationFlag = 2;
                            err = "GSTIN Not Given. ";
                        }
                        // The flag was cleared at the top of the loop, so "V" here means a GSTIN
                        // check above failed and err holds its message.
                        if (item.ctlUploadFlag == "V")
                        {
                            // The GSTIN message is appended once here, after both GSTIN checks,
                            // using whatever err they left.
                            item.ErrorMessage += err;
                            validSave = false;
                            // The row's note number is passed alongside the GSTIN, so each list
                            // entry can be traced back to its note.
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);

                        }
                        #endregion

                        #region Original Note Num            
                        // Only null is rejected here. An empty string goes on to the pattern check
                        // instead.
                        if (item.OriginalNoteNum == null)
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteNumValidationFlag = 2;
                            err = "Original Note Number Not Given";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        else
                        {
                            // The pattern accepts only letters, digits, '-' and '/', and the
                            // length is capped at 16. For example, "CN/24-001" passes, "CN 001"
                            // fails on the space, and a 17-character number fails on length.
                            if (!Shared.checkPattern(item.OriginalNoteNum, "^[a-zA-Z0-9-/]+$") || item?.OriginalNoteNum?.Length > 16)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.InvoiceNumValidationFlag = 2;
                                err = "Invalid Original Note Number, No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }
                        }
                        #endregion
                        #region Original Note Date
                        // A null date is reported as missing. Otherwise the date is compared first
                        // with the end of the filing period and then with the invoice date.
                        if (item.OriginalNoteDate == null)
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteDateValidationFlag = 2;
                            err = "Original Note Date Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY: characters 0-1 give the month and
                            // 2-5 the year. For example, "022024" gives 29/02/2024, the last
                            // day of that period, whatever the current culture. The result is midnight, so a note dated
                            // later on that last day still counts as after it.
                            DateTime filp = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                            // The invoice-date test is an else-if, so a date past the period end
                            // reports only that error. The invoice comparison runs only when
                            // InvoiceDate has a value.
                            if (item.OriginalNoteDate > filp)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                err = "Original Note Date should not greater than return period. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }
                            //Original Note Date should greater than invoice date
                            else if (item.InvoiceDate != null && item.OriginalNoteDate < item.InvoiceDate)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                err = "Original Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }
                        }
                        #endregion
                        //Duplicate Note No
                        if ((DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN
                        && x.NoteNum == item.NoteNum
                        && x.Rate == item.Rate
                        && x.InvoiceValue == item.InvoiceValue
                        && x.NoteType == item.NoteType)?.Count() ?? 0) > 1)
                        {
                            // The count runs over the whole collection, including "U" rows, and
                            // counts this row itself. More than one therefore means another row
                            // shares GSTIN, note number, rate, value and note type. With two such
                            // rows, each of them gets this error.
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            err = "Duplicate Note Number. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }


                        #region NoteDate
                        // Same null-then-range pattern as the original note date, but the two
                        // range tests below are separate ifs, so one row can collect both
                        // messages.
                        if (item.NoteDate == null)
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            err = "Note Date Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        else
                        {
                            //Note Date should not greater than filing period 
                            DateTime filp = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                            // For FilingPeriod "022024", a NoteDate of 01/03/2024 fails here,
                            // while 28/02/2024 passes.
                            if (item.NoteDate > filp)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                err = "Note Date should not greater than return period. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }

                            //Note Date should greater than invoice date
                            if (item.InvoiceDate != null && item.NoteDate < item.InvoiceDate)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                err = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);

                            }

                        }
                        #endregion
                        #region Note Num            
                        // Unlike the original note number, an empty string is rejected here as not
                        // given.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            err = "Note No. Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        else
                        {
                            // Same character pattern and 16-character limit as the original note
                            // number.
                            if (!Shared.checkPattern(item.NoteNum, "^[a-zA-Z0-9-/]+$") || item?.NoteNum?.Length > 16)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.NoteNumValidationFlag = 2;
                                err = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }
                        }
                        #endregion
                        #region NoteType
                        // Only presence is checked; any non-null note type is accepted.
                        if (item.NoteType == null)
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            err = "Note Type not given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        #endregion

                        //Note Value should be same for same Note Num
                        if ((DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN
                        && x.NoteNum == item.NoteNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count() ?? 0) > 1)
                        {
                            // The condition counts distinct InvoiceValue values across all rows
                            // with this GSTIN and note number, "U" rows included. Values 1000 and
                            // 1200 give 2, so every such row is flagged. Two rows both at 1000
                            // give 1 and pass.
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            err = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }

                        //Do the Rate wise consolidate entry for same Note num
                        if ((DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN
                        && x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() ?? 0) > 1)
                        {
                            // The condition fails when more than one row, counting this one,
                            // shares the same GSTIN, note number and rate. A row caught by the
                            // duplicate check above always matches here too, so it gets both
                            // messages.
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            err = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }


                        #region taxable value
                        // The lifted comparison is false when TaxableValue has no value, so a
                        // missing value passes. Exactly 0 also passes; only negative values fail.
                        if (item?.TaxableValue < 0)
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            err = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.InvoiceNum, "", err, "", "", 0);
                        }
                        #endregion

                        #region PlaceOfSupply
                        if (string.IsNullOrEmpty(item.PlaceOfSupply))
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.PlaceOfSupplyValidationFlag = 2;
                            err = "Place of Supply Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        else
                        {
                            // The place of supply must equal a Code in SharedLists.StateCodeList
                            // exactly. Surrounding spaces or a differently written code fail with
                            // this second message.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.PlaceOfSupply)?.Count() == 0)
                            {
                                validSave = false;
                                item.ctlUploadFlag = "V";
                                item.PlaceOfSupplyValidationFlag = 2;
                                err = "Invalid Place of Supply or Not Given. ";
                                item.ErrorMessage += err;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                            }
                        }
                        #endregion
                        #region Reverse Charge
                        // Only presence is checked for reverse charge and, below, for invoice
                        // type. Their values are not compared against any list.
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            err = "Reverse Charge Applicable Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        #endregion
                        #region Invoice Type
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            validSave = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            err = "Invoice Type Not Given. ";
                            item.ErrorMessage += err;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", err, "", "", 0);
                        }
                        #endregion
                    }

                    // This runs after every row has been checked, so one failing row anywhere
                    // turns the tab red.
                    if (!validSave)
                    {
                        TabCDNRA.Foreground = Brushes.Red;
                        // The parent tab is set red here too, but the else branch below does not
                        // reset it.
                        TabCDNROrCDNRA.Foreground = Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        // Grouping on ctlUploadFlag puts rows into one group per flag value, such
                        // as "V", "U" or empty. With AutoExpandGroups off, these groups start
                        // collapsed.
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ctlUploadFlag" });
                        
                        Syncfusion.Data.Group grp = null;
                        // Only the last group in the view's Groups collection is expanded; the
                        // others stay collapsed.
                        grp = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfcdnainv.ExpandGroup(grp);
                    }
                    else
                    {
                        TabCDNRA.Foreground = Brushes.Black;
                        // Clearing the group descriptions returns the grid to an ungrouped list
                        // once every row passes. ShowGroupDropArea and AutoExpandGroups keep
                        // whatever values an earlier failing run set.
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }
                }
                #endregion

                 
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
    }
}
