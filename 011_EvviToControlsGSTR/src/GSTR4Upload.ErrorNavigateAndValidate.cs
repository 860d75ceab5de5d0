/*
 * Handles two user actions on the GSTR-4 upload screen: jumping from an error row to the matching
 * record in a section grid, and validating every section in turn. A double-tap on an ErrorModel
 * row picks a grid by the row's SectionName, clears that grid's grouping and filters, filters it
 * on the row's identifying values, and then sets selectedTabIndex to that section's index.
 * Validation first saves the data and return status. It stops if the return is already filed or
 * submitted. Otherwise it walks the sections in a fixed order, showing each tab and running its
 * validator. The two handlers share the same section-to-index mapping, from 4 for B2B up to 19 for
 * ATAADJ.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;
using Syncfusion.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Syncfusion.Data.Extensions;
using Syncfusion.Data;
using System.Data.OleDb;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Maps an error row to its section grid and tab. For example, a row with SectionName
        /// "CDNR", GSTIN "X" and InvNoteNo "Y" filters sfcdninv to rows whose CTIN equals "X" and
        /// NoteNum equals "Y", then sets selectedTabIndex to 10. Any exception, including one from
        /// a record that is not an ErrorModel, lands in the catch and is logged.
        /// </summary>
        private async void sfError_CellDoubleTapped(object sender, GridCellDoubleTappedEventArgs e)
        {
            // The as-cast yields null when the tapped record is not an ErrorModel. Reading
            // SectionName on null then throws inside the try, so the handler only logs the error.
            ErrorModel err = e.Record as ErrorModel;

            try
            {
                // The section codes must match SectionName exactly, including case. The index set
                // in each case must stay in step with the indexes used in btnValidate_Click.
                switch (err.SectionName)
                {
                    case "B2B":
                        // Grouping is removed and earlier filters are cleared first, so predicates
                        // from a previous double-tap do not pile up with the new ones. Without
                        // this, the grid could show no rows or a grouped view that hides the
                        // match.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        sfb2binv.ClearFilters();
                        // Null values fall back to an empty string, so a missing GSTIN filters for
                        // empty CTIN cells rather than skipping the predicate.
                        sfb2binv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfb2binv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        // RefreshFilter applies the newly added predicates to the view. Without it
                        // the predicates would sit on the columns unused.
                        sfb2binv.View.RefreshFilter();
                        // Awaiting the delay returns control to the UI thread's message loop
                        // before the tab index changes. The continuation resumes on the UI context
                        // because this handler runs on it.
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 4;
                        break;

                    case "B2BA":
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.ClearFilters();
                        sfb2bainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfb2bainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfb2bainv.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 5;
                        break;

                    case "B2BUR":
                        sfb2bur.GroupColumnDescriptions.Clear();
                        sfb2bur.ClearFilters();
                        // Unregistered-buyer sections have no counterparty GSTIN, so the row is
                        // matched on place of supply plus invoice number instead.
                        sfb2bur.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfb2bur.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfb2bur.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 6;
                        break;

                    case "B2BURA":
                        sfb2bura.GroupColumnDescriptions.Clear();
                        sfb2bura.ClearFilters();
                        sfb2bura.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfb2bura.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfb2bura.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 7;
                        break;

                    case "IMPS":
                        sfimps.GroupColumnDescriptions.Clear();
                        sfimps.ClearFilters();
                        sfimps.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfimps.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfimps.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 8;
                        break;

                    case "IMPSA":
                        sfimpsa.GroupColumnDescriptions.Clear();
                        sfimpsa.ClearFilters();
                        sfimpsa.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfimpsa.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfimpsa.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 9;
                        break;

                    case "CDNR":
                        // Credit and debit note grids key on NoteNum instead of InvoiceNum, while
                        // still filtering the counterparty on CTIN.
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.ClearFilters();
                        sfcdninv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfcdninv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfcdninv.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 10;
                        break;

                    case "CDNRA":
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.ClearFilters();
                        sfcdnainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.GSTIN?.ToString() ?? "" });
                        sfcdnainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfcdnainv.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 11;
                        break;

                    case "CDNUR":
                        // CDNUR and CDNURA carry neither a GSTIN nor a POS predicate, so only the
                        // note number narrows the grid.
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.ClearFilters();
                        sfcdnurinv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfcdnurinv.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);

                        selectedTabIndex = 12;
                        break;

                    case "CDNURA":
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.ClearFilters();
                        sfcdnurainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.InvNoteNo?.ToString() ?? "" });
                        sfcdnurainv.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 13;
                        break;

                    // TXOS and TXOSA only switch tabs. No grid is filtered, so the user lands on
                    // the unfiltered section.
                    case "TXOS":
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 14;
                        break;

                    case "TXOSA":
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 15;
                        break;

                    // Advance-tax sections filter on place of supply alone. Every row with that
                    // POS stays visible.
                    case "AT":
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.ClearFilters();
                        sfAT.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfAT.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 16;
                        break;

                    case "ATA":
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.ClearFilters();
                        sfATA.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfATA.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 17;
                        break;

                    case "ATADJ":
                        sfAdadj.GroupColumnDescriptions.Clear();
                        sfAdadj.ClearFilters();
                        sfAdadj.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfAdadj.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 18;
                        break;

                    case "ATAADJ":
                        sfATAadj.GroupColumnDescriptions.Clear();
                        sfATAadj.ClearFilters();
                        sfATAadj.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = err?.POS?.ToString() ?? "" });
                        sfATAadj.View.RefreshFilter();
                        await System.Threading.Tasks.Task.Delay(100);
                        selectedTabIndex = 19;
                        break;

                    // An unrecognised section code does nothing, and selectedTabIndex keeps its
                    // current value.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors go to the database logger with the progress panel. No message box is
                // shown and the tab is not changed.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs the full validation pass. Both saves complete before the status check, so they
        /// happen even when validation is then refused. blnDataValidationCompleted is set to true
        /// only if every section validator returns without throwing.
        /// </summary>
        private async void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            await SaveGSTR4Data();
            await SaveReturnStatusData();
            // Leftover schema errors from an earlier run are dropped, so only fresh results
            // remain.
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }

            // InProgress is set before the try. Both the early return and the normal end reset it
            // to false, so the progress state does not stay on.
            InProgress = true;
            ProgressPanel.progressText = "Validating Data...";
            try
            {
                // The flag is lowered at the start of each run. A run that throws or is refused
                // therefore leaves it false.
                blnDataValidationCompleted = false;
                // Either status substring blocks validation. A null ReturnStatus falls through to
                // false through ?? and lets validation proceed.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || ((ReturnStatus?.Contains("Submitted") ?? false)))
                {
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus ?? "");
                    InProgress = false;
                    return;
                }
                // The validation errors from the previous run are cleared, and ErrorSNo is reset
                // to 1 before any validator runs. Each run therefore starts from the same list
                // state and counter value.
                ValidationErrorList.Clear();
                ErrorSNo = 1;
                // This dialog is modal, so no section is validated until the user dismisses it.
                MessageBox.Show("This will validate data only for those records for which software upload flag is not U i.e. Uploaded. " +
                    "If it is invalid then it will mark the cell with red color. GSTIN validation is only for structural validation and not for whether it exist or not.");

                // Each section follows the same steps: set the progress text, set
                // selectedTabIndex, yield for 200 ms, then call the validator. The order and the
                // indexes mirror the double-tap mapping, from B2B at 4 through ATAADJ at 19.
                ProgressPanel.progressText = "Validating B2B...";
                selectedTabIndex = 4;
                // The await lets the UI thread process the new progress text and tab index before
                // the synchronous validator call runs.
                await System.Threading.Tasks.Task.Delay(200);
                ValidateB2B();

                ProgressPanel.progressText = "Validating B2BA...";
                selectedTabIndex = 5;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateB2BA();

                ProgressPanel.progressText = "Validating B2BUR...";
                selectedTabIndex = 6;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateB2BUR();

                ProgressPanel.progressText = "Validating B2BURA...";
                selectedTabIndex = 7;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateB2BURA();

                ProgressPanel.progressText = "Validating IMPS...";
                selectedTabIndex = 8;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateIMPS();

                ProgressPanel.progressText = "Validating IMPSA...";
                selectedTabIndex = 9;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateIMPSA();

                ProgressPanel.progressText = "Validating CDNR...";
                selectedTabIndex = 10;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateCDNR();

                ProgressPanel.progressText = "Validating CDNRA...";
                selectedTabIndex = 11;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateCDNRA();

                ProgressPanel.progressText = "Validating CDNUR...";
                selectedTabIndex = 12;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateCDNUR();

                ProgressPanel.progressText = "Validating CDNURA...";
                selectedTabIndex = 13;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateCDNURA();

                ProgressPanel.progressText = "Validating TXOS...";
                selectedTabIndex = 14;
                await System.Threading.Tasks.Task.Delay(200);
                // TXOS and TXOSA are validated here even though the double-tap handler applies no
                // filter for them.
                ValidateTXOS();

                ProgressPanel.progressText = "Validating TXOSA...";
                selectedTabIndex = 15;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateTXOSA();

                ProgressPanel.progressText = "Validating AT...";
                selectedTabIndex = 16;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateAT();

                ProgressPanel.progressText = "Validating ATA...";
                selectedTabIndex = 17;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateATA();

                ProgressPanel.progressText = "Validating ATADJ...";
                selectedTabIndex = 18;
                await System.Threading.Tasks.Task.Delay(200);
                // The method names differ from the section labels: ATADJ runs ValidateAtadj and
                // ATAADJ runs ValidateAtAadj.
                ValidateAtadj();

                ProgressPanel.progressText = "Validating ATAADJ...";
                selectedTabIndex = 19;
                await System.Threading.Tasks.Task.Delay(200);
                ValidateAtAadj();

                // Once every section has passed, the tab index moves to 24, outside the 4 to 19
                // range used by the sections. Only then is completion flagged.
                selectedTabIndex = 24;
                blnDataValidationCompleted = true;
            }
            catch (Exception ex)
            {
                // If a validator throws, the remaining sections are skipped and
                // blnDataValidationCompleted stays false. The error is logged and InProgress is
                // still reset below.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
    }
}
