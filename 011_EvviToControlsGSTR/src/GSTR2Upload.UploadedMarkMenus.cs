/*
 * Lets the user change the software upload flag on GSTR2 records, either by clearing it for chosen
 * schedules or by setting it on selected grid rows. Both handlers stop with a message when
 * ReturnStatus contains "Return Filed" or "Submitted". Clearing stores the chosen schedule names
 * in lstUnmarkAsUploadedSchedules and then saves through SaveGSTR2Data. Marking only changes
 * entity state in DatabaseContext.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when the schedule drop-down closes. It collects the checked schedule names and asks
        /// for confirmation, then clears their flags and saves, raising SaveDataBegin before the
        /// awaited save and SaveDataCompleted after it.
        /// </summary>
        private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both checks false, so the action goes ahead.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                // Rebuilt on each close so that only the schedules checked right now are cleared.
                lstUnmarkAsUploadedSchedules = new List<string>();
                // The casts expect the sender to be a DropDownButtonAdv holding a CheckListBox;
                // any other sender throws and is caught below.
                foreach (CheckListBoxItem item in (((DropDownButtonAdv)(sender)).Content as CheckListBox).SelectedItems)
                {
                    lstUnmarkAsUploadedSchedules.Add(item.Content.ToString());
                }
                if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    // Clearing happens before the save so that SaveGSTR2Data writes the changed
                    // flags.
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR2Data();
                    SaveDataCompleted?.Invoke(sender, e);

                }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("Unable to unmark records as uploaded: " + ex.Message);
            }
            InProgress = false;
        }

        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                // The grid is reached through the context menu that owns the clicked menu item.
                var dataGrid = ((ContextMenu)((MenuItem)sender).Parent).PlacementTarget as SfDataGrid;
                // In cell selection several cells can share one row, so row objects are gathered
                // and de-duplicated. For example, three selected cells on two rows give two
                // updates.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> gridCellInfo = dataGrid.GetSelectedCells();
                    List<object> info = new List<object>();
                    foreach (GridCellInfo info2 in gridCellInfo)
                    {
                        info.Add(info2.RowData);
                    }
                    var lstUpdateRows = info.Distinct().ToList();
                    if (lstUpdateRows != null && lstUpdateRows.Count > 0)
                    {
                        foreach (dynamic info1 in lstUpdateRows)
                        {
                            // Rows whose Id is 0 or less are skipped.
                            if (info1.Id > 0)
                            {
                                info1.ctlUploadFlag = "U";
                                // This only marks the entity as modified in DatabaseContext;
                                // nothing is saved in this method.
                                DatabaseContext.Entry(info1).State = System.Data.Entity.EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < (dataGrid.SelectedItems).Cast<object>().Count(); i++)
                    {
                        dynamic item = (dataGrid.SelectedItems)[i];
                        if (item.Id > 0)
                        {
                            dynamic item1 = (dataGrid.SelectedItems)[i];
                            item1.ctlUploadFlag = "U";
                            DatabaseContext.Entry(item1).State = System.Data.Entity.EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here, with no message to the user, unlike the unmark
                // handler.
                Logger.Error(ex);
            }
        }
    }
}
