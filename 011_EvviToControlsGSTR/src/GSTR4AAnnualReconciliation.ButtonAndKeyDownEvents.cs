/*
 * Handles the button clicks and key presses of the GSTR-4A annual reconciliation control. Print
 * preview, PDF and Excel export pass their arguments to shared helpers and log any exception
 * rather than let it leave the event handler. Six grid key handlers follow one pattern: on Delete
 * they set the current cell's value to null, then call the end-edit handler for that grid, picked
 * by the grid's Name, so the end-edit code also runs after a deletion. Saving commits the
 * auto-fill context and then the saved-data context, and the reset handler reloads reconciliation
 * data before it calls the save handler.
 */
using Microsoft.Win32;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The sender and event args go unchanged to the shared preview helper. Any exception it
        /// throws is logged and swallowed, so it never reaches the dispatcher from this handler.
        /// </summary>
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                EvviTo.Controls.GSTR.Tools.SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        //PDF
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                EvviTo.Controls.GSTR.Tools.SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same forward-and-log pattern, using the shared Excel export.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                EvviTo.Controls.GSTR.Tools.SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void btnViewExistingReconcileData_Click(object sender, RoutedEventArgs e)
        {
            // The busy state is set before the await so it is already showing while the data
            // loads. The second argument is false here, while the reset handler below passes true
            // for it.
            UIHelper.SetBusyState();
            await LoadReconcileData(true, false);
        }

        private void FYAutoFillSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null-conditional call does nothing when no handler is attached, and subscribers
            // get the combo box's own sender and args.
            FYAutoFillChanged?.Invoke(sender, e);
        }

        private void FYSavedDataSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Relays the saved-data year selection the same way as the auto-fill selection above.
            FYSavedDataChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles Delete on the exact-match grids. Every other key returns at once, so the grid's
        /// normal key handling still applies. Example: if the current cell of sfB2bExactMatchInv
        /// holds 500, Delete writes null to that property of the row object and then calls
        /// CurrentCellEndEditB2bExactMatchInvEvent.
        /// </summary>
        private void GridKeyDownMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                // The current cell's row is cleared, whatever rows are selected. With no current
                // cell or column this throws, and the catch below logs it.
                var item = sfGrid.CurrentCellInfo.RowData;

                // The null write is skipped when the cell is already empty, but the switch below
                // still runs in that case.
                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    // The write goes through the view's item properties under the column's mapping
                    // name, so the bound row object itself is changed, not only the displayed
                    // cell.
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }

                // The end-edit handler is picked by the grid's Name. A grid whose Name matches no
                // case still has its cell cleared, but no handler runs. Null is passed as the
                // event args because no real end-edit event took place.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bExactMatchInv":
                        CurrentCellEndEditB2bExactMatchInvEvent(sender, null);
                        break;
                    case "sfB2baExactMatchInv":
                        CurrentCellEndEditB2baExactMatchInvEvent(sender, null);
                        break;
                    case "sfCdnrExactMatchInv":
                        CurrentCellEndEditCdnrExactMatchInvEvent(sender, null);
                        break;
                    case "sfCdnraExactMatchInv":
                        CurrentCellEndEditCdnraExactMatchInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same Delete handling as the exact-match handler, applied to the four partial-match
        /// grids.
        /// </summary>
        private void GridKeyDownPartialMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                // As above, the current cell decides which row is cleared. A missing current cell
                // or column throws, and the catch logs it.
                var item = sfGrid.CurrentCellInfo.RowData;

                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }
                // Routes to the partial-match end-edit handler that matches the grid's Name.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bPartialMatchInv":
                        CurrentCellEndEditB2bPartialMatchInvEvent(sender, null);
                        break;
                    case "sfB2baPartialMatchInv":
                        CurrentCellEndEditB2baPartialMatchInvEvent(sender, null);
                        break;
                    case "sfCdnrPartialMatchInv":
                        CurrentCellEndEditCdnrPartialMatchInvEvent(sender, null);
                        break;
                    case "sfCdnraPartialMatchInv":
                        CurrentCellEndEditCdnraPartialMatchInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same Delete handling, applied to the four probable-match grids.
        /// </summary>
        private void GridKeyDownProbableMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                var item = sfGrid.CurrentCellInfo.RowData;

                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }
                // Routes to the probable-match end-edit handler that matches the grid's Name.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bProbableMatchInv":
                        CurrentCellEndEditB2bProbableMatchInvEvent(sender, null);
                        break;
                    case "sfB2baProbableMatchInv":
                        CurrentCellEndEditB2baProbableMatchInvEvent(sender, null);
                        break;
                    case "sfCdnrProbableMatchInv":
                        CurrentCellEndEditCdnrProbableMatchInvEvent(sender, null);
                        break;
                    case "sfCdnraProbableMatchInv":
                        CurrentCellEndEditCdnraProbableMatchInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same Delete handling, applied to the four mismatch grids.
        /// </summary>
        private void GridKeyDownMisMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                var item = sfGrid.CurrentCellInfo.RowData;

                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }
                // Routes to the mismatch end-edit handler that matches the grid's Name.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bMismatchInv":
                        CurrentCellEndEditB2bMismatchInvEvent(sender, null);
                        break;
                    case "sfB2baMismatchInv":
                        CurrentCellEndEditB2baMismatchInvEvent(sender, null);
                        break;
                    case "sfCdnrMismatchInv":
                        CurrentCellEndEditCdnrMismatchInvEvent(sender, null);
                        break;
                    case "sfCdnraMismatchInv":
                        CurrentCellEndEditCdnraMismatchInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same Delete handling, applied to the four grids for records not found in the
        /// purchase-register data.
        /// </summary>
        private void GridKeyDownNotInPRDataEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                var item = sfGrid.CurrentCellInfo.RowData;

                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }
                // Routes to the matching not-in-PR end-edit handler.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bNotInPRDataInv":
                        CurrentCellEndEditB2bNotInPRDataInvEvent(sender, null);
                        break;
                    case "sfB2baNotInPRDataInv":
                        CurrentCellEndEditB2baNotInPRDataInvEvent(sender, null);
                        break;
                    case "sfCdnrNotInPRDataInv":
                        CurrentCellEndEditCdnrNotInPRDataInvEvent(sender, null);
                        break;
                    case "sfCdnraNotInPRDataInv":
                        CurrentCellEndEditCdnraNotInPRDataInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same Delete handling, applied to the four grids for records not found in GSTR-4A.
        /// </summary>
        private void GridKeyDownNotInGSTR4AEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Delete)
                {
                    return;
                }

                var sfGrid = (SfDataGrid)sender;
                var item = sfGrid.CurrentCellInfo.RowData;

                if (sfGrid.View.GetPropertyAccessProvider().GetValue(item, sfGrid.CurrentColumn.MappingName) != null)
                {
                    string mappingName = sfGrid.CurrentColumn.MappingName;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), item, null, mappingName);
                }
                // Routes to the matching not-in-GSTR-4A end-edit handler.
                switch (sfGrid.Name.ToString())
                {
                    case "sfB2bNotInGSTR4AInv":
                        CurrentCellEndEditB2bNotInGSTR4AInvEvent(sender, null);
                        break;
                    case "sfB2baNotInGSTR4AInv":
                        CurrentCellEndEditB2baNotInGSTR4AInvEvent(sender, null);
                        break;
                    case "sfCdnrNotInGSTR4AInv":
                        CurrentCellEndEditCdnrNotInGSTR4AInvEvent(sender, null);
                        break;
                    case "sfCdnraNotInGSTR4AInv":
                        CurrentCellEndEditCdnraNotInGSTR4AInvEvent(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves the pending changes in both database contexts.
        /// </summary>
        private async void btnSaveData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered btnSaveData_Click");
                ProgressPanel.progressText = "Saving...";
                // The progress text and InProgress are set before the first await, so the panel
                // shows the saving state during both saves.
                InProgress = true;

                // The auto-fill context saves first. If it throws, the saved-data context is not
                // saved, and control jumps to the catch.
                await DatabaseContextAutoFill.SaveChangesAsync();
                await DatabaseContextSavedData.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Data Saved Successfully.";
                // The success message is set and the progress text cleared only when both saves
                // complete.
                ProgressPanel.progressText = "";

                Logger.Debug("Exited btnSaveData_Click");
            }
            catch (Exception ex)
            {
                // DBError gets the progress panel along with the exception.
                Logger.DBError(ex, ProgressPanel);
            }
            // InProgress is cleared after the try/catch, so it resets on success and after a
            // handled failure alike.
            InProgress = false;
        }

        private async void btnResetReconciliationFlag_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without the license version, a message box is shown and nothing is reloaded or
                // saved.
                if (!LicenseVersion)
                {
                    MessageBox.Show("This facility available only in License Version");
                    return;
                }

                // When the year check fails, the handler returns without a message of its own, and
                // nothing is reloaded or saved.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
                {
                    return;
                }

                // Loads the reconciliation data with both flags true. The view-existing button
                // passes false for the second flag.
                await LoadReconcileData(true, true);
                // btnSaveData_Click is async void, so this call is not awaited. This handler
                // returns once the save has started, and any save error is caught and logged
                // inside btnSaveData_Click, not by the catch below.
                btnSaveData_Click(sender, e);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
