/*
 * Clears the upload flag on the grid rows selected through a context menu, so those records no
 * longer count as uploaded. The action is refused once the return status shows it was filed or
 * submitted. Each affected entity is marked Modified in DatabaseContext, but nothing is saved
 * here; the change persists only when that context is next saved.
 */
namespace EvviTo.Controls.GSTR
{
    #region NameSpaces
    using Common;
    using Syncfusion.Data.Extensions;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.UI.Xaml.Grid.Converter;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Windows;
    #endregion

    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Unmark records as uploaded
        /// </summary>
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both checks false, so the action goes ahead.
                if (ReturnStatus?.Contains("Return Filed") == true ||
                     ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                // Any failed cast or missing parent throws, and the catch below logs it.
                var gridControl = (((((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget) as SfDataGrid));
                var itemsSource = gridControl.ItemsSource;
                if (gridControl.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var selectCell = gridControl.GetSelectedCells();
                    var rows = new List<object>();
                    foreach (var item in selectCell)
                    {
                        rows.Add(item.RowData);
                    }
                    // In cell selection, several selected cells from the same row give one row.
                    // For example, three cells in one row produce a single item.
                    var selectedItems = rows.Distinct().ToList();

                    if (selectedItems != null && selectedItems.Count > 0)
                    {
                        foreach (dynamic item in selectedItems)
                        {

                            // Rows whose Id is zero or below are left as they are.
                            if (item.Id > 0)
                            {
                                item.ctlUploadFlag = "";
                                // Setting the state to Modified makes the cleared flag part of the
                                // next save.
                                DatabaseContext.Entry(item).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < gridControl.SelectedItems.Count(); i++)
                    {
                        dynamic selectedItem = gridControl.SelectedItems[i];
                        if (selectedItem.Id > 0)
                        {
                            dynamic crvDetail = gridControl.SelectedItems[i];
                            selectedItem.ctlUploadFlag = "";
                            DatabaseContext.Entry(crvDetail).State = EntityState.Modified;
                        }
                    }
                }
            }
           
            catch (Exception ex)
            {
                // Rows changed before an exception stay marked Modified.
                Logger.Error(ex);
            }
        }
    }
}
