/*
 * Event handlers for a Syncfusion grid of ITC04 rows, plus a save routine. Row deletion and the
 * Delete key both refuse to act when ReturnStatus contains "Return Filed" or "Submitted". Deleting
 * rows only marks the entities in DatabaseContext as Deleted and drops them from the grid's list.
 * Those changes reach the database only when SaveITC04Data later calls SaveChangesAsync. Preview,
 * export, paste and new-row handling are passed to SharedMethod, and any exception in a handler is
 * logged.
 */
#region


using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    ///     Logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Deletes the selected rows of the grid whose context menu raised the click, after the
        /// user confirms.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The short await lets the click event return before the rest of the handler runs.
                await Task.Delay(10);
                // A null ReturnStatus counts as neither filed nor submitted, so deletion is
                // allowed.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                    (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your return status is  " + (ReturnStatus ?? ""));
                    return;
                }

                // The menu's PlacementTarget is the grid it was opened on, which lets one handler
                // serve any grid.
                var dataGrid = ((MenuItem) sender).Parent is ContextMenu menu
                    ? (SfDataGrid) menu.PlacementTarget
                    : null;
                dynamic invList = dataGrid.ItemsSource;
                var src = MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row",
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (src == MessageBoxResult.Yes)
                    if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // In cell selection one row can have several selected cells, so rows are
                        // collected per cell and then deduplicated. For example, three cells
                        // across two rows give two rows.
                        List<GridCellInfo> lstSelectedCells = dataGrid.GetSelectedCells();
                        List<object> li = new List<object>();
                        foreach (GridCellInfo cell in lstSelectedCells) li.Add(cell.RowData);

                        List<object> distinctProductList =
                            li.Distinct().ToList();
                        if (distinctProductList != null && distinctProductList.Count > 0)
                            foreach (dynamic it in distinctProductList)
                            {
                                // A positive InvId marks the row for deletion in the context, and
                                // a positive ItcId removes it from the grid's list. A row is
                                // touched only in the ways its positive ids allow.
                                if (it.InvId > 0)
                                    DatabaseContext.Entry(it).State = System.Data.Entity.EntityState.Deleted;

                                if (it.ItcId > 0)
                                    invList.Remove(it);
                            }
                    }
                    else
                    {
                        // The selection is copied first, because removing a row also drops it
                        // from the selection.
                        foreach (dynamic it2 in dataGrid.SelectedItems.ToList())
                        {

                            if (it2.InvId > 0)
                                DatabaseContext.Entry(it2).State = System.Data.Entity.EntityState.Deleted;

                            if (it2.ItcId > 0)
                                invList.Remove(it2);
                        }
                    }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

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

        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                SharedMethod.AddNewRowInChildGrid(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                SharedMethod.SfGrid_GridPasteContent(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The Delete key clears only the current cell, unlike the context-menu delete, which
        /// removes whole rows.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                        (ReturnStatus?.Contains("Submitted") ?? false))
                    {
                        MessageBox.Show("This action not allowed as your return status is  " + (ReturnStatus ?? ""));
                        return;
                    }

                    var dataGrid = (SfDataGrid) sender;
                    // The row comes from the current cell, whatever rows are selected.
                    var itemsSource = dataGrid.CurrentCellInfo?.RowData;

                    // The value is set to null only when the cell holds a value, so an empty cell
                    // is left as is.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(itemsSource,
                        dataGrid.CurrentColumn.MappingName) != null)
                    {
                        var name = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(itemsSource, null, name);
                    }

                    var tUpdate = dataGrid.CurrentItem.GetType().Name;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                SharedMethod.AddRowOnKeyDown(sender, args);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes blank rows first, then commits every pending context change in one call,
        /// including the deletions marked by OnDeleteClick.
        /// </summary>
        public async Task SaveITC04Data()
        {
            try
            {
                Logger.Debug("Entered SaveITC04Data");
                ProgressPanel.progressText = "Saving...";
                // InProgress stays true for the whole save so the control can show the "Saving..."
                // text.
                InProgress = true;
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: ITC04 Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveITC04Data");
            }
            catch (Exception ex)
            {
                // Database errors go to DBError along with ProgressPanel. On that path the success
                // message is not written.
                Logger.DBError(ex, ProgressPanel);
            }

            // This sits outside the try, so InProgress is reset after both a successful and a
            // failed save.
            InProgress = false;
        }
    }
}
