/*
 * Handles the grid context menu's delete command for GSTR-2 upload rows. It refuses when the
 * return status mentions filing or submission, asks for confirmation, gathers the row objects
 * behind the selection, marks stored rows as deleted in the database context and removes rows from
 * the grid's bound collection. Changes are only marked on the context; no save call is made here.
 */
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;

using EvviTo.Core;
using EvviTo.API;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// The GSTR-2 Upload UserControl.
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {

        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            #region Delete - Row - Click
            try
            {
                // Awaits a 10 ms delay before any checks; the rest of the handler then resumes on
                // the captured UI context.
                await Task.Delay(10);
                // A null status passes both checks, because the null-conditional call yields null,
                // which is not equal to true.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {

                    MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }


                // The menu item's parent ContextMenu is placed on the grid that was right-clicked,
                // so this finds the grid to delete from; any other sender shape throws and is
                // logged below.
                SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                dynamic observableCollection = dataGrid.ItemsSource;
                var ids = new System.Collections.Generic.List<dynamic>();
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Several selected cells can share one row, so their row objects are
                    // de-duplicated; for example, three cells across two rows give two items.
                    if (dataGrid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        var cells = dataGrid.GetSelectedCells();

                        var selectedCells = new System.Collections.Generic.List<dynamic>();
                        foreach (GridCellInfo cellInfo in cells)
                        {
                            selectedCells.Add(cellInfo.RowData);
                        }
                        foreach (dynamic item in selectedCells.Distinct().ToList())
                        {
                            ids.Add(item);
                        }

                        foreach (dynamic id in ids)
                        {
                            // A positive Id marks a stored row, and setting its entry to Deleted
                            // queues its removal; rows with Id 0 are not touched in the context.
                            if (id.Id > 0)
                            {
                                DatabaseContext.Entry(id).State = EntityState.Deleted;
                            }
                            // Only rows with a positive Gstr2Id leave the bound collection and so
                            // disappear from the grid.
                            if (id.Gstr2Id > 0)
                            {
                                observableCollection.Remove(id);
                            }
                        }
                    }
                    else
                    {
                        // Selected items are copied into a separate list before any removal, so
                        // the loop below walks a fixed set while the collection shrinks.
                        for (int i = 0; i < dataGrid.SelectedItems.Count(); i++)
                        {
                            var item = dataGrid.SelectedItems[i];
                            ids.Add(item);
                        }
                        foreach (dynamic id in ids)
                        {
                            if (id.Id > 0)
                            {
                                DatabaseContext.Entry(id).State = EntityState.Deleted;
                            }
                            if (id.Gstr2Id > 0)
                            {
                                observableCollection.Remove(id);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {

                // Any failure, including a row without an Id or Gstr2Id member, is logged and not
                // shown to the user.
                Logger.Error(ex);
            }

            #endregion
        }



    }
}
