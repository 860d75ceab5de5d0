/*
 * Validates the registered-dealer credit/debit note rows of the GSTR-1A upload grid. It resets and
 * then sets a validation flag per field on each row not marked "U", where 0 means no error, 2
 * means an error, and 1 marks a GSTIN that passed the check-digit test. Each failure is appended
 * to the row's ErrorMessage and reported through AddErrorToValidationErrorList under the "CDNR"
 * section. Some checks look at the row alone, while others count rows across the whole collection
 * that share the GSTIN and note number, including rows marked "U". After the loop, any failure
 * turns the tab headers red and groups the grid by ctlUploadFlag; otherwise the grouping is
 * cleared.
 */
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvviTo.Controls.Common;
using System.Windows.Controls;
using static EvviTo.Core.Gstr1;
using EvviTo.Core;
using DataTable = System.Data.DataTable;
using Application = System.Windows.Application;
using DataColumn = System.Data.DataColumn;
using Newtonsoft.Json;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Completes its Task normally even when validation fails, because results are reported
        /// only through row fields, the error list, tab colours and grid grouping, and exceptions
        /// are caught below.
        /// </summary>
        public async Task ValidateCDNR()
        {
            try
            {
                // The method hands control back to its caller here, and every check below runs
                // only after the 100 ms delay has elapsed.
                await Task.Delay(100);
                // Starts true and is set false by any failed check on any row, so after the loop
                // it tells whether the whole section passed.
                bool Noerr = true;
                // The tab is reset to black before validating and only turns red again after the
                // loop if some row failed.
                TabCDNR.Foreground = Brushes.Black;
                // A null or empty collection skips everything below, including the grid grouping
                // updates, so whatever grouping the grid already has is left as it is.
                if (DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    // Rows already marked "U" are skipped and keep their flags and messages. Every
                    // other row has ctlUploadFlag cleared below, so a row is "V" after this run
                    // only if one of its checks failed in this run.
                    foreach (var item in DataSource?.CreditDebitsRegDealer?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Holds the most recent message. The GSTIN block only assigns to it and
                        // appends once afterwards, while each later check appends its message
                        // right away.
                        string strregex = "";

                        // The message is rebuilt from scratch on every run, so errors from an
                        // earlier validation do not pile up.
                        item.ErrorMessage = "";

                        //### Flags
                        item.ctlUploadFlag = "";
                        // Every field flag returns to 0 before its check runs, so a field that has
                        // been corrected loses its earlier error mark.
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // A flag of 1 is kept, so a GSTIN that passed the check-digit test in an
                        // earlier run skips that test below.
                        if (item.CGSTINValidationFlag != 1)
                            item.CGSTINValidationFlag = 0;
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

                        // The test is a substring match, so any view mode whose text contains
                        // "Save" blanks the row's ActionFlag.
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";


                        //#### CGSTIN
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // This is an exact, case-sensitive comparison with the untrimmed
                            // value, so a receiver GSTIN that differs only by spaces or letter
                            // case is not caught here.
                            if (item.CGSTIN == GSTIN)
                            {
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strregex = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }

                            // This still runs after the supplier comparison has set the flag to 2.
                            // When the check-digit test also fails, strregex ends up holding
                            // "Invalid GSTIN." instead of the earlier message.
                            if ((item.CGSTINValidationFlag != 1))
                            {
                                // Only a trimmed copy is tested; the stored CGSTIN keeps its
                                // spaces.
                                if (GSTINValidator.validGstinWithCheckDigit(item.CGSTIN.ToString().Trim()))
                                    item.CGSTINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.CGSTINValidationFlag = 2;
                                    strregex = "Invalid GSTIN. ";
                                }

                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.CGSTINValidationFlag = 2;
                            strregex = "GSTIN Not Given. ";
                        }
                        // ctlUploadFlag was cleared above, so "V" here can only come from the
                        // GSTIN checks. Only one GSTIN message is recorded per row, even when both
                        // GSTIN checks failed.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            Noerr = false;
                            // The trailing arguments are passed as empty strings and 0 in every
                            // call in this method.
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #region Note No. Validations.

                        // The count includes the item itself, so a value above 1 means at least
                        // one other row matches on all five fields. For example, two rows with the
                        // same GSTIN, note "CN1", rate 18, value and type give 2, and both rows
                        // are flagged.
                        int? fgh = DataSource?.CreditDebitsRegDealer?
                                       .Where(x => x.CGSTIN == item.CGSTIN &&
                                       x.NoteNum == item.NoteNum &&
                                       x.Rate == item.Rate &&
                                       x.InvoiceValue == item.InvoiceValue &&
                                       x.NoteType == item.NoteType).Count();
                        if (fgh > 1)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            strregex = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        // A note date is required. The return-period and invoice-date comparisons
                        // below run only when it is present.
                        if (item.NoteDate == null)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            strregex = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY: characters 0-1 give the month and
                            // 2-5 the year. For month 02 of a leap year, the limit becomes day 29
                            // of that month. The limit falls at midnight, so a note dated on the
                            // last day with a later time of day also fails. The date is built from year,
                            // month and day, so the current culture does not affect it.
                            if (item.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                Noerr = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                strregex = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + strregex;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                    strregex, "", "", 0);
                            }

                            // The comparison uses the full DateTime including time of day. A note
                            // dated the same day as the invoice passes unless its time is earlier.
                            // A missing invoice date skips this check.
                            if ((item.InvoiceDate != null) && (item.NoteDate < item.InvoiceDate))
                            {
                                Noerr = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                strregex = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage = item.ErrorMessage + strregex;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                    strregex, "", "", 0);
                            }
                        }

                        // An empty number is reported first. Otherwise the number must match the
                        // anchored pattern given to Shared.checkPattern and be at most 16
                        // characters long. For example, "CN 01" fails because of the space, and
                        // "ABCDEFGH-12345678" fails on length at 17 characters.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            strregex = "Note No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        else if ((!Shared.checkPattern(item.NoteNum, @"^[a-zA-Z0-9-/]+$")) || (item?.NoteNum?.Length > 16))
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            strregex = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                        #region Taxable Value Validations.
                        // A missing taxable value counts as 0. Zero therefore passes, and only a
                        // negative value is flagged.
                        if ((item?.TaxableValue ?? 0) < 0.00)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            strregex = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                        #region Note Type Validations.
                        // Only a missing note type is checked; the value itself is not compared
                        // with a list.
                        if (item.NoteType == null)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            strregex = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                        #region Invoice Value Validations.
                        // Counts the distinct InvoiceValue entries among all rows with this GSTIN
                        // and note number. For example, rows of note N1 valued 1000, 1000 and 1200
                        // give 2, and all three rows are flagged.
                        int? app = DataSource?.CreditDebitsRegDealer?.Where(x => x.CGSTIN == item.CGSTIN &&
                                       x.NoteNum == item.NoteNum)?.Select(x => x.InvoiceValue).Distinct().Count();
                        if (app > 1)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            strregex = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion
                        #region Rate Validations.
                        // Counts rows sharing GSTIN, note number and rate. Two lines of one note
                        // at rate 18 give 2 and are both flagged, while lines at different rates
                        // pass. Any row flagged by the five-field duplicate count above also fails
                        // here, since that count is a subset of this one.
                        int? asd = DataSource?.CreditDebitsRegDealer?.Where(x => x.CGSTIN == item.CGSTIN &&
                                                x.NoteNum == item.NoteNum &&
                                                x.Rate == item.Rate).Count();
                        if (asd > 1)
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            strregex = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                        #region Place of Suuply Validations.
                        // An empty code is reported as not given; otherwise the code must appear
                        // in the shared state code list.
                        if (string.IsNullOrEmpty(item.PlaceOfSupply))
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.PlaceOfSupplyValidationFlag = 2;
                            strregex = "Place of Supply Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        else
                        {
                            // An exact match on Code is required, so a code whose letter case or
                            // spacing differs from the list entry gives 0 and is reported as
                            // invalid.
                            int? PosCount = SharedLists.StateCodeList.Where(x => x.Code == item.PlaceOfSupply)?.Count();
                            if (PosCount == 0)
                            {
                                Noerr = false;
                                item.ctlUploadFlag = "V";
                                item.PlaceOfSupplyValidationFlag = 2;
                                strregex = "Invalid Place of Supply or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + strregex;
                                AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                    strregex, "", "", 0);
                            }
                        }
                        #endregion

                        #region Reverse Charge Validations.
                        // Only emptiness is checked; any non-empty text passes.
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            strregex = "Reverse Charge Applicable Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                        #region Invoice Type Validations.
                        // Only emptiness is checked here as well, and the type's value is not
                        // compared with anything.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            Noerr = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            strregex = "Invoice Type Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strregex;
                            AddErrorToValidationErrorList("CDNR", item.CGSTIN, item.NoteNum, "",
                                strregex, "", "", 0);
                        }
                        #endregion

                    }
                    // Decided once after every row has been checked, so a single failing row
                    // anywhere changes the whole section's display.
                    if (!Noerr)
                    {
                        TabCDNR.Foreground = Brushes.Red;
                        // The combined CDNR/CDNRA tab is only turned red here; the success branch
                        // below does not reset it to black.
                        TabCDNROrCDNRA.Foreground = Brushes.Red;
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        // Grouping by ctlUploadFlag gathers the failing "V" rows into their own
                        // group, apart from rows with other flag values.
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Takes the last group by index in View.Groups and expands it, while
                        // AutoExpandGroups set to false keeps the other groups collapsed. An empty
                        // Groups collection would make this index -1 and throw, which the catch
                        // below would log.
                        group = (this.sfcdninv.View.Groups[this.sfcdninv.View.Groups.Count - 1]) as Group;
                        this.sfcdninv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no failures, the grouping is removed so the grid shows its rows
                        // ungrouped again.
                        TabCDNR.Foreground = Brushes.Black;
                        sfcdninv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the awaiting caller always completes
                // normally. This includes a FilingPeriod too short for the Substring calls, or one
                // that is not a valid month and year.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
