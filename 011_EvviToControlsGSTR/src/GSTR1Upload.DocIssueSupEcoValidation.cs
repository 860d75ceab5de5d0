/*
 * Validates rows in four sections before upload: documents issued, and three e-commerce supplier
 * tables. Each method skips rows whose ctlUploadFlag is "U" and clears the flags and message left
 * by the last run. It then runs field checks and marks each failing row with ctlUploadFlag "V" and
 * a per-field validation flag of 2. Each error is also sent to AddErrorToValidationErrorList under
 * a section key. If any row fails, the section tab turns red and the grid is regrouped by
 * ctlUploadFlag with its last group expanded; otherwise the grid's grouping is removed. All four
 * methods log exceptions through Logger.DBError and do not rethrow them.
 */
using Microsoft.Win32;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Checks each documents-issued row not flagged "U". DocumentNo must be nonzero, and both
        /// serial numbers must be non-empty strings of letters, digits, hyphens or slashes. Every
        /// failure appends its own message, so one row can carry up to three messages and three
        /// error-list entries.
        /// </summary>
        public async Task ValidateDocIssue()
        {
            try
            {
                // Yields once before the UI work; when awaited on a synchronization context, the
                // rest of the method resumes on that context, so the tab and grid writes below
                // stay on the calling thread.
                await Task.Delay(100);
                bool blnValid = true;
                // The tab starts black and turns red only at the end if a row fails, so a clean
                // rerun clears an earlier red state.
                this.TabDoc.Foreground = System.Windows.Media.Brushes.Black;

                // A null DataSource or DocIssued makes this comparison false, so the section is
                // skipped and any grouping from an earlier run stays as it was.
                if (DataSource?.DocIssued?.Count > 0)
                {
                    // Rows flagged "U" are not touched at all and keep their flags and messages
                    // from before.
                    foreach (var item in DataSource?.DocIssued.Where(x => x.ctlUploadFlag != "U"))
                    {
                        string errorMessage = "";
                        // Clears the results of a previous run so the row reflects only this run;
                        // ctlUploadFlag is reset to empty and becomes "V" only when a check below
                        // fails.
                        item.ErrorMessage = "";
                        item.ActionFlagValidationFlag = 0;
                        item.DocumentNoValidationFlag = 0;
                        item.FromSerailNoValidationFlag = 0;
                        item.SerialNoValidationFlag = 0;
                        item.ToSerialNoValidationFlag = 0;
                        item.ctlUploadFlag = "";
                        // When the view mode text contains "Save", ActionFlag is cleared on every
                        // row checked, whether it passes or fails.
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";

                        // A DocumentNo of 0 counts as not chosen; the row is still logged, with
                        // "0" as its document key.
                        if (item.DocumentNo == 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.DocumentNoValidationFlag = 2;
                            errorMessage = "Invalid Document No or Not provided. Reselect it from the Dropdown List provided. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            // Every error in this section goes under the DOCISSUE key, with the
                            // document number as text in the third argument.
                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", errorMessage, "", "", 0);
                        }
                        // A null or empty From serial number fails here; only a non-empty value
                        // reaches the pattern test.
                        if (string.IsNullOrEmpty(item.FromSerailNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.FromSerailNoValidationFlag = 2;
                            errorMessage = "From Sr. No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", errorMessage, "", "", 0);
                        }
                        else if (!Shared.checkPattern(item.FromSerailNo, "^[a-zA-Z0-9-/]+$"))
                        {
                            // The pattern needs one or more ASCII letters, digits, '-' or '/', so
                            // "INV-2/15" passes and "INV 15" fails because of the space.
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.FromSerailNoValidationFlag = 2;
                            errorMessage = "Invalid From Sr. No.. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", errorMessage, "", "", 0);
                        }
                        // Same two-step check as the From number, recorded in
                        // ToSerialNoValidationFlag; From and To are never compared with each
                        // other.
                        if (string.IsNullOrEmpty(item.ToSerialNo))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ToSerialNoValidationFlag = 2;
                            errorMessage = "To Sr. No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", errorMessage, "", "", 0);
                        }
                        else if (!Shared.checkPattern(item.ToSerialNo, "^[a-zA-Z0-9-/]+$"))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ToSerialNoValidationFlag = 2;
                            errorMessage = "Invalid To Sr. No. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("DOCISSUE", "", item.DocumentNo.ToString(), "", errorMessage, "", "", 0);
                        }
                    }
                    // blnValid is false if any row checked in this run failed any check.
                    if (blnValid == false)
                    {
                        this.TabDoc.Foreground = System.Windows.Media.Brushes.Red;
                        // Grouping by ctlUploadFlag separates failing "V" rows from rows whose
                        // flag is empty or "U"; with AutoExpandGroups off, the groups stay
                        // collapsed until one is expanded below.
                        this.sfDocIssue.ShowGroupDropArea = true;
                        this.sfDocIssue.AutoExpandGroups = false;
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        sfDocIssue.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // Takes the last group in the grid's view and expands it; every other
                        // group stays collapsed.
                        group = this.sfDocIssue.View.Groups[this.sfDocIssue.View.Groups.Count - 1] as Group;
                        this.sfDocIssue.ExpandGroup(group);
                    }
                    else
                    {
                        // Every row passed, so grouping left by an earlier failing run is removed.
                        this.TabDoc.Foreground = System.Windows.Media.Brushes.Black;
                        sfDocIssue.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged against the progress panel and not rethrown, so the
                // awaited task still finishes without an exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Checks SupEcoSec52Detail rows. The operator GSTIN (ETIN) must be present, must differ
        /// from the filer's GSTIN and must pass the check-digit test, and SupplierVal must not be
        /// negative. Errors go under the EcoSec52Detail key, and progress text is updated every 100
        /// rows.
        /// </summary>
        public async Task ValidateSupecoCollectTaxSec52()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                int CurrentRecord = 0;
                // TotalRecord counts all rows, including "U" rows, and only decides whether to run
                // at all; CurrentRecord counts just the rows actually checked.
                int TotalRecord = DataSource?.SupEcoSec52Detail?.Count ?? 0;
                this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                // Grouping is cleared before any checks, so an empty section or an exception
                // mid-loop leaves the grid ungrouped.
                if ((this.sfSupEcoSec52.GroupColumnDescriptions != null) && (this.sfSupEcoSec52.GroupColumnDescriptions.Count > 0))
                {
                    this.sfSupEcoSec52.GroupColumnDescriptions.Clear();
                }
                if (TotalRecord > 0)
                {
                    foreach (var item in DataSource?.SupEcoSec52Detail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        CurrentRecord++;
                        string errorMessage = "";
                        // An ETINValidationFlag of 1 marks an ETIN that passed the check-digit
                        // test earlier; it is kept so the test is skipped, and any other value
                        // resets to 0. The four amount flags are reset here but never set by this
                        // method.
                        if (item.ETINValidationFlag != 1)
                            item.ETINValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";
                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            // The match against the filer's GSTIN is exact and case-sensitive,
                            // with no trimming.
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                errorMessage = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }
                            // Example trace: when ETIN equals GSTIN, the flag was just set to 2,
                            // so the check-digit test still runs. A well-formed value sets the
                            // flag to 1, while ctlUploadFlag stays "V" and the same-GSTIN message
                            // is kept. A malformed value replaces that message with "Invalid
                            // GSTIN."
                            if (item.ETINValidationFlag != 1)
                            {
                                // Only the value passed to the test is trimmed; the stored ETIN
                                // keeps any surrounding spaces.
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()) == true)
                                    item.ETINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            // A missing ETIN gets the same message as a malformed one.
                            item.ctlUploadFlag = "V";
                            item.ETINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // errorMessage holds only the last ETIN message set above, so each row
                        // records at most one ETIN error, keyed by its ETIN text.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcoSec52Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }

                        // A null row or null SupplierVal counts as 0 and passes; only strictly
                        // negative values fail. This message is appended after any ETIN message,
                        // so one row can show both.
                        if ((item?.SupplierVal??0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            errorMessage = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcoSec52Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }
                        // Every 100th checked row, for example rows 100 and 200 of 250, the
                        // progress text is updated and a 50 ms delay lets the UI show it. Rows 201
                        // to 250 get no further update.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcoSec52Detail... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    // A failure also turns the parent tabs TabSUPECOorSUBECOA and TabSUPECO red;
                    // the success branch resets only this section's tab, never those two.
                    if (blnValid == false)
                    {
                        this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                        this.TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                        this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                        this.sfSupEcoSec52.ShowGroupDropArea = true;
                        this.sfSupEcoSec52.AutoExpandGroups = false;
                        sfSupEcoSec52.GroupColumnDescriptions.Clear();
                        sfSupEcoSec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        // The same last-group expansion as in the documents-issued grid.
                        group = this.sfSupEcoSec52.View.Groups[this.sfSupEcoSec52.View.Groups.Count - 1] as Group;
                        this.sfSupEcoSec52.ExpandGroup(group);
                    }
                    else
                    {
                        this.tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                        this.sfSupEcoSec52.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, as in the other validators.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Applies the same ETIN and SupplierVal checks as ValidateSupecoCollectTaxSec52 to
        /// SupEcoSec9Of5Detail rows, using the EcoSec9Of5Detail error key and this section's own
        /// tab and grid.
        /// </summary>
        public async Task ValidateSupecoPayTaxSec9Of5()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                int CurrentRecord = 0;
                // As in the other sections, TotalRecord only gates the loop and includes rows
                // flagged "U".
                int TotalRecord = DataSource?.SupEcoSec9Of5Detail?.Count ?? 0;
                this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                if ((this.sfSupEcoSec9Of5.GroupColumnDescriptions != null) && (this.sfSupEcoSec9Of5.GroupColumnDescriptions.Count > 0))
                {
                    this.sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                }
                if (TotalRecord > 0)
                {
                    foreach (var item in DataSource?.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        CurrentRecord++;
                        string errorMessage = "";
                        // An earlier check-digit pass (1) is kept, so an unchanged, already-passed
                        // ETIN skips the test.
                        if (item.ETINValidationFlag != 1)
                            item.ETINValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";
                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            // If the filer's own GSTIN is entered as the operator, this sets flag
                            // 2 first; the test that follows can then overwrite the message but
                            // not clear "V".
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                errorMessage = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()) == true)
                                    item.ETINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.ETINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // Only one ETIN message reaches the row and the error list, whichever was
                        // assigned last above.
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("EcoSec9Of5Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }

                        // Zero and null values pass; only a negative SupplierVal fails.
                        if ((item?.SupplierVal??0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            errorMessage = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("EcoSec9Of5Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }
                        // Progress is reported against rows checked, not against TotalRecord.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating EcoSec9Of5Detail... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    if (blnValid == false)
                    {
                        // Turns both parent tabs red along with the section tab; nothing in this
                        // method turns them black again.
                        this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                        this.TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                        this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;
                        this.sfSupEcoSec9Of5.ShowGroupDropArea = true;
                        this.sfSupEcoSec9Of5.AutoExpandGroups = false;
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = this.sfSupEcoSec9Of5.View.Groups[this.sfSupEcoSec9Of5.View.Groups.Count - 1] as Group;
                        this.sfSupEcoSec9Of5.ExpandGroup(group);
                    }
                    else
                    {
                        // Only this section's tab is reset on success.
                        this.tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                        this.sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Runs the same checks again on SupEcoASec52Detail rows, logged under the
        /// SupEcoASec52Detail key; failures turn TabSUPECOA red instead of TabSUPECO.
        /// </summary>
        public async Task ValidateSupecoaCollectTaxSec52()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                int CurrentRecord = 0;
                // A null DataSource or list yields 0 here, so the method only clears grouping and
                // resets the tab color.
                int TotalRecord = DataSource?.SupEcoASec52Detail?.Count ?? 0;

                this.tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                if ((this.sfSupEcoASec52.GroupColumnDescriptions != null) && (this.sfSupEcoASec52.GroupColumnDescriptions.Count > 0))
                {
                    this.sfSupEcoASec52.GroupColumnDescriptions.Clear();
                }
                if (TotalRecord > 0)
                {
                    foreach (var item in DataSource?.SupEcoASec52Detail.Where(x => x.ctlUploadFlag != "U"))
                    {
                        CurrentRecord++;
                        string errorMessage = "";
                        // Keeps an earlier check-digit pass and resets any other ETIN flag before
                        // the checks below.
                        if (item.ETINValidationFlag != 1)
                            item.ETINValidationFlag = 0;
                        item.CGSTAmtValidationFlag = 0;
                        item.IGSTAmtValidationFlag = 0;
                        item.InvCessAmtValidationFlag = 0;
                        item.SGSTAmtValidationFlag = 0;
                        item.SupplierValValidationFlag = 0;
                        item.ErrorMessage = "";
                        item.ctlUploadFlag = "";
                        if (DataSource.ViewMode.Contains("Save"))
                            item.ActionFlag = "";
                        // A non-empty ETIN goes through the same-GSTIN check and then, unless
                        // already flagged 1, the check-digit test.
                        if (!string.IsNullOrEmpty(item.ETIN))
                        {
                            if (item.ETIN == GSTIN)
                            {
                                item.ETINValidationFlag = 2;
                                item.ctlUploadFlag = "V";
                                errorMessage = "Ecom Operator GSTIN can not be same as Supplier GSTIN. ";
                            }
                            if (item.ETINValidationFlag != 1)
                            {
                                if (GSTINValidator.validGstinWithCheckDigit(item.ETIN.ToString().Trim()) == true)
                                    item.ETINValidationFlag = 1;
                                else
                                {
                                    item.ctlUploadFlag = "V";
                                    item.ETINValidationFlag = 2;
                                    errorMessage = "Invalid GSTIN. ";
                                }
                            }
                        }
                        else
                        {
                            item.ctlUploadFlag = "V";
                            item.ETINValidationFlag = 2;
                            errorMessage = "Invalid GSTIN. ";
                        }
                        // The row joins the failing group and the error list once, whichever ETIN
                        // check set "V".
                        if (item.ctlUploadFlag == "V")
                        {
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            blnValid = false;
                            AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }

                        // Negative values fail, and their message is appended after any ETIN
                        // message.
                        if ((item?.SupplierVal??0) < 0)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.SupplierValValidationFlag = 2;
                            errorMessage = "Invalid Supplier Value. It must be greater than 0. ";
                            item.ErrorMessage = item.ErrorMessage + errorMessage;
                            AddErrorToValidationErrorList("SupEcoASec52Detail", item.ETIN, "", "", errorMessage, "", "", 0);
                        }
                        // Reports progress every 100 rows checked and yields 50 ms so the panel
                        // can repaint.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating SupEcoASec52Detail... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }
                    if (blnValid == false)
                    {
                        // Failures in this section mark the amendment tab TabSUPECOA together with
                        // the shared parent tab.
                        this.TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                        this.TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                        this.tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                        this.sfSupEcoASec52.ShowGroupDropArea = true;
                        this.sfSupEcoASec52.AutoExpandGroups = false;
                        sfSupEcoASec52.GroupColumnDescriptions.Clear();
                        sfSupEcoASec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Group group = null;
                        group = this.sfSupEcoASec52.View.Groups[this.sfSupEcoASec52.View.Groups.Count - 1] as Group;
                        this.sfSupEcoASec52.ExpandGroup(group);
                    }
                    else
                    {
                        // On success only this section's tab goes back to black and the grid is
                        // ungrouped.
                        this.tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                        this.sfSupEcoASec52.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, as in the other methods.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
