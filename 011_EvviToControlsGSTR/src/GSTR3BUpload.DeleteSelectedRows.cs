/*
 * Removes the rows selected in the data grid that opened a context menu, once the user confirms.
 * It handles both cell and row selection modes, reduces the selection to row objects, and marks
 * rows of two specific entity types as Deleted in the database context when they have a positive
 * Id. Rows with a positive Gstr3BId are also removed from the grid's bound collection. Any
 * exception is logged and not rethrown.
 */
namespace EvviTo.Controls.GSTR
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using EvviTo.API;
    using EvviTo.Core;

    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {

                await Task.Delay(10);
                // The grid is reached through the context menu's placement target, so a sender
                // outside a ContextMenu on an SfDataGrid throws and ends in the catch.
                var GridDatagrid = (sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu;
                var Datagrid = (Syncfusion.UI.Xaml.Grid.SfDataGrid)GridDatagrid.PlacementTarget;
                // Dynamic lets Remove bind at runtime to whatever collection type the grid is
                // bound to.
                dynamic Gstr3BModel = Datagrid.ItemsSource;
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (Datagrid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        // Several selected cells can share a row, so Distinct below handles each
                        // row once: three cells across two rows give two objects.
                        var gridCell = Datagrid.GetSelectedCells();
                        List<dynamic> selectedRows = new List<dynamic>();
                        foreach (var item in gridCell)
                        {
                            selectedRows.Add(item.RowData);
                        }
                        foreach (var item in selectedRows.Distinct().ToList())
                        {
                            var obj = item;
                            string name = item.GetType().Name;
                            // Only these two types are marked Deleted, and only when Id is
                            // positive; other types are just removed from the grid collection.
                            if (name == "InterUnregisteredDetail" || name == "Gstr3BPastLiabilityBreakup")
                            {
                                if (obj.Id > 0)
                                {
                                    DatabaseContext.Entry(obj).State = EntityState.Deleted;
                                }
                            }

                            if (obj.Gstr3BId > 0)
                            {
                                Gstr3BModel.Remove(obj);
                            }
                        }
                    }
                    else
                    {
                        // ToList snapshots the selection, because removing items from the source
                        // can change SelectedItems during the loop.
                        foreach (var row in Datagrid.SelectedItems.ToList())
                        {

                            dynamic item = row;

                            string name = row.GetType().Name;
                            if (name == "InterUnregisteredDetail" || name == "Gstr3BPastLiabilityBreakup")
                            {
                                if (item.Id > 0)
                                {
                                    DatabaseContext.Entry(item).State = EntityState.Deleted;
                                }
                            }

                            if (item.Gstr3BId > 0)
                            {
                                Gstr3BModel.Remove(item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches runtime binder errors when a row lacks Id or Gstr3BId.
                Logger.Error(ex);
            }
        }
    }
}
