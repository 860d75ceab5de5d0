/*
 * Handles the toolbar buttons and grid keys of the annual reconciliation screen. The preview, PDF
 * and Excel buttons hand their work to SharedMethod and only log failures. Six key handlers, one
 * for each result grid family, act on the Delete key. Each clears the current cell, then picks the
 * end-edit handler for that grid by its name, so the changed row is matched again. The save button
 * writes the auto-fill context and then the saved-data context. The reset button checks both
 * licenses, reloads the data and then starts that save.
 */
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using EntityState = System.Data.Entity.EntityState;
using System.Data.Entity.Core.Objects;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Events
        /// <summary>
        /// The export and preview work is delegated to SharedMethod. Any failure is only logged, so
        /// the user sees no error message.
        /// </summary>
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Works like the preview handler. The click arguments are passed on unchanged, and a
        /// failed export is only logged.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Like the PDF handler, failures here leave no message for the user. Only the log records
        /// them.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        /// <summary>
        /// Unlike the reset button, this load has no license check and no save after it. It only
        /// loads the stored reconciliation for viewing.
        /// </summary>
        private async void btnViewExistingReconcileData_Click(object sender, RoutedEventArgs e)
        {
            // The busy cursor is set before the long load, which runs with its first flag set to
            // true.
            UIHelper.SetBusyState();
            await LoadReconcileData(true);
        }

        private void  FYAutoFillSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // This forwards the selection change to whoever subscribed. If no handler is attached,
            // the null-conditional call makes it do nothing.
            FYAutoFillChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Works like the auto-fill selection forwarder, but raises FYSavedDataChanged. A null
        /// check on the event makes it do nothing when there are no subscribers.
        /// </summary>
        private void FYSavedDataSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            FYSavedDataChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Only the Delete key is acted on. Every other key leaves the method at once. The event is
        /// never marked handled, so the grid's own key processing still runs afterwards.
        /// </summary>
        private void GridKeyDownMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    // The sender must be an SfDataGrid. Any other sender makes the cast throw, and
                    // the catch below only logs it.
                    var dataGrid = (SfDataGrid)sender;
                    // The current cell's row is cleared, whatever rows are selected.
                    object record = dataGrid.CurrentCellInfo.RowData;
                    // A cell that is already null is left untouched, but the re-match below still
                    // runs for it.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        // The column's mapping name is the property path. The same name is used to
                        // read the value above and to write null here, so both act on the same
                        // field of the bound record.
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        // The cell is written through the view's item properties rather than the
                        // editor, so no cell-edit event fires. The matching handler is therefore
                        // called directly below.
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    // A grid whose name is not in this list still has its cell cleared, but no
                    // matching handler runs. Renaming a grid in the XAML therefore stops the
                    // re-match without any error.
                    switch (dataGrid.Name)
                    {
                        case "sfB2bExactMatchInv":
                            // A null event argument is passed because there is no real edit event
                            // here. The end-edit handlers must tolerate a null second argument.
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

                        case "sfImpgSezExactMatchInv":
                            CurrentCellEndEditImpgSezExactMatchInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same steps as GridKeyDownMatchEvent for the partial-match grids. It clears
        /// the current cell, then calls that grid's partial-match end-edit handler with a null
        /// argument.
        /// </summary>
        private void GridKeyDownPartialMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    object record = dataGrid.CurrentCellInfo.RowData;
                    // As in the other key handlers, an empty cell skips only the write. The
                    // matching handler below is still called.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    switch (dataGrid.Name)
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

                        case "sfImpgSezPartialMatchInv":
                            CurrentCellEndEditImpgSezPartialMatchInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same Delete-key clearing to the probable-match grids. Each of the five grid
        /// names leads to its own probable-match end-edit handler.
        /// </summary>
        private void GridKeyDownProbableMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    object record = dataGrid.CurrentCellInfo.RowData;
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    switch (dataGrid.Name)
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

                        case "sfImpgSezProbableMatchInv":
                            CurrentCellEndEditImpgSezProbableMatchInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same Delete-key clearing to the mismatch grids. The grid names here use a
        /// lower-case "m" in "Mismatch", and the switch must match them exactly.
        /// </summary>
        private void GridKeyDownMisMatchEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    object record = dataGrid.CurrentCellInfo.RowData;
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    switch (dataGrid.Name)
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

                        case "sfImpgSezMismatchInv":
                            CurrentCellEndEditImpgSezMismatchInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same Delete-key clearing to the grids for entries missing from the purchase
        /// register. It calls each grid's not-in-register end-edit handler.
        /// </summary>
        private void GridKeyDownNotInPRDataEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    object record = dataGrid.CurrentCellInfo.RowData;
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    switch (dataGrid.Name)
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

                        case "sfImpgSezNotInPRDataInv":
                            CurrentCellEndEditImpgSezNotInPRDataInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same Delete-key clearing to the grids for entries missing from GSTR-2B. This
        /// is the sixth of the key handlers, and all six share the same clear-then-rematch steps.
        /// </summary>
        private void GridKeyDownNotInGSTR2BEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    object record = dataGrid.CurrentCellInfo.RowData;
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(record, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string mappingName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(record, null, mappingName);
                    }

                    switch (dataGrid.Name)
                    {
                        case "sfB2bNotInGSTR2BInv":
                            CurrentCellEndEditB2bNotInGSTR2BInvEvent(sender, null);
                            break;

                        case "sfB2baNotInGSTR2BInv":
                            CurrentCellEndEditB2baNotInGSTR2BInvEvent(sender, null);
                            break;

                        case "sfCdnrNotInGSTR2BInv":
                            CurrentCellEndEditCdnrNotInGSTR2BInvEvent(sender, null);
                            break;

                        case "sfCdnraNotInGSTR2BInv":
                            CurrentCellEndEditCdnraNotInGSTR2BInvEvent(sender, null);
                            break;

                        case "sfImpgSezNotInGSTR2BInv":
                            CurrentCellEndEditImpgSezNotInGSTR2BInvEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Both data contexts are saved in sequence. If the auto-fill save throws, the saved-data
        /// save is skipped, but changes already written by the first save stay written.
        /// </summary>
        private async void btnSaveData_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Logger.Debug("Entered btnSaveData_Click");
                // The progress text is set before InProgress is raised. It is cleared again only
                // on the success path, so after a failure "Saving..." stays unless the error
                // logger replaces it.
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // The auto-fill context is saved first. The saved-data context is saved only after
                // the first save has completed.
                await DatabaseContextAutoFill.SaveChangesAsync();
                await DatabaseContextSavedData.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Data Saved Successfully.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited btnSaveData_Click");
            }
            catch (Exception ex)
            {
                // The "Data Saved Successfully." message is only set on the success path, so after
                // a failure the last action shows whatever the error logger reports.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and failure, so the progress state is always cleared.
            InProgress = false;
        }

        /// <summary>
        /// The steps run in a fixed order. First comes the edition check, then the financial-year
        /// license check, then the awaited reload, and last the save. A failed check returns before
        /// any data is loaded or changed.
        /// </summary>
        private async void btnResetReconciliationFlag_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A non-license edition gets a message box and nothing else. No data is reloaded
                // or saved.
                if (!LicenseVersion)
                {
                    MessageBox.Show("This facility available only in License Version");
                    return;
                }
                // Any message about the year license comes from the shared check; this method just
                // stops when the check fails.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
                {
                    return;
                }
                // If the reload throws, the save below is never started. The error goes through
                // DBError, which is given the progress panel.
                await LoadReconcileData(true, true);
                // btnSaveData_Click is async void, so this call is not awaited: the save runs on
                // its own and its errors are caught and logged inside it. The reload above has
                // already finished by this point, because it is awaited.
                btnSaveData_Click(sender, e);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
