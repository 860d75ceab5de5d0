/*
 * Validates the rows of two ITC-04 job-work grids, the job-worker-to-manufacturer list and its
 * Table 5A list, before upload. Each method walks its collection and skips rows whose
 * ctlUploadFlag is "U". It clears every per-column validation flag on the remaining rows, then
 * runs field checks. A failed check sets the column flag to 2, marks the row "V", appends to the
 * row's ErrorMessage and adds an entry to the shared validation error list. If any row fails, the
 * tab header turns red and the grid is grouped by ctlUploadFlag; otherwise grouping is cleared.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using Group = Syncfusion.Data.Group;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GST ITC04 UI.
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Checks each job-worker-to-manufacturer row not already flagged "U". It reports failure
        /// through the tab colour and grid grouping rather than a return value. Rows are reset
        /// first, so running it again after edits recomputes every flag and message from scratch.
        /// </summary>
        public async Task ValidateJWToMfg()
        {
            try
            {
                // The short delay yields before the loop starts, so the caller's progress display
                // can render before the checks run.
                await Task.Delay(100);
                // Stays true only if no visited row trips any check; a single failure anywhere
                // turns the tab red.
                bool blnValid = true;
                // With a null or empty collection, no row is reset and the tab colour and grouping
                // are left as they were.
                if (DataSource?.JobWorkertoManufacture?.Count > 0)
                {
                    // Counts only the rows actually visited, so the progress figures exclude rows
                    // skipped for flag "U".
                    int CurrentRecord = 0;
                    // Rows already flagged "U" are left untouched: their flags, messages and
                    // grouping value keep whatever an earlier step set.
                    foreach (var item in DataSource?.JobWorkertoManufacture.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strValidationMessage = "";
                        CurrentRecord++;
                        strValidationMessage = "";

                        // Flags use 0 for unchecked, 1 for passed and 2 for failed. Resetting them
                        // all to 0 clears marks left by an earlier run before the checks below set
                        // them again.
                        item.ActionFlagValidationFlag = 0;
                        item.CTINValidationFlag = 0;
                        item.GoodsDescriptionValidationFlag = 0;
                        item.InvoiceDateValidationFlag = 0;
                        item.InvoiceNumValidationFlag = 0;
                        item.JobWorkerChallanDateValidationFlag = 0;
                        item.JobWorkerChallanNumValidationFlag = 0;
                        item.JobWorkerCTINValidationFlag = 0;
                        item.JobWorkerStateCodeValidationFlag = 0;
                        item.NatureofTransactionValidationFlag = 0;
                        item.OriginalChallanDateValidationFlag = 0;
                        item.OriginalChallanNumValidationFlag = 0;
                        item.QuantityValidationFlag = 0;
                        item.StateCodeValidationFlag = 0;
                        item.TaxableValueValidationFlag = 0;
                        item.UnitofMeasureValidationFlag = 0;

                        item.ErrorMessage = "";
                        // Clearing the upload flag puts the row back into the blank group; any
                        // check below that fails sets it to "V".
                        item.ctlUploadFlag = "";
                        // In a view mode whose name contains "Save", the action flag is blanked on
                        // every validated row.
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";

                        #region CTIN
                        // The GSTIN checks run only when CTIN is filled. A blank CTIN falls
                        // through to the combined CTIN/state code check further down, and in that
                        // case JobWorkerCTIN is not checked at all.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                            // Comparing with the manufacturer's own GSTIN marks the row failed
                            // when the filer names itself in this column.
                            if (item.CTIN == GSTIN)
                            {
                                item.CTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strValidationMessage = "Job Worker GSTIN can not be same as Manufacturer GSTIN. ";
                            }
                            // The check-digit validation runs on the trimmed value, so surrounding
                            // spaces do not by themselves fail it.
                            if (GSTINValidator.validGstinWithCheckDigit(item.CTIN.ToString().Trim()))
                            {
                                item.CTINValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.CTINValidationFlag = 2;
                                strValidationMessage += "Invalid Job Worker GSTIN. ";
                            }

                            // JobWorkerCTIN gets the same pair of checks as CTIN, with its own
                            // flag. A null JobWorkerCTIN is turned into an empty string before
                            // validation, so the validator always receives a string.
                            if (item.JobWorkerCTIN == GSTIN)
                            {
                                item.JobWorkerCTINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strValidationMessage = "Job Worker GSTIN can not be same as Manufacturer GSTIN. ";
                            }

                            if (GSTINValidator.validGstinWithCheckDigit((item.JobWorkerCTIN ?? "").ToString().Trim()))
                            {
                                item.JobWorkerCTINValidationFlag = 1;
                            }
                            else
                            {
                                item.ctlUploadFlag = "V";
                                item.JobWorkerCTINValidationFlag = 2;
                                strValidationMessage += "Invalid Job Worker GSTIN. ";
                            }
                        }

                        // At this point "V" can only come from the CTIN checks, because the flag
                        // was cleared above. The messages collected there are appended to
                        // ErrorMessage together and reported as one error-list entry, keyed by
                        // CTIN, original challan number and job worker state code.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage += strValidationMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        #endregion

                        #region Original Challan No
                        // Counts rows across the whole collection, including rows flagged "U",
                        // that share this row's CTIN and original challan number. The row itself
                        // is counted, so a count above 1 means a repeat. Example: two rows with
                        // the same CTIN and challan "CH1" each give 2, and both are flagged as the
                        // loop reaches them.
                        int count = (int)(DataSource?.JobWorkertoManufacture?.Where(x => x.CTIN == item.CTIN && x.OriginalChallanNum == item.OriginalChallanNum).Count());
                        if (count > 1)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanNumValidationFlag = 2;
                            strValidationMessage = "Duplicate Original Challan No. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }

                        // The original challan date is mandatory in this table. Unlike Table 5A, a
                        // missing date fails even when the challan number is blank too.
                        if (item.OriginalChallanDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanDateValidationFlag = 2;
                            strValidationMessage = "Original Challan Date Not Given. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }

                        // A blank original challan number fails outright. A filled one must use
                        // only letters, digits, '-' and '/' and be at most 16 characters. Example:
                        // "AB/12-3" passes, "AB 12" fails for the space, and a 17-character value
                        // fails on length.
                        if (string.IsNullOrEmpty(item.OriginalChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanNumValidationFlag = 2;
                            strValidationMessage = "Original Challan No. Not Given. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        else
                        {
                            if (!Shared.checkPattern(item.OriginalChallanNum, @"^[a-zA-Z0-9-/]+$") || item.OriginalChallanNum.Length > 16)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalChallanNumValidationFlag = 2;
                                strValidationMessage = "Invalid Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                            }
                        }

                        // The job worker challan number is optional here, so only a filled value
                        // is checked, against the same character set and 16-character limit.
                        if (!string.IsNullOrEmpty(item.JobWorkerChallanNum))
                        {
                            if (!Shared.checkPattern(item.JobWorkerChallanNum, @"^[a-zA-Z0-9-/]+$") || item.JobWorkerChallanNum.Length > 16)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.JobWorkerChallanNumValidationFlag = 2;
                                strValidationMessage = "Invalid Job Worker Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                            }
                        }

                        // The row needs either a CTIN or a StateCode; when both are blank the row
                        // fails and both columns are marked failed.
                        if (string.IsNullOrEmpty(item.CTIN) && string.IsNullOrEmpty(item.StateCode))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.StateCodeValidationFlag = 2;
                            item.CTINValidationFlag = 2;
                            strValidationMessage = "GSTIN of Job Worker and State Code of Job Worker both can not be blank. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        // Goods description only has to be present; no content or length rule is
                        // applied.
                        if (string.IsNullOrEmpty(item.GoodsDescription))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.GoodsDescriptionValidationFlag = 2;
                            strValidationMessage = "Description of Goods Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        // The UQC must be present and must equal a Code in SharedLists.UQCList.
                        // The match is exact, so a difference in case or spacing fails.
                        if (string.IsNullOrEmpty(item.UnitofMeasure))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.UnitofMeasureValidationFlag = 2;
                            strValidationMessage = "Unique Quantity Code [UQC] Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        else
                        {
                            if (SharedLists.UQCList.Where(x => x.Code == item.UnitofMeasure)?.Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.UnitofMeasureValidationFlag = 2;
                                strValidationMessage = "Invalid Unique Quantity Code [UQC]. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                            }
                        }
                        // Nature of transaction is likewise required and must equal a Code in
                        // Itc04Lists.NatureofTransactionLists.
                        if (string.IsNullOrEmpty(item.NatureofTransaction))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.NatureofTransactionValidationFlag = 2;
                            strValidationMessage = "Nature of Transaction Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                        }
                        else
                        {
                            if (Itc04Lists.NatureofTransactionLists.Where(x => x.Code == item.NatureofTransaction)?.Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.NatureofTransactionValidationFlag = 2;
                                strValidationMessage = "Invalid Nature of Transaction. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("JW_to_Mfg", item.CTIN, item.OriginalChallanNum, item.JobWorkerStateCode, strValidationMessage, "", "");
                            }
                        }
                        // On every 100th visited row, for example 100, 200 or 300, the progress
                        // text is updated and a short delay is awaited so the UI can repaint
                        // during long lists.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating JW_to_Mfg... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                        #endregion

                    }
                    // After the loop, any failure switches the grid to grouping by ctlUploadFlag,
                    // which splits rows into "V", blank and any skipped "U" groups.
                    if (!blnValid)
                    {
                        tabjwtomfg.Foreground = System.Windows.Media.Brushes.Red;
                        sfjwtomfd.ShowGroupDropArea = true;
                        // With automatic expansion off, only the group expanded below opens; the
                        // others stay collapsed.
                        sfjwtomfd.AutoExpandGroups = false;

                        // Clearing first stops a new ctlUploadFlag grouping from stacking on one
                        // left by an earlier run.
                        sfjwtomfd.GroupColumnDescriptions.Clear();
                        sfjwtomfd.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        // Picks the last group in the grid's view and expands it. This relies on
                        // the view holding at least one group once the grouping has been added.
                        g = (sfjwtomfd.View.Groups[(sfjwtomfd.View.Groups.Count - 1)] as Group);
                        sfjwtomfd.ExpandGroup(g);
                    }
                    else
                    {
                        // A clean pass restores the black header and removes grouping, so the grid
                        // shows a flat list again.
                        tabjwtomfg.Foreground = System.Windows.Media.Brushes.Black;
                        sfjwtomfd.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops validation of the remaining rows and is passed to the logger
                // along with the progress panel. The tab colour and grouping are then not updated.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs the same reset, check and report cycle over the Table 5A rows, with rules suited to
        /// that table. Challan numbers and dates must come in pairs, and the error-list key depends
        /// on which challan number is present.
        /// </summary>
        public async Task ValidateTable5A()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                if (DataSource?.JobWorkertoManufacture_Table5A?.Count > 0)
                {
                    int CurrentRecord = 0;
                    // As in the other table, rows flagged "U" are skipped and keep their earlier
                    // state.
                    foreach (var item in DataSource?.JobWorkertoManufacture_Table5A.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strValidationMessage = "";
                        CurrentRecord++;
                        strValidationMessage = "";

                        // Table 5A has its own set of flags, including nature of job done, and no
                        // invoice, job worker GSTIN or transaction flags to reset.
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
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";

                        #region Original Challan No
                        // Dates and numbers are checked as pairs: a number without a date fails, a
                        // date without a number fails, and both blank passes. Example: number
                        // "CH1" with no date fails here, while no number with a date fails in the
                        // block below.
                        if (item.OriginalChallanDate == null && !string.IsNullOrEmpty(item.OriginalChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.OriginalChallanDateValidationFlag = 2;
                            strValidationMessage = "Original Challan Date Not Given. ";
                            item.ErrorMessage += strValidationMessage;
                            // Original-challan errors are keyed with an "Org-" prefix, so "CH1"
                            // becomes "Org-CH1". This keeps them apart from entries keyed by a job
                            // worker challan number.
                            AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        if (item.JobWorkerChallanDate == null && !string.IsNullOrEmpty(item.JobWorkerChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.JobWorkerChallanDateValidationFlag = 2;
                            strValidationMessage = "Jobworker Challan Date Not Given. ";
                            item.ErrorMessage += strValidationMessage;
                            // Job worker challan errors are keyed by the plain job worker challan
                            // number, with no prefix.
                            AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        if (string.IsNullOrEmpty(item.OriginalChallanNum))
                        {
                            if (item.OriginalChallanDate != null)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalChallanNumValidationFlag = 2;
                                strValidationMessage = "Original Challan No. Not Given. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                            }
                        }
                        else
                        {
                            // A filled original challan number must meet the same character set
                            // and 16-character limit as in the job-worker-to-manufacturer table.
                            if (!Shared.checkPattern(item.OriginalChallanNum, @"^[a-zA-Z0-9-/]+$") || item.OriginalChallanNum.Length > 16)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.OriginalChallanNumValidationFlag = 2;
                                strValidationMessage = "Invalid Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                            }
                        }
                        // The job worker challan number follows the same pairing and format rules
                        // as the original one.
                        if (string.IsNullOrEmpty(item.JobWorkerChallanNum))
                        {
                            if (item.JobWorkerChallanDate != null)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.JobWorkerChallanNumValidationFlag = 2;
                                strValidationMessage = "Jobworker Challan No. Not Given. ";
                                item.ErrorMessage += strValidationMessage;
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.JobWorkerChallanNum))
                            {
                                if (!Shared.checkPattern(item.JobWorkerChallanNum, @"^[a-zA-Z0-9-/]+$") || item.JobWorkerChallanNum.Length > 16)
                                {
                                    blnValid = false;
                                    item.ctlUploadFlag = "V";
                                    item.JobWorkerChallanNumValidationFlag = 2;
                                    strValidationMessage = "Invalid Job Worker Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                    item.ErrorMessage += strValidationMessage;
                                    AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                                }
                            }
                        }
                        // This table has no duplicate-challan check. The remaining checks cover
                        // CTIN or state code, goods description, UQC and nature of job done.
                        if (string.IsNullOrEmpty(item.CTIN) && string.IsNullOrEmpty(item.StateCode))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.StateCodeValidationFlag = 2;
                            item.CTINValidationFlag = 2;
                            strValidationMessage = "GSTIN of Job Worker and State Code of Job Worker both can not be blank. ";
                            item.ErrorMessage += strValidationMessage;
                            // For these row-level checks, the key is the original challan number
                            // prefixed "Org-" when that number is present, and the job worker
                            // challan number otherwise. Example: with the original number blank
                            // and the job worker number "JW9", the key is "JW9".
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                            else
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        if (string.IsNullOrEmpty(item.GoodsDescription))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.GoodsDescriptionValidationFlag = 2;
                            strValidationMessage = "Description of Goods Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                            else
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        if (string.IsNullOrEmpty(item.UnitofMeasure))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.UnitofMeasureValidationFlag = 2;
                            strValidationMessage = "Unique Quantity Code [UQC] Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                            else
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        else
                        {
                            // The UQC lookup is the same exact match against SharedLists.UQCList
                            // used for the other table.
                            if (SharedLists.UQCList.Where(x => x.Code == item.UnitofMeasure)?.Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.UnitofMeasureValidationFlag = 2;
                                strValidationMessage = "Invalid Unique Quantity Code [UQC]. ";
                                item.ErrorMessage += strValidationMessage;
                                if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                    AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                                else
                                    AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                            }
                        }
                        // Nature of job done only has to be non-empty; unlike nature of
                        // transaction, it is not matched against any list.
                        if (string.IsNullOrEmpty(item.NatureOfJobDone))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.NatureOfJobDoneValidationFlag = 2;
                            strValidationMessage = "Nature of Job Done Not given. ";
                            item.ErrorMessage += strValidationMessage;
                            if (string.IsNullOrEmpty(item.OriginalChallanNum))
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, item.JobWorkerChallanNum, item.StateCode, strValidationMessage, "", "");
                            else
                                AddErrorToValidationErrorList("5A_Rec_JW", item.CTIN, "Org-" + item.OriginalChallanNum, item.StateCode, strValidationMessage, "", "");
                        }
                        // Progress for this table is reported under the "5A_Rec_JW" label every
                        // 100 visited rows.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating 5A_Rec_JW... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                        #endregion

                    }
                    // The failure display mirrors the other table, using this table's tab header
                    // and grid.
                    if (!blnValid)
                    {
                        tabTable5A.Foreground = System.Windows.Media.Brushes.Red;
                        sfTable5A.ShowGroupDropArea = true;
                        sfTable5A.AutoExpandGroups = false;

                        sfTable5A.GroupColumnDescriptions.Clear();
                        sfTable5A.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group g = null;
                        g = (sfTable5A.View.Groups[(sfTable5A.View.Groups.Count - 1)] as Group);
                        // As above, the last group in the view is expanded while the rest stay
                        // collapsed.
                        sfTable5A.ExpandGroup(g);
                    }
                    else
                    {
                        tabTable5A.Foreground = System.Windows.Media.Brushes.Black;
                        sfTable5A.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the pass early and is logged, and the tab and grouping are
                // left unchanged.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
