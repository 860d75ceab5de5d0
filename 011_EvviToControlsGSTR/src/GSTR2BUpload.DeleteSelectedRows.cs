/*
 * Deletes the rows selected in a data grid after the user confirms, in either cell or row
 * selection mode. Each chosen row object with a positive Id is marked Deleted in the
 * DatabaseContext. Each one with a positive Gstr2BId is removed from the grid's item source. Any
 * exception is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using Syncfusion;
using Syncfusion.XlsIO;
using System.Resources;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {
        public void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handler expects to be raised by a MenuItem inside a ContextMenu opened on
                // the grid; any other sender fails these casts and the exception is logged.
                SfDataGrid sfGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Declared dynamic so that Remove binds at runtime to whatever collection the grid
                // is bound to.
                dynamic ASList = sfGrid.ItemsSource;
                List<dynamic> deletedItems = new List<dynamic>();
                if (System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        List<GridCellInfo> deletedRows = sfGrid.GetSelectedCells().ToList();
                        List<dynamic> selRows = new List<dynamic>();
                        foreach (var row in deletedRows)
                        {
                            selRows.Add(row.RowData);
                        }
                        // Distinct keeps one entry per row: three selected cells spread over two
                        // rows give three RowData entries but two items.
                        foreach (var items in selRows.Distinct().ToList())
                        {
                            deletedItems.Add(items);
                        }

                        foreach (var item in deletedItems)
                        {
                            // Id and Gstr2BId are resolved at runtime, so a row type without them
                            // throws; rows handled before that stay marked or removed, and the
                            // rest are skipped.
                            if (item.Id > 0)
                            {
                                DatabaseContext.Entry(item).State = System.Data.Entity.EntityState.Deleted;
                            }
                            if (item.Gstr2BId > 0)
                            {
                                ASList.Remove(item);
                            }
                        }
                    }
                    else
                    {

                        // Selected items are copied into deletedItems first, so removing rows from
                        // the source does not change the list being iterated.
                        for (int i = 0; i < sfGrid.SelectedItems.Count; i++)
                        {
                            var items = sfGrid.SelectedItems[i];
                            deletedItems.Add(items);
                        }
                        foreach (var item in deletedItems)
                        {
                            if (item.Id > 0)
                            {
                                DatabaseContext.Entry(item).State = System.Data.Entity.EntityState.Deleted;
                            }
                            if (item.Gstr2BId > 0)
                            {
                                ASList.Remove(item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
