/*
 * Deletes the rows selected in a grid when the user confirms from that grid's context menu. Rows
 * that were saved before are also marked for deletion in one of two Entity Framework contexts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Syncfusion.Windows.Tools.Controls;
using DataTable = System.Data.DataTable;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The grid is found by walking from the menu item to its parent context menu and then to
        /// the control it was opened on.
        /// </summary>
        private void OnDeleteClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem item = sender as MenuItem;
                var contextMenu = item.Parent as ContextMenu;
                SfDataGrid sender_grid = contextMenu.PlacementTarget as SfDataGrid;
                dynamic itemSource = sender_grid.ItemsSource;

                List<dynamic> collection = new List<dynamic>();
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Rows are copied into a separate list first, so the removal loop below does
                    // not walk the live SelectedItems collection. Rows whose ViewMode is "Auto
                    // Filled Data" are left out and cannot be deleted.
                    for (int i = 0; i < sender_grid.SelectedItems.Count(); i++)
                    {
                        dynamic item_ = sender_grid.SelectedItems[i];
                        if (item_.ViewMode != "Auto Filled Data")
                        {
                            collection.Add(item_);
                        }

                    }
                    foreach (dynamic Row in collection)
                    {
                        // Only rows with a positive Id are marked Deleted, each in the context
                        // matching its ViewMode. They are deleted when that context is next saved.
                        // Rows with Id zero or less are only removed from the grid.
                        if (Row.Id > 0)
                        {
                            if (Row.ViewMode == "Purchase Register Data")
                            {
                                DatabaseContextSavedData.Entry(Row).State = System.Data.Entity.EntityState.Deleted;
                            }
                            else
                            {
                                DatabaseContextAutoFill.Entry(Row).State = System.Data.Entity.EntityState.Deleted;
                            }
                        }
                        itemSource.Remove(Row);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. Rows handled before the failure stay
                // removed.
                Logger.Error(ex);
            }
        }
    }
}
