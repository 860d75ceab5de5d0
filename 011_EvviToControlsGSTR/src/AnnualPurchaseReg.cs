/*
 * A WPF control's code-behind that handles context-menu and grid events for an annual purchase
 * register built on Syncfusion data grids. Its own logic is row deletion: it works out which row
 * objects are selected, marks saved ones as deleted in the shared Entity Framework context, and
 * removes them from the grid's item source. Preview, Excel and PDF export, and new-row setup in
 * child grids are passed on to SharedMethod. Every handler catches and logs its exceptions, so a
 * failure never reaches the dispatcher.
 */
#region NameSpace(s)

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;

#endregion NameSpace(s)

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary> 
    public partial class AnnualPurchaseReg : ApiUCBase
    {
        #region Variables

        #endregion Variables

        #region Properties

        #endregion Properties

        #region Event(s)

        /// <summary>
        /// Being async void, this handler relies on its own catch, since no caller can observe a
        /// fault.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be a MenuItem whose direct parent is a ContextMenu placed on an
                // SfDataGrid; any other arrangement fails a cast and is only logged.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid targetDataGrid = (SfDataGrid)contextMenu.PlacementTarget;
                // Held as dynamic so that Remove binds at run time to whatever collection the grid
                // is bound to.
                dynamic itmSource = targetDataGrid.ItemsSource;
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection, rows come from the selected cells, so one row with
                    // several selected cells appears more than once.
                    if (targetDataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var selectedCells = targetDataGrid.GetSelectedCells();
                        List<object> records = new List<object>();
                        foreach (var item in selectedCells)
                        {
                            records.Add(item.RowData);
                        }

                        // Distinct keeps one entry per row object, so three cells over two rows
                        // give two records.
                        List<object> records1 = records.Distinct().ToList();
                        foreach (var item in records1)
                        {
                            dynamic dataItem = item;
                            // An Id above zero marks the entity for deletion in the context; the
                            // database row goes only when that context saves changes.
                            if (dataItem.Id > 0)
                            {
                                DatabaseContext.Entry(item).State = EntityState.Deleted;
                            }
                            // Only rows with a positive PurchaseRegisterId leave the grid's item
                            // source.
                            if (dataItem.PurchaseRegisterId > 0)
                            {
                                itmSource.Remove(dataItem);
                            }
                            // Waits 10 ms after each row, so a large selection is spread over
                            // several dispatcher turns.
                            await Task.Delay(10);
                        }
                    }
                    else
                    {
                        targetDataGrid.GetSelectedCells();
                        System.Collections.Generic.List<object> records = new System.Collections.Generic.List<object>();
                        // Selected items are copied first because removing rows from the source
                        // can change SelectedItems during the loop.
                        for (int i = 0; i < targetDataGrid.SelectedItems.Count(); i++)
                        {
                            dynamic item = targetDataGrid.SelectedItems[i];
                            records.Add(item);
                        }

                        foreach (dynamic dataItem in records)
                        {
                            if (dataItem.Id > 0)
                            {
                                dynamic dataItem1 = dataItem;
                                DatabaseContext.Entry(dataItem1).State = EntityState.Deleted;
                            }

                            if (dataItem.PurchaseRegisterId > 0)
                            {
                                itmSource.Remove(dataItem);
                            }
                            await Task.Delay(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows handled before the exception stay deleted or marked.
                Logger.Error(ex);
            }
        }

        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// Forwards the add-new-row initiation of a child grid so the shared code can set up the
        /// new row.
        /// </summary>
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

        #endregion Event(s)
    }
}
