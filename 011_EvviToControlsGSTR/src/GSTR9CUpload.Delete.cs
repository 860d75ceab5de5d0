/*
 * Deletes the rows chosen in a grid when its context menu's delete item is clicked. The handler
 * finds the grid through the menu's placement target and asks the user to confirm. It then gathers
 * the selected rows, either from the selected cells or from the selected rows. Each row with a
 * positive Id is marked Deleted, both on the row and in the shared DatabaseContext. Each row with
 * a positive Gstr9CId is removed from the grid's items.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Core;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using System.Windows.Threading;
using System.Dynamic;
using Window = System.Windows.Window;
using DataTable = System.Data.DataTable;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using System.Data.Entity.Infrastructure;
using System.Data;
using System.IO.Packaging;
using System.Windows.Markup;
using Newtonsoft.Json;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase, System.Windows.Markup.IComponentConnector
    {
        #region Events
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The continuation resumes on the WPF UI thread's synchronization context, so the
                // grid is still touched only from that thread.
                await Task.Delay(10);
                {
                    // The sender must be a MenuItem inside a ContextMenu placed on an SfDataGrid;
                    // anything else throws here and is logged below.
                    SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                    // Typed dynamic so that Remove binds at runtime to whatever collection the
                    // grid holds.
                    dynamic ItemSource = dataGrid.ItemsSource;
                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                        {
                            var cellInfo = dataGrid.GetSelectedCells();
                            var rowDataList = new List<object>();
                            foreach (var item in cellInfo)
                            {
                                rowDataList.Add(item.RowData);
                            }
                            // Several selected cells in one row give repeated row objects;
                            // Distinct keeps one per row, so three cells across two rows give two
                            // rows.
                            var distinctrowDataList = rowDataList.Distinct().ToList();
                            if (distinctrowDataList != null && distinctrowDataList.Count > 0)
                            {
                                foreach (dynamic item in distinctrowDataList)
                                {
                                    var itemID = item;
                                    // Only rows with a positive Id get the Deleted state; rows
                                    // with zero or negative Id are never marked.
                                    if ((itemID.Id > 0))
                                    {
                                        item.State = EntityState.Deleted;
                                        DatabaseContext.Entry(item).State = EntityState.Deleted;
                                    }
                                    // This check is separate from the Id check, so a row with a
                                    // positive Id and a Gstr9CId of zero is marked Deleted but
                                    // stays in the grid.
                                    if ((itemID.Gstr9CId > 0))
                                    {
                                        ItemSource.Remove(item);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The loop runs over a copied list, so removing rows from the source
                            // cannot shift its indices.
                            var selectedItems = dataGrid.SelectedItems.ToList();
                            for (int i = 0; i < selectedItems.Count(); i++)
                            {
                                dynamic item = selectedItems[i];
                                if ((item.Id > 0))
                                {
                                    item.State = EntityState.Deleted;
                                    DatabaseContext.Entry(item).State = EntityState.Deleted;
                                }
                                if ((item.Gstr9CId > 0))
                                {
                                    ItemSource.Remove(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through leaves earlier rows already marked or removed.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
