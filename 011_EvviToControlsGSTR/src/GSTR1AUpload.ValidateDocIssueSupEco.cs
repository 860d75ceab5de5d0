/*
 * Checks the rows of four return tables before upload: the documents-issued list and three
 * supplier e-commerce operator tables. Each method walks its collection in DataSource, skips rows
 * whose ctlUploadFlag is "U", clears earlier results and re-checks the fields. A failing row gets
 * ctlUploadFlag "V", a field flag of 2 and an appended ErrorMessage, and is reported through
 * AddErrorToValidationErrorList. If any row fails, the table's tab turns red and its grid is
 * grouped by ctlUploadFlag, with the last group expanded. The methods share DataSource, GSTIN and
 * ProgressPanel but do not depend on one another's results.
 */
using GenerateUDIN;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary> Interaction logic for GSTR1AUpload.xaml </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Validates DocIssued rows for a non-zero DocumentNo and for from and to serial numbers
        /// that are present and match the allowed character set. Results are written into each row,
        /// so the grid shows them after it rebinds.
        /// </summary>
        public async Task ValidateDocIssue()
        {
            try
            {
                // Awaiting a short delay hands control back to the dispatcher before the loop
                // starts, so pending UI work such as the progress panel can render.
                await Task.Delay(100);
                bool blnValid = true;
                TabDoc.Foreground = Brushes.Black;

                // A null or empty DocIssued list skips everything, so the tab stays black and any
                // grouping from an earlier run is left as it was.
                if (DataSource?.DocIssued?.Count > 0)
                {
                    // Rows flagged "U" are left alone. Every other row, including those marked "V"
                    // by an earlier pass, is reset and re-checked, so fixed rows drop their
                    // errors.
                    foreach (var item in DataSource.DocIssued.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strRetVal = "";
                        // All flags and the message are cleared first, because each check below
                        // only appends or sets to 2 and never clears.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.DocumentNoValidationFlag = 0;
                        item.FromSerailNoValidationFlag = 0;
                        item.SerialNoValidationFlag = 0;
                        item.ToSerialNoValidationFlag = 0;
                        item.ctlUploadFlag = "";
                        // In any view mode whose name contains "Save", the row's ActionFlag is
                        // cleared on every pass.
                        if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }

                        // Each check below appends its own text, so one row can gather several
                        // messages. A zero DocumentNo plus an empty From serial gives both texts
                        // in one ErrorMessage.
                        if (item.DocumentNo == 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.DocumentNoValidationFlag = 2;
                            strRetVal = "Invalid Document No or Not provided. Reselect it from the Dropdown List provided. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;

                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", strRetVal);
                        }

                        // An empty value gets the "Not Given" text. Otherwise the value must
                        // consist only of letters, digits, '-' or '/': "INV/001-A" passes, while
                        // "INV 01" fails because of the space.
                        if (string.IsNullOrEmpty(item.FromSerailNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.FromSerailNoValidationFlag = 2;
                            strRetVal = "From Sr. No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;

                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", strRetVal);
                        }
                        else if (!Shared.checkPattern(item.FromSerailNo, "^[a-zA-Z0-9-/]+$"))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.FromSerailNoValidationFlag = 2;
                            strRetVal = "Invalid From Sr. No.. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;

                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", strRetVal);
                        }

                        // The To serial uses the same two-stage check as the From serial. The two
                        // serials are not compared with each other.
                        if (string.IsNullOrEmpty(item.ToSerialNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ToSerialNoValidationFlag = 2;
                            strRetVal = "To Sr. No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;

                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", strRetVal);
                        }
                        else if (!Shared.checkPattern(item.ToSerialNo, "^[a-zA-Z0-9-/]+$"))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ToSerialNoValidationFlag = 2;
                            strRetVal = "Invalid To Sr. No. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;

                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", strRetVal);
                        }
                    }

                    // blnValid is false if at least one checked row failed. It is never reset
                    // inside the loop.
                    if (!blnValid)
                    {
                        TabDoc.Foreground = Brushes.Red;

                        // The grid is regrouped on ctlUploadFlag so failing rows collect together.
                        // AutoExpandGroups is turned off so only the group expanded below opens.
                        sfDocIssue.ShowGroupDropArea = true;
                        sfDocIssue.AutoExpandGroups = false;
                        sfDocIssue.GroupColumnDescriptions.Clear();

                        sfDocIssue.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group Group = null;

                        // The last group of the collection view is picked after grouping.
                        // Groups.Count must be at least one here, which holds because at least one
                        // row was marked "V".
                        Group = ((System.ComponentModel.ICollectionView)sfDocIssue.View).Groups[((System.ComponentModel.ICollectionView)sfDocIssue.View).Groups.Count - 1] as Syncfusion.Data.Group;

                        sfDocIssue.ExpandGroup(Group);

                        return;
                    }
                    else
                    {
                        // On a clean pass the grouping is removed, returning the grid to a flat
                        // list after an earlier failed run.
                        TabDoc.Foreground = Brushes.Black;
                        sfDocIssue.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged through ProgressPanel and swallowed, so an awaiting caller
                // sees normal completion even when validation stopped partway.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Validates SupEcoSec52Detail rows: the operator GSTIN (ETIN) must be present, must differ
        /// from the filer's GSTIN and must pass the check-digit test, and SupplierVal must not be
        /// negative. It reports progress every hundred rows.
        /// </summary>
        public async Task ValidateSupecoCollectTaxSec52()
        {
            try
            {
                // Yields to the dispatcher so the UI can refresh before a possibly long loop.
                await Task.Delay(100);

                bool blnValid = true;

                // RecordCount counts every row, including "U" rows, and only gates the loop.
                // CurrentRecord counts just the rows actually checked.
                int RecordCount = DataSource?.SupEcoSec52Detail?.Count ?? 0;
                int CurrentRecord = 0;

                tabSupecoCollectTaxSec52.Foreground = Brushes.Black;

                // Unlike ValidateDocIssue, old grouping is cleared up front, so a pass where every
                // row is "U" still leaves an ungrouped grid.
                if (sfSupEcoSec52.GroupColumnDescriptions != null && sfSupEcoSec52.GroupColumnDescriptions.Count > 0) { sfSupEcoSec52.GroupColumnDescriptions.Clear(); }

                if (RecordCount > 0)
                {
                    // RecordCount > 0 guarantees the collection exists, so the null-conditional
                    // chain here yields a sequence rather than null.
                    foreach (var item in DataSource?.SupEcoSec52Detail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strRetVal = "";

                        CurrentRecord++;

                        strRetVal = "";

                        // A flag of 1 means the ETIN already passed the check-digit test, so it is
                        // kept to skip re-running the validator. The amount flags are reset even
                        // though only SupplierVal is checked here.
                        if (item.ETINValidationFlag != 1) { item.ETINValidationFlag = 0; }
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;

                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }

                        // A null or empty ETIN fails outright with "Invalid GSTIN." and never
                        // reaches the comparison or the check-digit call.
                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            // The comparison is exact and untrimmed, so an ETIN with surrounding
                            // spaces does not match GSTIN here.
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strRetVal = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }

                            // strRetVal is assigned, not appended, so when the check digit also
                            // fails, "Invalid GSTIN." replaces the same-as-supplier text and only
                            // one ETIN message is kept.
                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()))
                                { item.ETINValidationFlag = 1; }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    strRetVal = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else { item.ctlUploadFlag = "V"; item.ETINValidationFlag = 2; strRetVal = "Invalid GSTIN. "; }

                        // All ETIN outcomes are reported once, after both ETIN checks, with the
                        // ETIN as the error key.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcoSec52Detail", item.ETIN, "", "", strRetVal);
                        }

                        // Only negative values fail. Zero passes, and a null SupplierVal is
                        // treated as 0.00 and also passes. A row can fail both checks and then
                        // carries two messages.
                        if ((item?.SupplierVal ?? 0.00) < 0.00)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            strRetVal = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            AddErrorToValidationErrorList("EcoSec52Detail", item.ETIN, "", "", strRetVal);
                        }

                        // With 250 checked rows, the text updates at 100 and 200. The 50 ms await
                        // after each update lets the panel repaint during the loop.
                        if (CurrentRecord % 100 == 0) { ProgressPanel.progressText = "Validating EcoSec52Detail... " + CurrentRecord.ToString() + " Done."; await Task.Delay(50); }
                    }

                    // The failure layout matches ValidateDocIssue, but the grid and tab here are
                    // the ones for this table.
                    if (!blnValid)
                    {
                        // Both parent tabs are only ever set red in these three e-commerce methods
                        // and are never reset to black here. One failing table therefore keeps the
                        // parents red even if a sibling table later passes.
                        TabSUPECOorSUBECOA.Foreground = Brushes.Red; TabSUPECO.Foreground = Brushes.Red; tabSupecoCollectTaxSec52.Foreground = Brushes.Red;

                        sfSupEcoSec52.ShowGroupDropArea = true;
                        sfSupEcoSec52.AutoExpandGroups = false;
                        sfSupEcoSec52.GroupColumnDescriptions.Clear();

                        sfSupEcoSec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group Group = null;

                        // The last view group is expanded. It exists because at least one row was
                        // marked "V" before grouping.
                        Group = ((System.ComponentModel.ICollectionView)sfSupEcoSec52.View).Groups[((System.ComponentModel.ICollectionView)sfSupEcoSec52.View).Groups.Count - 1] as Syncfusion.Data.Group;
                        sfSupEcoSec52.ExpandGroup(Group);

                        return;
                    }
                    else
                    {
                        // Only this table's own tab is reset. The parent tabs keep whatever colour
                        // an earlier failure gave them.
                        tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                        sfSupEcoSec52.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so rows processed before the failure keep their
                // new flags while later rows keep their old state.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Applies the same ETIN and SupplierVal rules as ValidateSupecoCollectTaxSec52 to
        /// SupEcoSec9Of5Detail. It uses its own grid and sub-tab and the section name
        /// "EcoSec9Of5Detail".
        /// </summary>
        public async Task ValidateSupecoPayTaxSec9Of5()
        {
            try
            {
                await Task.Delay(100);

                bool blnValid = true;

                // Zero rows in the collection, or no collection, skips validation, leaving the
                // sub-tab black and the grid ungrouped.
                int RecordCount = DataSource?.SupEcoSec9Of5Detail?.Count ?? 0;
                int CurrentRecord = 0;

                tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;

                if (sfSupEcoSec9Of5.GroupColumnDescriptions != null && sfSupEcoSec9Of5.GroupColumnDescriptions.Count > 0) { sfSupEcoSec9Of5.GroupColumnDescriptions.Clear(); }

                if (RecordCount > 0)
                {
                    foreach (var item in DataSource?.SupEcoSec9Of5Detail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strRetVal = "";

                        CurrentRecord++;

                        strRetVal = "";

                        // A previously confirmed ETIN (flag 1) keeps its flag, but it is still
                        // compared with GSTIN below and can be set back to 2 there.
                        if (item.ETINValidationFlag != 1) { item.ETINValidationFlag = 0; }
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;

                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }

                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strRetVal = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }

                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()))
                                { item.ETINValidationFlag = 1; }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    strRetVal = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else { item.ctlUploadFlag = "V"; item.ETINValidationFlag = 2; strRetVal = "Invalid GSTIN. "; }

                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            blnValid = false;
                            // The section name passed here is the one error-list entries for this
                            // table are filed under.
                            AddErrorToValidationErrorList("EcoSec9Of5Detail", item.ETIN, "", "", strRetVal);
                        }

                        // Negative values fail, while zero and null pass.
                        if ((item?.SupplierVal ?? 0.00) < 0.00)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            strRetVal = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            AddErrorToValidationErrorList("EcoSec9Of5Detail", item.ETIN, "", "", strRetVal);
                        }

                        // The progress text counts only rows not flagged "U", so it can stay below
                        // the collection's total count.
                        if (CurrentRecord % 100 == 0) { ProgressPanel.progressText = "Validating EcoSec9Of5Detail... " + CurrentRecord.ToString() + " Done."; await Task.Delay(50); }
                    }

                    if (!blnValid)
                    {
                        // Marks the two parent tabs and this table's sub-tab red. The parent tabs
                        // are never turned black again in this method.
                        TabSUPECOorSUBECOA.Foreground = Brushes.Red; TabSUPECO.Foreground = Brushes.Red; tabSupecoPayTaxSec9Of5.Foreground = Brushes.Red;

                        sfSupEcoSec9Of5.ShowGroupDropArea = true;
                        sfSupEcoSec9Of5.AutoExpandGroups = false;
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();

                        sfSupEcoSec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group Group = null;

                        Group = ((System.ComponentModel.ICollectionView)sfSupEcoSec9Of5.View).Groups[((System.ComponentModel.ICollectionView)sfSupEcoSec9Of5.View).Groups.Count - 1] as Syncfusion.Data.Group;

                        sfSupEcoSec9Of5.ExpandGroup(Group);

                        return;
                    }
                    else
                    {
                        tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Runs the same ETIN and SupplierVal rules over SupEcoASec52Detail. Failures are filed
        /// under "SupEcoASec52Detail", and the failure path turns TabSUPECOA red instead of
        /// TabSUPECO.
        /// </summary>
        public async Task ValidateSupecoaCollectTaxSec52()
        {
            try
            {
                await Task.Delay(100);

                bool blnValid = true;

                int RecordCount = DataSource?.SupEcoASec52Detail?.Count ?? 0;
                int CurrentRecord = 0;

                tabSupecoaCollectTaxSec52.Foreground = Brushes.Black;

                if (sfSupEcoASec52.GroupColumnDescriptions != null && sfSupEcoASec52.GroupColumnDescriptions.Count > 0) { sfSupEcoASec52.GroupColumnDescriptions.Clear(); }

                if (RecordCount > 0)
                {
                    // Rows still flagged "U" are excluded. Every other row, including rows that
                    // failed last time, has its state rebuilt from scratch.
                    foreach (var item in DataSource?.SupEcoASec52Detail?.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string strRetVal = "";

                        CurrentRecord++;

                        strRetVal = "";

                        if (item.ETINValidationFlag != 1) { item.ETINValidationFlag = 0; }
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;

                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save")) { item.ActionFlag = ""; }

                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                strRetVal = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }

                            // This check runs both for a new ETIN and for one just set to 2 by the
                            // GSTIN comparison above.
                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()))
                                { item.ETINValidationFlag = 1; }
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    strRetVal = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else { item.ctlUploadFlag = "V"; item.ETINValidationFlag = 2; strRetVal = "Invalid GSTIN. "; }

                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            blnValid = false;
                            // The ETIN text is filed once per row, even when the GSTIN comparison
                            // and the check-digit test both fail.
                            AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", strRetVal);
                        }

                        // As in the other tables, only a value below zero is rejected, so 0.00 and
                        // null are accepted.
                        if ((item?.SupplierVal ?? 0.00) < 0.00)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            strRetVal = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + strRetVal;
                            AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", strRetVal);
                        }

                        // The dispatcher gets a short pause after every hundredth checked row so
                        // the updated progress text appears.
                        if (CurrentRecord % 100 == 0) { ProgressPanel.progressText = "Validating SupEcoASec52Detail... " + CurrentRecord.ToString() + " Done."; await Task.Delay(50); }
                    }

                    if (!blnValid)
                    {
                        // The amendment tab and the shared parent tab turn red. They stay red
                        // until something else resets their colour.
                        TabSUPECOorSUBECOA.Foreground = Brushes.Red; TabSUPECOA.Foreground = Brushes.Red; tabSupecoaCollectTaxSec52.Foreground = Brushes.Red;

                        sfSupEcoASec52.ShowGroupDropArea = true;
                        sfSupEcoASec52.AutoExpandGroups = false;
                        sfSupEcoASec52.GroupColumnDescriptions.Clear();

                        sfSupEcoASec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group Group = null;

                        Group = ((System.ComponentModel.ICollectionView)sfSupEcoASec52.View).Groups[((System.ComponentModel.ICollectionView)sfSupEcoASec52.View).Groups.Count - 1] as Syncfusion.Data.Group;

                        sfSupEcoASec52.ExpandGroup(Group);

                        return;
                    }
                    else
                    {
                        tabSupecoaCollectTaxSec52.Foreground = Brushes.Black;
                        sfSupEcoASec52.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged against ProgressPanel and not rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
