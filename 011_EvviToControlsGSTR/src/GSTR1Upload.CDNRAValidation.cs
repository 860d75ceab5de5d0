/*
 * Validates each credit/debit note amendment row in the CDNRA grid, marking bad fields and
 * collecting error messages. ValidateCDNRA walks the rows of
 * DataSource.CreditDebitsRegDealerAmedment that are not flagged "U" and resets their per-field
 * validation flags. It then runs the field checks in a fixed order. Each failure sets that field's
 * flag to 2, sets the row's ctlUploadFlag to "V", appends to the row's ErrorMessage and records an
 * entry through AddErrorToValidationErrorList under "CDNRA". Cross-row checks compare a row with
 * the whole collection, and one flag shared by all rows decides at the end whether the tab turns
 * red and the grid groups rows by ctlUploadFlag.
 */
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Data;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region ValidateCDNRA
        /// <summary>
        /// This method perform the validation on CDNRA tab field inline error at field level
        /// </summary>
        /// <returns></returns>
        public async Task ValidateCDNRA()
        {
            try
            {
                // The await hands control back to the caller before any row is touched; validation
                // resumes about 100 ms later.
                await Task.Delay(100);
                // flag stays true only while no row fails any check; one failing row anywhere is
                // enough to colour the tab red and regroup the grid at the end.
                bool flag = true;
                TabCDNRA.Foreground = Brushes.Black;
                // When the collection is null, the null-conditional yields a null count and the
                // comparison is false, so nothing below runs and the tab stays black.
                if (DataSource?.CreditDebitsRegDealerAmedment?.Count > 0)
                {
                    // Rows whose ctlUploadFlag is "U" when they are reached are skipped and keep
                    // their old flags and messages. The filter is evaluated lazily, so clearing
                    // ctlUploadFlag inside the loop only affects the row being processed.
                    foreach (var item in DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        var Message = "";
                        // Field flags are reset to 0 here; the checks below set 2 for an error,
                        // and the GSTIN check sets 1 for a pass, so highlights from a previous run
                        // disappear unless the same check fails again.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        // A GSTIN already marked 1 keeps that mark, so the check-digit test below
                        // is skipped for it on later runs.
                        if (item.CGSTINValidationFlag != 1)
                            item.CGSTINValidationFlag = 0;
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
                        // The row flag is cleared too, so a row fixed since an earlier run is
                        // marked "V" only if a check below fails again.
                        item.ctlUploadFlag = "";

                        // In a view mode whose name contains "Save", the row's ActionFlag is also
                        // blanked.
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";
                        #region CGSTIN
                        if (!string.IsNullOrEmpty(item.CGSTIN))
                        {
                            // A receiver GSTIN equal to the supplier's GSTIN is reported even when
                            // its check digit is valid.
                            if (item.CGSTIN == GSTIN)
                            {
                                item.CGSTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                Message = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.CGSTINValidationFlag != 1)
                            {
                                // The validator gets the trimmed value; a pass sets flag 1, which
                                // lets later runs skip this test.
                                if (GSTINValidator.validGstinWithCheckDigit(item.CGSTIN.ToString().Trim()))
                                    item.CGSTINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.CGSTINValidationFlag = 2;
                                    Message = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // A null or empty receiver GSTIN is rejected outright without calling
                            // the validator.
                            item.ctlUploadFlag = "V";
                            item.CGSTINValidationFlag = 2;
                            Message = "GSTIN Not Given. ";
                        }
                        // The error is added only when ctlUploadFlag is "V". The flag was cleared
                        // above, so here only a GSTIN check can have set it, together with Message.
                        if (item.ctlUploadFlag == "V")
                        {
                            // Message holds only the GSTIN message at this point, so it is
                            // appended once; each later check appends its own message directly.
                            item.ErrorMessage = item.ErrorMessage + Message;
                            flag = false;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region Origional NoteNum
                        // Only null counts as not given here; an empty string falls through to the
                        // pattern test, which needs at least one character and so reports it as
                        // invalid.
                        if (item.OriginalNoteNum == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteNumValidationFlag = 2;
                            Message = "Original Note Number Not Given";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        else
                        {
                            // Example: "CN/24-7" passes; "CN 24" fails on the space, and a
                            // 17-character number fails on length.
                            if (!(Shared.checkPattern(item.OriginalNoteNum, "^[a-zA-Z0-9-/]+$") && (item?.OriginalNoteNum?.Length ?? 0) <= 16))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteNumValidationFlag = 2;
                                Message = "Invalid Original Note Number, No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                        }
                        #endregion
                        #region OriginalNoteDate
                        if (item.OriginalNoteDate == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalNoteDateValidationFlag = 2;
                            Message = "Original Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        else
                        {
                            // FilingPeriod is read as MMYYYY. Its last day is built from year,
                            // month and day, whatever the current culture. Example: "032024"
                            // becomes 31/03/2024.
                            if (item.OriginalNoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                Message = "Original Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                            else if (item.InvoiceDate != null && item.OriginalNoteDate < item.InvoiceDate)
                            {
                                // Reached only when the original note date lies within the return
                                // period, so a row gets at most one original-date error; a null
                                // InvoiceDate skips this comparison.
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalNoteDateValidationFlag = 2;
                                Message = "Original Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                        }
                        #endregion
                        #region Duplicate Check
                        // Matching rows are counted across the whole collection, including the row
                        // itself and rows flagged "U". A count above 1 means another row shares
                        // CGSTIN, NoteNum, Rate, InvoiceValue and NoteType, and every copy gets
                        // flagged.
                        if (DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate && x.InvoiceValue == item.InvoiceValue && x.NoteType == item.NoteType)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            Message = "Duplicate Note Number. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region NOTE DATE
                        if (item.NoteDate == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteDateValidationFlag = 2;
                            Message = "Note Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        else
                        {
                            // Uses the same last day of the filing period as the original note
                            // date check. Here both tests are independent ifs, so a note dated
                            // after the period and before the invoice date collects two messages.
                            if (item.NoteDate > new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)))))
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                Message = "Note Date should not greater than return period. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                            if (item.InvoiceDate != null && item.NoteDate < item.InvoiceDate)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.NoteDateValidationFlag = 2;
                                Message = "Credit/Debit note Date should be after the invoice date. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                        }
                        #endregion
                        #region Duplicate Note No. Check
                        // Rows with no note number and otherwise equal fields also matched each
                        // other in the duplicate test above, so such rows can carry the duplicate
                        // message as well as this one.
                        if (string.IsNullOrEmpty(item.NoteNum))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            Message = "Note No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        else if (!(Shared.checkPattern(item.NoteNum, "^[a-zA-Z0-9-/]+$") && item?.NoteNum?.Length <= 16))
                        {
                            // Only letters, digits, '-' and '/' are allowed, with length capped at
                            // 16; this is the same rule as for the original note number.
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteNumValidationFlag = 2;
                            Message = "Invalid Note No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region NoteType
                        // Only null is tested; any non-null note type value is accepted here.
                        if (item.NoteType == null)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.NoteTypeValidationFlag = 2;
                            Message = "Note Type not given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region NOTE Value
                        // All rows for one GSTIN and note number must carry the same InvoiceValue.
                        // Example: rows for note "CN-1" with values 1000 and 1200 give two
                        // distinct values, so each of those rows is flagged.
                        if (DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum).Select(x => x.InvoiceValue).Distinct()?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceValueValidationFlag = 2;
                            Message = "Note Value should not be different for same Note No.. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        // A second row with the same GSTIN, note number and rate is flagged
                        // whatever its value, so each rate may appear once per note. Rows that
                        // also match on value and note type get the duplicate message from the
                        // earlier check as well.
                        if (DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN == item.CGSTIN && x.NoteNum == item.NoteNum && x.Rate == item.Rate)?.Count() > 1)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.RateValidationFlag = 2;
                            Message = "Do the Rate wise consolidate entry for same Note No. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region Taxable Value
                        // Only negative values fail, so zero passes.
                        if (item?.TaxableValue < 0)
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.TaxableValueValidationFlag = 2;
                            Message = "Invalid Taxable Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.InvoiceNum, "", Message);
                        }
                        #endregion
                        #region Place Of Supply
                        if (string.IsNullOrEmpty(item.PlaceOfSupply))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.PlaceOfSupplyValidationFlag = 2;
                            Message = "Place of Supply Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        else
                        {
                            // Place of supply must equal the Code of an entry in
                            // SharedLists.StateCodeList; the string comparison is exact, so
                            // surrounding spaces or a different case fail.
                            if (SharedLists.StateCodeList.Where(x => x.Code == item.PlaceOfSupply).Count() == 0)
                            {
                                flag = false;
                                item.ctlUploadFlag = "V";
                                item.PlaceOfSupplyValidationFlag = 2;
                                Message = "Invalid Place of Supply or Not Given. ";
                                item.ErrorMessage = item.ErrorMessage + Message;
                                AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                            }
                        }
                        #endregion
                        #region Reverse Charge
                        // Only presence is checked; any non-empty value passes.
                        if (string.IsNullOrEmpty(item.ReverseCharge))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.ReverseChargeValidationFlag = 2;
                            Message = "Reverse Charge Applicable Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                        #region Invoice Type
                        // As with reverse charge, any non-empty invoice type passes.
                        if (string.IsNullOrEmpty(item.InvoiceType))
                        {
                            flag = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceTypeValidationFlag = 2;
                            Message = "Invoice Type Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + Message;
                            AddErrorToValidationErrorList("CDNRA", item.CGSTIN, item.NoteNum, "", Message);
                        }
                        #endregion
                    }
                    // Reached once after all rows; a failure in any row, not just the last one,
                    // takes this branch.
                    if (flag == false)
                    {
                        TabCDNRA.Foreground = Brushes.Red;
                        // The combined CDNR/CDNRA tab is coloured red as well as the CDNRA tab.
                        TabCDNROrCDNRA.Foreground = Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        // Any existing grouping is replaced by a single grouping on ctlUploadFlag,
                        // which separates failed "V" rows from the rest, with groups collapsed.
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group grp = null;
                        // The last group is taken and expanded; with groups in ascending key order
                        // this is the "V" group, since "V" sorts after "" and "U". Groups is
                        // indexed directly, which needs at least one group; that holds here
                        // because at least one row failed.
                        grp = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfcdnainv.ExpandGroup(grp);
                        // The early return leaves the tab red until a later run passes every row.
                        return;
                    }
                    else
                    {
                        // With no failure, the grouping is removed so the grid shows plain rows
                        // again.
                        TabCDNRA.Foreground = Brushes.Black;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the progress panel and not rethrown, so callers awaiting
                // this method see it complete normally. Rows after the one that threw keep their
                // old state; a FilingPeriod shorter than six characters is one such case, since
                // Substring then throws.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
