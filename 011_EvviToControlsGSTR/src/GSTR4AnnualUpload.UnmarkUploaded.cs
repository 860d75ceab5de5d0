/*
 * Clears the upload flag on rows selected through a grid context menu, unless the return status
 * shows the return as filed or submitted. Rows come from the selected cells or the selected items,
 * depending on the grid's selection unit. A row with a positive Id and no receiver action of A or
 * DA is also marked Modified on the shared database context. Other rows only have the flag cleared
 * in memory. Any exception is logged rather than shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is a substring match, so any status text containing either phrase blocks
                // the action, and a null status lets it proceed.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // The clicked item must sit in a ContextMenu opened on an SfDataGrid; otherwise a
                // cast throws and the outer handler logs it.
                SfDataGrid sfDataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                var gridItemSource = sfDataGrid.ItemsSource;
                if (sfDataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> singleSelectedCellsList = sfDataGrid.GetSelectedCells();
                    List<object> selecteItemsList = new List<object>();
                    foreach (GridCellInfo itm in singleSelectedCellsList)
                    {
                        selecteItemsList.Add(itm.RowData);
                    }
                    // The distinct list only decides whether to continue, because the loop below
                    // walks every selected cell, so a row with three selected cells is processed
                    // three times.
                    List<object> uniqueSelectedItems = selecteItemsList.Distinct().ToList();
                    if (uniqueSelectedItems != null && uniqueSelectedItems.Count > 0)
                    {
                        foreach (var sourceData in singleSelectedCellsList)
                        {
                            var row = sourceData.RowData as dynamic;
                            bool blnIsValidRecord = false;
                            if (row.Id > 0)
                                blnIsValidRecord = true;
                            // A row type without an ActionByReceiver member throws a binder
                            // exception here, which is swallowed, so validity rests on Id alone.
                            try
                            {
                                if (row.ActionByReceiver == "A" || row.ActionByReceiver == "DA")
                                    blnIsValidRecord = false;
                            }
                            catch { }
                            if (blnIsValidRecord)
                            {
                                row.ctlUploadFlag = "";
                                // Only rows with an Id above zero are marked Modified, so the
                                // context tracks the cleared flag for its next save.
                                DatabaseContext.Entry(row).State = EntityState.Modified;
                            }
                            else
                            {
                                row.ctlUploadFlag = "";
                            }
                        }
                    }
                }
                else
                {
                    // In row selection mode, the same rules apply to each selected item, read by
                    // index.
                    int counter = sfDataGrid.SelectedItems.Count();
                    for (int i = 0; i < counter; i++)
                    {
                        object sourceItem = sfDataGrid.SelectedItems[i];
                        var row = sourceItem as dynamic;
                        bool blnIsValidRecord = false;
                        if (row.Id > 0)
                            blnIsValidRecord = true;
                        try
                        {
                            if (row.ActionByReceiver == "A" || row.ActionByReceiver == "DA")
                                blnIsValidRecord = false;
                        }
                        catch { }
                        if (blnIsValidRecord)
                        {
                            row.ctlUploadFlag = "";
                            DatabaseContext.Entry(row).State = EntityState.Modified;
                        }
                        else
                        {
                            row.ctlUploadFlag = "";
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
