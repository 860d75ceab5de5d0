/*
 * Validates the rows of the two job-worker tables, 5B and 5C, and files the ITC-04 return. Each
 * validation pass revisits every row not flagged "U", resets its flags, then runs paired
 * date/number, format, GSTIN/state, description, UQC and nature-of-job checks. A failing row gets
 * flag 2 on the field, an appended ErrorMessage and ctlUploadFlag "V", and an ErrorModel entry is
 * added through AddErrorToValidationErrorList, which numbers entries from the shared ErrorSNo
 * counter. After each pass the matching tab header is coloured and the grid is grouped by
 * ctlUploadFlag, or ungrouped when every row passed. Filing fetches the summary payload, submits
 * it back for filing and records the acknowledgement number and status.
 */
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static EvviTo.Controls.Shared;


namespace EvviTo.Controls.GSTR
{
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Works through Table5B in place. Exceptions are logged and not rethrown, so the task
        /// always completes, and rows visited before a failure keep their new flags.
        /// </summary>
        public async Task ValidateTable5B()
        {
            try
            {               
                // Awaiting here returns control to the caller before the loop begins; the loop
                // repeats this every 100 rows.
                await Task.Delay(100);
                // Stays true only if no visited row fails any check. After the loop it decides
                // between red, grouped styling and black, flat styling.
                bool blnValid = true;
                // Is zero when DataSource or the table is null, so the whole block is skipped and
                // the tab styling is left as it was. The count includes "U" rows and serves only
                // as a gate.
                int RecordCount = DataSource?.JobWorkertoManufacture_Table5B?.Count ?? 0;
                int CurrentRecord = 0;
                if (RecordCount > 0)
                {
                    // Rows flagged "U" are skipped and keep their state. Every other row,
                    // including one left at "V" by an earlier pass, is revalidated from scratch.
                    foreach (var item in DataSource?.JobWorkertoManufacture_Table5B.Where(x => x.ctlUploadFlag != "U"))
                    {
                        // Counts only rows that are visited, so the progress text excludes "U"
                        // rows.
                        CurrentRecord += 1;
                        string strErrorMessage = "";
                        // Every flag returns to 0 and the message is emptied, so a row corrected
                        // since the last pass loses its old marks. Each failing check below sets
                        // its own flag to 2.
                        item.ActionFlagValidationFlag = 0;
                        item.CTINValidationFlag = 0;
                        item.GoodsDescriptionValidationFlag = 0;
                        item.JobWorkerChallanDateValidationFlag = 0;
                        item.JobWorkerChallanNumValidationFlag = 0;
                        item.NatureOfJobDoneValidationFlag = 0;
                        item.OriginalChallanDateValidationFlag = 0;
                        item.OriginalChallanNumValidationFlag = 0;
                        item.QuantityValidationFlag = 0;
                        item.StateCodeValidationFlag = 0;
                        item.UnitofMeasureValidationFlag = 0;
                        item.ErrorMessage = "";
                        // Cleared here and set to "V" by any failing check. The grid is later
                        // grouped by this value.
                        item.ctlUploadFlag = "";
                        // In any view mode whose text contains "Save", the row's ActionFlag is
                        // blanked before validation.
                        if(DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        // Date and number are checked as a pair. A number without a date fails
                        // here, and a date without a number fails two blocks down. Both blank
                        // passes, and both present passes on to the format check.
                        if (item.OriginalChallanDate == null && !string.IsNullOrEmpty(item.OriginalChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanDateValidationFlag = 2;
                            strErrorMessage = "Original Challan Date Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            // The original challan is listed with an "Org-" prefix, so
                            // OriginalChallanNum "AB-7" is recorded as "Org-AB-7".
                            AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                        }
                        if (item.JobWorkerChallanDate == null && !string.IsNullOrEmpty(item.JobWorkerChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.JobWorkerChallanDateValidationFlag = 2;
                            strErrorMessage = "Jobworker Challan Date Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                        }
                        // When the number is missing, the entry below is recorded as just "Org-".
                        // When a number is present, it goes on to the format check in the else
                        // branch.
                        if (string.IsNullOrEmpty(item.OriginalChallanNum) && item.OriginalChallanDate != null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanNumValidationFlag = 2;
                            strErrorMessage = "Original Challan No. Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                        }
                        else
                        {
                            // Allows only letters, digits, '-' and '/', at least one character and
                            // at most 16. For example, "AB/17-001" passes, "AB 17" fails on the
                            // space, and a 17-character value fails on length.
                            if (!string.IsNullOrEmpty(item.OriginalChallanNum) && (!Shared.checkPattern(item.OriginalChallanNum, "^[a-zA-Z0-9-/]+$") || (item.OriginalChallanNum).Length > 16))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalChallanNumValidationFlag = 2;
                                strErrorMessage = "Invalid Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                // Messages accumulate, so one row can carry several errors in
                                // ErrorMessage while the individual flags show which fields
                                // failed.
                                item.ErrorMessage += strErrorMessage;
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // Same pairing rule for the job worker's own challan. Its error entries
                        // use the raw number with no "Org-" prefix.
                        if (string.IsNullOrEmpty(item.JobWorkerChallanNum) && item.JobWorkerChallanDate != null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.JobWorkerChallanNumValidationFlag = 2;
                            strErrorMessage = "Jobworker Challan No. Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.JobWorkerChallanNum))
                            {
                                // Same character set and 16-character limit as the original
                                // challan number.
                                if (!Shared.checkPattern(item.JobWorkerChallanNum, "^[a-zA-Z0-9-/]+$") || (item.JobWorkerChallanNum).Length > 16)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.JobWorkerChallanNumValidationFlag = 2;
                                    strErrorMessage = "Invalid Job Worker Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                    item.ErrorMessage += strErrorMessage;
                                    AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                                }
                            }
                        }
                        // Fails only when both are blank. Either one alone is accepted, and
                        // neither value is checked for format here.
                        if (string.IsNullOrEmpty(item.CTIN) && string.IsNullOrEmpty(item.StateCode))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.StateCodeValidationFlag = 2;
                            item.CTINValidationFlag = 2;
                            strErrorMessage = "GSTIN of Job Worker and State Code of Job Worker both can not be blank. ";
                            item.ErrorMessage += strErrorMessage;
                            // From here on, an entry is keyed by "Org-" plus the original challan
                            // number when one exists, otherwise by the job worker challan number,
                            // which may itself be blank.
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        if (string.IsNullOrEmpty(item.GoodsDescription))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.GoodsDescriptionValidationFlag = 2;
                            strErrorMessage = "Description of Goods Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // A blank code fails here. A non-blank code must equal some Code in
                        // SharedLists.UQCList exactly.
                        if (string.IsNullOrEmpty(item.UnitofMeasure))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.UnitofMeasureValidationFlag = 2;
                            strErrorMessage = "Unique Quantity Code [UQC] Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        else
                        {
                            // The == comparison is case-sensitive, so a lower-case spelling of a
                            // listed code counts as invalid.
                            if (SharedLists.UQCList.Where(x => x.Code == item.UnitofMeasure)?.Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.UnitofMeasureValidationFlag = 2;
                                strErrorMessage = "Invalid Unique Quantity Code [UQC]. ";
                                item.ErrorMessage += strErrorMessage;
                                if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                {
                                    AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                                }
                                else
                                {
                                    AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(item.NatureOfJobDone))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.NatureOfJobDoneValidationFlag = 2;
                            strErrorMessage = "Nature of Job Done Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5B_Sent_JW_To_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // Every 100 visited rows, the progress text is updated and a short await
                        // lets it show. With 250 rows, updates appear at 100 and 200, and the last
                        // 50 are not reported.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating 5B_Sent_JW_To_JW... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // Any failure colours the tab header red and groups the grid by ctlUploadFlag.
                    if (blnValid == false)
                    {
                        tabTable5B.Foreground = Brushes.Red;
                        sfTable5B.ShowGroupDropArea = true;
                        sfTable5B.AutoExpandGroups = false;
                        sfTable5B.GroupColumnDescriptions.Clear();
                        // Grouping separates rows by flag value: "" for passed rows and "V" for
                        // failed rows, plus "U" if such rows are present.
                        sfTable5B.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // The last group is expanded, and AutoExpandGroups false keeps the others
                        // collapsed. In ascending key order "V" falls after "" and "U", so this
                        // opens the failed rows.
                        group = sfTable5B.View.Groups[sfTable5B.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfTable5B.ExpandGroup(group);
                    }
                    else
                    {
                        // A clean pass restores the black header and removes any grouping left by
                        // an earlier failing pass.
                        tabTable5B.Foreground = Brushes.Black;
                        sfTable5B.GroupColumnDescriptions.Clear();
                    }
                }               
            }
            catch (Exception Ex)
            {
                // Logged against the progress panel and swallowed, so callers carry on as if
                // validation finished.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Follows the same flow as ValidateTable5B on Table5C. The invoice number and date take
        /// the place of the job worker challan, and entries use section "5C_Sold_From_JW".
        /// </summary>
        public async Task ValidateTable5C()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                // Zero for a null DataSource or table, which skips the pass and leaves tab styling
                // unchanged.
                int RecordCount = DataSource?.JobWorkertoManufacture_Table5C?.Count ?? 0;
                int CurrentRecord = 0;
                if (RecordCount > 0)
                {
                    // As in 5B, "U" rows are untouched and all other rows are rechecked.
                    foreach (var item in DataSource?.JobWorkertoManufacture_Table5C.Where(x => x.ctlUploadFlag != "U"))
                    {
                        CurrentRecord += 1;
                        string strErrorMessage = "";
                        // The reset clears marks from the previous pass. Here the Invoice flags
                        // take the place of the job worker challan flags.
                        item.ActionFlagValidationFlag = 0;
                        item.CTINValidationFlag = 0;
                        item.GoodsDescriptionValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNoValidationFlag = 0;
                        item.NatureOfJobDoneValidationFlag = 0;
                        item.OriginalChallanDateValidationFlag = 0;
                        item.OriginalChallanNumValidationFlag = 0;
                        item.QuantityValidationFlag = 0;
                        item.StateCodeValidationFlag = 0;
                        item.UnitofMeasureValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        // Blanks ActionFlag in any view mode containing "Save", the same as in 5B.
                        if(DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }
                        // Original challan date and number must both be given or both be blank.
                        // Errors are keyed "Org-" plus the number.
                        if (item.OriginalChallanDate == null && !string.IsNullOrEmpty(item.OriginalChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanDateValidationFlag = 2;
                            strErrorMessage = "Original Challan Date Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                        }
                        // Invoice number and date follow the same pairing rule. Their entries
                        // carry the invoice number without a prefix.
                        if (item.InvoiceDate == null && !string.IsNullOrEmpty(item.InvoiceNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceDateValidationFlag = 2;
                            strErrorMessage = "Invoice Date Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                        }
                        if (string.IsNullOrEmpty(item.OriginalChallanNum) && item.OriginalChallanDate != null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanNumValidationFlag = 2;
                            strErrorMessage = "Original Challan No. Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                        }
                        else
                        {
                            // Same pattern and 16-character limit as in 5B.
                            if (!string.IsNullOrEmpty(item.OriginalChallanNum) && (!Shared.checkPattern(item.OriginalChallanNum, "^[a-zA-Z0-9-/]+$") || (item.OriginalChallanNum).Length > 16))
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalChallanNumValidationFlag = 2;
                                strErrorMessage = "Invalid Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += strErrorMessage;
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // An invoice date with no number fails here; otherwise a present number is
                        // checked for format below.
                        if (string.IsNullOrEmpty(item.InvoiceNo) && item.InvoiceDate != null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.InvoiceNoValidationFlag = 2;
                            strErrorMessage = "Invoice No. Not Given. ";
                            item.ErrorMessage += strErrorMessage;
                            AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.InvoiceNo))
                            {
                                // Invoice numbers follow the same rule as challan numbers:
                                // letters, digits, '-' and '/', at most 16 characters.
                                if (!Shared.checkPattern(item.InvoiceNo, "^[a-zA-Z0-9-/]+$") || (item.InvoiceNo).Length > 16)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.InvoiceNoValidationFlag = 2;
                                    strErrorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                    item.ErrorMessage += strErrorMessage;
                                    AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                                }
                            }
                        }
                        // Fails only when both GSTIN and state code are blank.
                        if (string.IsNullOrEmpty(item.CTIN) && string.IsNullOrEmpty(item.StateCode))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.StateCodeValidationFlag = 2;
                            item.CTINValidationFlag = 2;
                            strErrorMessage = "GSTIN of Job Worker and State Code of Job Worker both can not be blank. ";
                            item.ErrorMessage += strErrorMessage;
                            // When there is no original challan number, the entry falls back to
                            // the invoice number as its key.
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        if (string.IsNullOrEmpty(item.GoodsDescription))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.GoodsDescriptionValidationFlag = 2;
                            strErrorMessage = "Description of Goods Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // A blank code fails outright, and a non-blank code must exactly match a
                        // listed UQC code.
                        if (string.IsNullOrEmpty(item.UnitofMeasure))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.UnitofMeasureValidationFlag = 2;
                            strErrorMessage = "Unique Quantity Code [UQC] Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        else
                        {
                            if (SharedLists.UQCList.Where(x => x.Code == item.UnitofMeasure)?.Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.UnitofMeasureValidationFlag = 2;
                                strErrorMessage = "Invalid Unique Quantity Code [UQC]. ";
                                item.ErrorMessage += strErrorMessage;
                                if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                {
                                    AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                                }
                                else
                                {
                                    AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(item.NatureOfJobDone))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.NatureOfJobDoneValidationFlag = 2;
                            strErrorMessage = "Nature of Job Done Not given. ";
                            item.ErrorMessage += strErrorMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, item.InvoiceNo, item.StateCode, strErrorMessage);
                            }
                            else
                            {
                                AddErrorToValidationErrorList("5C_Sold_From_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strErrorMessage);
                            }
                        }
                        // Progress is reported every 100 visited rows, with the same remainder
                        // behaviour as in 5B.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating 5C_Sold_From_JW... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }

                    }
                    // Uses the same grouping and expand-last-group steps as 5B, on the 5C grid and
                    // tab.
                    if (blnValid == false)
                    {
                        tabTable5C.Foreground = Brushes.Red;
                        sfTable5C.ShowGroupDropArea = true;
                        sfTable5C.AutoExpandGroups = false;
                        sfTable5C.GroupColumnDescriptions.Clear();
                        sfTable5C.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = sfTable5C.View.Groups[sfTable5C.View.Groups.Count - 1] as Syncfusion.Data.Group;
                        sfTable5C.ExpandGroup(group);
                    }
                    else
                    {
                        tabTable5C.Foreground = Brushes.Black;
                        sfTable5C.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so rows already visited keep their updated flags.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Builds one ErrorModel per call and appends it to ValidationErrorList. A null or empty
        /// message adds nothing and does not advance the counter. HSN fields default to empty, and
        /// neither validation pass here supplies them.
        /// </summary>
        public void AddErrorToValidationErrorList(string SectionName, string ErrorGSTIN, string InvNoteNo, string POS, string ValidationError, string HSN = "", string HSNDesc = "")
        {
            if (!string.IsNullOrEmpty(ValidationError))
            {
                Core.SharedModel.ErrorModel ErrMsg = new Core.SharedModel.ErrorModel();
                ErrMsg.GSTIN = ErrorGSTIN;
                ErrMsg.InvNoteNo = InvNoteNo;
                ErrMsg.POS = POS;
                ErrMsg.SectionName = SectionName;
                // Each entry takes the current counter, which then advances. With ErrorSNo at 5,
                // this entry gets SNo 5 and the next gets 6, so numbering runs on across both
                // tables unless reset elsewhere.
                ErrMsg.SNo = ErrorSNo;
                ErrMsg.ValidationError = ValidationError;
                ErrMsg.HSN = HSN;
                ErrMsg.HSNDescription = HSNDesc;
                ValidationErrorList.Add(ErrMsg);
                ErrorSNo += 1;
            }
        }
       
        /// <summary>
        /// As an async void handler, its exceptions cannot reach a caller, so they are caught and
        /// logged here. A filed return is refused, the user must confirm, and the filing result is
        /// raised through FileItc04DataCompleted and stored.
        /// </summary>
        private async void btnItc04Return_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null status counts as not filed, so filing may proceed.
                if (ReturnStatus?.Contains("Return Filed")?? false)
                {
                    MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                    return;
                }

                if (MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC. Do you want to File Return?", "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // The response is passed on to subscribers first. Its RefOrAckNo then becomes
                    // the stored acknowledgement number.
                    API.TxnRespWithRefAck txnResp = await FileItc04SummaryWithPayloadAsync(GstSession, ReturnFilingPeriod);
                    FileItc04DataCompleted?.Invoke(this, txnResp);
                    ReturnAckNo = txnResp.RefOrAckNo;
                    // The status changes only when an acknowledgement number came back. Because
                    // the status then contains "Return Filed", later clicks are stopped by the
                    // first check.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    InProgress = false;
                }
            }
            catch (Exception Ex)
            {
                // Logged through the API logger rather than the database logger used by the
                // validation passes.
                Logger.APIError(Ex, ProgressPanel);
            }
            // Runs after both success and a caught exception, as well as when the user answers No,
            // so the busy state never stays set.
            InProgress = false;
        }

        /// <summary>
        /// Fetches the summary payload for this GSTIN and period, then submits that payload
        /// unchanged for filing with the current sign type, sign ID and EVC OTP.
        /// </summary>
        public async Task<API.TxnRespWithRefAck> FileItc04SummaryWithPayloadAsync(API.APISession ApiSession, string ReturnPeriod)
        {
            string convertedJson = "";
            ProgressPanel.progressText = "Converting Response....";
            API.TxnRespWithPayload txnResp = await API.ITC04API.GetItc04SummaryPayloadAsync(ApiSession, GSTIN, ReturnPeriod, LogUploadDownloadJson);
            // The payload is submitted only if the fetch succeeded and returned content.
            if (txnResp.IsSuccess && !string.IsNullOrEmpty(txnResp.ResponsePayload))
            {
                convertedJson = txnResp.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";
                return await API.ITC04API.FileItc04WithPayloadAsync(ApiSession, ReturnPeriod, convertedJson, SignType, SignID, LogUploadDownloadJson, EVCOTP);
            }
            else
            {
                // Carries over the fetch's success flag and outcome with an empty RefOrAckNo, so
                // the caller does not mark the return filed. A successful fetch with an empty
                // payload therefore comes back with IsSuccess true but no acknowledgement number.
                return new API.TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
            }
        }
        /// <summary>
        /// Whenever a grid's item source is replaced, its ActionFlag column is shown or hidden
        /// according to HideTaxPayerAction. Any exception, such as one from a sender that is not an
        /// SfDataGrid, is logged.
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            try
            {
                if (sender == null)
                    return;

                (sender as SfDataGrid).Columns["ActionFlag"].IsHidden = HideTaxPayerAction;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
