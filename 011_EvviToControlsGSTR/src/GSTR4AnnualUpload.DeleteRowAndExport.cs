/*
 * Handles the context-menu and grid actions of this control's Syncfusion grids. It deletes
 * selected rows itself and hands preview, Excel and PDF export, and child-grid new-row setup to
 * Tools.SharedMethod. Delete refuses when ReturnStatus contains "Return Filed" or "Submitted",
 * then asks for confirmation. It then gathers rows by cell or row selection, marks each stored
 * entity Deleted in DatabaseContext and removes it from the bound source. Every handler catches
 * exceptions and logs them through Logger.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region Command Methods

        /// <summary>
        /// Deletes the selected rows of the grid
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The ?? false makes a null status count as not filed, so deletion is allowed. The
                // test is a substring match, not equality.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    System.Windows.MessageBox.Show("You can not delete the row because your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // The sender must be a MenuItem in a ContextMenu whose PlacementTarget is the
                // SfDataGrid. Any other shape throws an InvalidCastException, which reaches the
                // catch below.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var gridRecords = (Syncfusion.UI.Xaml.Grid.SfDataGrid)contextMenu.PlacementTarget;
                // Held as dynamic so that Remove binds at run time to whatever collection the grid
                // is bound to.
                dynamic itmSource = gridRecords.ItemsSource;
                if (System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (gridRecords.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        // In cell mode several cells can share one row, so rows come from each
                        // cell's RowData and Distinct drops repeats. For example, three selected
                        // cells over two rows give two records.
                        var selectedCells = gridRecords.GetSelectedCells();
                        List<object> SelectedRow = new List<object>();
                        foreach (Syncfusion.UI.Xaml.Grid.GridCellInfo cell in selectedCells)
                        {
                            SelectedRow.Add(cell.RowData);
                        }
                        var distinctRow = SelectedRow.Distinct().ToList();
                        foreach (dynamic record in distinctRow)
                        {
                            // Records with Id zero or less are left untouched in both the context
                            // and the grid.
                            if (record.Id > 0)
                            {
                                // This only marks the entity in the change tracker; the row leaves
                                // the database when DatabaseContext's changes are saved.
                                DatabaseContext.Entry(record).State = System.Data.Entity.EntityState.Deleted;
                                // A record with Gstr4AnnualId zero or less is still marked Deleted
                                // but stays visible in the grid.
                                if (record.Gstr4AnnualId > 0) itmSource.Remove(record);
                                // Awaiting the short delay returns control to the UI thread
                                // between rows.
                                await Task.Delay(10);
                            }
                        }
                    }
                    else
                    {
                        foreach (var row in gridRecords.SelectedItems.ToList())
                        {
                            // A copy of the selection is walked, as Remove below also takes the
                            // row out of the selection.
                            dynamic record = row;
                            // Same Id and Gstr4AnnualId rules as the cell-selection branch.
                            if (record.Id > 0)
                            {
                                dynamic dr = row;
                                DatabaseContext.Entry(dr).State = System.Data.Entity.EntityState.Deleted;
                                if (record.Gstr4AnnualId > 0) itmSource.Remove(record);
                                await Task.Delay(10);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As the method is async void, this catch is the only place a delete failure is
                // observed.
                Logger.Error(ex);
            }
        }

        #endregion Command Methods
        #region Grid Action Methods

        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The await lets the click handler return before the shared preview runs.
                await Task.Delay(10);
                Tools.SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This and the next two handlers add nothing but exception logging around the shared
        /// helper.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Tools.SharedMethod.ExportToExcel(sender, e);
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
                Tools.SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void AddNewRowInChildGrid(object sender, Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs e)
        {
            try
            {
                Tools.SharedMethod.AddNewRowInChildGrid(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
