/*
 * Flags the rows selected in a grid as uploaded, from a context-menu command. It refuses when
 * ReturnStatus contains "Return Filed" or "Submitted", then reaches the grid through the menu's
 * placement target. It gathers the selected row objects, and for each row with a positive Id it
 * sets ctlUploadFlag to "U" and marks that entry Modified in DatabaseContext; no save happens in
 * this method.
 */
using EvviTo.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using System.Linq;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if(ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your return status is  "+ ReturnStatus??"");
                    return;
                }
                // The sender must be a MenuItem inside a ContextMenu opened on an SfDataGrid; any
                // other shape throws a cast exception, which the catch logs.
                var dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                var source = dataGrid.ItemsSource;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> list = dataGrid.GetSelectedCells();
                    List<object> objCol = new List<object>();
                    foreach (var item in list)
                    {
                        objCol.Add(item.RowData);
                    }
                    // Selecting three cells in one row yields that row three times; Distinct
                    // reduces it to one entry.
                    var selectedList = objCol.Distinct().ToList();
                    if (selectedList != null && selectedList.Count > 0)
                    {
                        foreach (var i in selectedList)
                        {
                            // Rows are read through dynamic, so a row type without Id or
                            // ctlUploadFlag throws a binder exception. Rows with Id 0 or below are
                            // skipped.
                            if (((dynamic)i).Id > 0)
                            {
                                ((dynamic)i).ctlUploadFlag = "U";
                                DatabaseContext.Entry((dynamic)i).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // In row selection mode the selected items are the row objects themselves, so
                    // no de-duplication is needed.
                    for (int i = 0; i < dataGrid.SelectedItems.Count(); i++)
                    {
                        var i1 = dataGrid.SelectedItems[i];
                        if (((dynamic)i1).Id > 0)
                        {
                            var i2 = dataGrid.SelectedItems[i];
                            ((dynamic)i2).ctlUploadFlag = "U";
                            DatabaseContext.Entry((dynamic)i2).State = EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so rows flagged before the failure keep
                // their changes.
                Logger.Error(ex);
            }
        }

    }
}
