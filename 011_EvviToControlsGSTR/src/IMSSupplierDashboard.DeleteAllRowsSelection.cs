/*
 * Holds the event handlers for the supplier dashboard's grids and schedule check lists. The
 * delete-all handler finds the grid that opened a context menu. It uses the runtime type name of
 * the first selected row or cell to pick one of eight DataSource collections, then marks every
 * entity in that collection with a positive Id as Deleted in the shared DatabaseContext. No save
 * is called here, so those deletions reach the database only when the context is next saved. The
 * check-list handlers spread one item's selection to its siblings while applying the
 * LicenseVersion and IsCorporateVersion limits, and the summary grid handler merges column 0 cells
 * in pairs of rows once DownloadDataPresent is set.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Marks every stored row of the clicked grid's schedule for deletion, not just the
        /// selected ones; the selection is read only to learn the row type. Entities are only
        /// flagged in DatabaseContext, so they leave the database on the context's next save, and
        /// the success message depends on the tracker's Deleted count rising. Any exception is
        /// caught and logged, including the one raised when the menu's placement target is not an
        /// SfDataGrid.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Walks from the clicked MenuItem up to its ContextMenu and then to the control
                // that opened it; each as-cast yields null if the chain has another shape, and the
                // next member access then throws into the catch block.
                var item = ((((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid));
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Takes a snapshot of the tracked entries already in Deleted state before this
                    // click, so the final comparison counts only what this handler marks and
                    // ignores deletions still pending from earlier actions.
                    int deletedBefore = DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted);
                    // In cell selection mode the rows are recovered from the selected cells;
                    // otherwise SelectedItems is used in the branch below.
                    if (item.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var RowItems = item.GetSelectedCells();
                        List<object> Rows = new List<object>();
                        foreach (var r in RowItems)
                        {
                            Rows.Add(r.RowData);
                        }
                        // Cells in the same row share one RowData object, so Distinct collapses
                        // them; for example, five cells spread over two rows give two entries.
                        // Only the first entry is used afterwards.
                        var NRows = Rows.Distinct().ToList();
                        if (NRows.Count() > 0)
                        {
                            // The type name of the first selected row picks the schedule; a name
                            // that matches no case marks nothing, so the success message stays
                            // hidden.
                            var type = NRows[0].GetType().Name;
                            switch (type)
                            {
                                case "SupB2BInv":
                                    // Only entities with an Id greater than 0 are taken; ToList
                                    // copies them, so removing items from tList1 shrinks only that
                                    // copy and never DataSource.SupB2BInvs itself.
                                    var tList1 = DataSource.SupB2BInvs.Where(x => x.Id > 0).ToList();
                                    if (tList1 != null)
                                    {
                                        // Each pass marks the head of the copy as Deleted and
                                        // drops it, so the loop runs exactly once per matched
                                        // entity; an entity the context was not tracking is
                                        // attached by Entry and then flagged.
                                        while (tList1.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupB2BInv>(tList1[0]).State = EntityState.Deleted;
                                            tList1.Remove(tList1[0]);
                                        }
                                    }
                                    break;
                                // Repeats the SupB2BInv steps for the SupB2BAInvs collection; each
                                // case below does the same for its own collection and entity type.
                                case "SupB2BAInv":
                                    var tList2 = DataSource.SupB2BAInvs.Where(x => x.Id > 0).ToList();
                                    if (tList2 != null)
                                    {
                                        while (tList2.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupB2BAInv>(tList2[0]).State = EntityState.Deleted;
                                            tList2.Remove(tList2[0]);
                                        }
                                    }
                                    break;
                                case "SupCDNRDetail":
                                    var tList3 = DataSource.SupCDNR.Where(x => x.Id > 0).ToList();
                                    if (tList3 != null)
                                    {
                                        while (tList3.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupCDNRDetail>(tList3[0]).State = EntityState.Deleted;
                                            tList3.Remove(tList3[0]);
                                        }
                                    }
                                    break;
                                case "SupCDNRADetail":
                                    var tList4 = DataSource.SupCDNRA.Where(x => x.Id > 0).ToList();
                                    if (tList4 != null)
                                    {
                                        while (tList4.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupCDNRADetail>(tList4[0]).State = EntityState.Deleted;
                                            tList4.Remove(tList4[0]);
                                        }
                                    }
                                    break;
                                case "SupEcomB2BInv":
                                    var tList5 = DataSource.SupEcomB2B.Where(x => x.Id > 0).ToList();
                                    if (tList5 != null)
                                    {
                                        while (tList5.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupEcomB2BInv>(tList5[0]).State = EntityState.Deleted;
                                            tList5.Remove(tList5[0]);
                                        }
                                    }
                                    break;
                                case "SupEcomURP2BInv":
                                    var tList6 = DataSource.SupEcomURP2B.Where(x => x.Id > 0).ToList();
                                    if (tList6 != null)
                                    {
                                        while (tList6.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupEcomURP2BInv>(tList6[0]).State = EntityState.Deleted;
                                            tList6.Remove(tList6[0]);
                                        }
                                    }
                                    break;
                                case "SupEcomaB2BAInv":
                                    var tList7 = DataSource.SupEcomaB2BA.Where(x => x.Id > 0).ToList();
                                    if (tList7 != null)
                                    {
                                        while (tList7.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupEcomaB2BAInv>(tList7[0]).State = EntityState.Deleted;
                                            tList7.Remove(tList7[0]);
                                        }
                                    }
                                    break;
                                case "SupEcomaURP2BAInv":
                                    var tList8 = DataSource.SupEcomaURP2BA.Where(x => x.Id > 0).ToList();
                                    if (tList8 != null)
                                    {
                                        while (tList8.Count() > 0)
                                        {
                                            DatabaseContext.Entry<IMSSUPModel.SupEcomaURP2BAInv>(tList8[0]).State = EntityState.Deleted;
                                            tList8.Remove(tList8[0]);
                                        }
                                    }
                                    break;
                            }
                            // Briefly yields back to the UI thread's dispatcher before the handler
                            // goes on to the success check.
                            await Task.Delay(10);
                        }
                    }
                    else if (item.SelectedItems.Count() > 0)
                    {
                        // In row selection mode, too, only the first selected item's type matters;
                        // every row of that type with a positive Id is marked, whatever else is
                        // selected.
                        var type = item.SelectedItems[0].GetType().Name;
                        switch (type)
                        {
                            // Each case here matches the cell-mode switch above, with one
                            // DataSource collection for each type name.
                            case "SupB2BInv":
                                var tList1 = DataSource.SupB2BInvs.Where(x => x.Id > 0).ToList();
                                if (tList1 != null)
                                {
                                    while (tList1.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupB2BInv>(tList1[0]).State = EntityState.Deleted;
                                        tList1.Remove(tList1[0]);
                                    }
                                }
                                break;
                            case "SupB2BAInv":
                                var tList2 = DataSource.SupB2BAInvs.Where(x => x.Id > 0).ToList();
                                if (tList2 != null)
                                {
                                    while (tList2.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupB2BAInv>(tList2[0]).State = EntityState.Deleted;
                                        tList2.Remove(tList2[0]);
                                    }
                                }
                                break;
                            case "SupCDNRDetail":
                                var tList3 = DataSource.SupCDNR.Where(x => x.Id > 0).ToList();
                                if (tList3 != null)
                                {
                                    while (tList3.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupCDNRDetail>(tList3[0]).State = EntityState.Deleted;
                                        tList3.Remove(tList3[0]);
                                    }
                                }
                                break;
                            case "SupCDNRADetail":
                                var tList4 = DataSource.SupCDNRA.Where(x => x.Id > 0).ToList();
                                if (tList4 != null)
                                {
                                    while (tList4.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupCDNRADetail>(tList4[0]).State = EntityState.Deleted;
                                        tList4.Remove(tList4[0]);
                                    }
                                }
                                break;
                            case "SupEcomB2BInv":
                                var tList5 = DataSource.SupEcomB2B.Where(x => x.Id > 0).ToList();
                                if (tList5 != null)
                                {
                                    while (tList5.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupEcomB2BInv>(tList5[0]).State = EntityState.Deleted;
                                        tList5.Remove(tList5[0]);
                                    }
                                }
                                break;
                            case "SupEcomURP2BInv":
                                var tList6 = DataSource.SupEcomURP2B.Where(x => x.Id > 0).ToList();
                                if (tList6 != null)
                                {
                                    while (tList6.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupEcomURP2BInv>(tList6[0]).State = EntityState.Deleted;
                                        tList6.Remove(tList6[0]);
                                    }
                                }
                                break;
                            case "SupEcomaB2BAInv":
                                var tList7 = DataSource.SupEcomaB2BA.Where(x => x.Id > 0).ToList();
                                if (tList7 != null)
                                {
                                    while (tList7.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupEcomaB2BAInv>(tList7[0]).State = EntityState.Deleted;
                                        tList7.Remove(tList7[0]);
                                    }
                                }
                                break;
                            case "SupEcomaURP2BAInv":
                                var tList8 = DataSource.SupEcomaURP2BA.Where(x => x.Id > 0).ToList();
                                if (tList8 != null)
                                {
                                    while (tList8.Count() > 0)
                                    {
                                        DatabaseContext.Entry<IMSSUPModel.SupEcomaURP2BAInv>(tList8[0]).State = EntityState.Deleted;
                                        tList8.Remove(tList8[0]);
                                    }
                                }
                                break;
                        }
                        await Task.Delay(10);
                    }
                    // This message appears only when rows were marked for deletion, not when the
                    // selection is empty or the row type matches no case.
                    if (DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted) > deletedBefore)
                        MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards the month selection change, with the original sender and arguments, to
        /// MonthChanged subscribers; if none are attached, nothing happens.
        /// </summary>
        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonthChanged?.Invoke(sender, e);
        }

        private void ReturnFormSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// When any item becomes selected, every other item in its CheckListBox except the one
        /// captioned "Select All" is selected too, subject to the licence limits below. Items must
        /// be CheckListBoxItem instances with Content; otherwise the cast or ToString throws, and
        /// DBError logs it against ProgressPanel.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem CurrentControl = sender as CheckListBoxItem;
                // The parent CheckListBox supplies the sibling list; if the item sits in another
                // kind of parent, clb is null and the loop below throws into the catch block.
                CheckListBox clb = (CurrentControl.Parent) as CheckListBox;
                if (CurrentControl.IsSelected == true)
                {
                    foreach (CheckListBoxItem item in clb.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            // Without LicenseVersion, captions ending in "A" or containing
                            // "Ammendment" are forced off; for example, "B2BA" stays unselected
                            // while "B2B" is selected.
                            if ((item.Content.ToString().EndsWith("A") || item.Content.ToString().Contains("Ammendment")) && LicenseVersion == false)
                            {
                                item.IsSelected = false;
                            }
                            else item.IsSelected = true;
                            // This check runs after the licence rule and overrides it. For
                            // example, with LicenseVersion true and IsCorporateVersion false, a
                            // caption starting with "ECOM" is first selected above and then
                            // cleared here.
                            if (item.Content.ToString().StartsWith("ECOM") || item.Content.ToString().StartsWith("ECOMA"))
                            {
                                if (IsCorporateVersion == false) item.IsSelected = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clearing any item clears every item except "Select All"; that item keeps its state
        /// unless it is the one being cleared.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem CurrentControl = sender as CheckListBoxItem;
                CheckListBox clb = (CurrentControl.Parent) as CheckListBox;
                // Acts only once the sender has actually turned unselected, so the cascade follows
                // its real state rather than the raised event alone.
                if (CurrentControl.IsSelected == false)
                {
                    foreach (CheckListBoxItem item in clb.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                            item.IsSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Merges column 0 cells in vertical pairs once DownloadDataPresent is true; before that,
        /// every cell keeps its own range.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent == true)
                {
                    // Indexes of -1 end the handler without setting Range or Handled, so the grid
                    // keeps its default layout for those cells.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                        return;
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        // Odd row indexes start a pair: row 1 covers rows 1 and 2, and row 3
                        // covers rows 3 and 4. Even rows get no range here because they fall
                        // inside the pair above them.
                        if ((e.RowColumnIndex.RowIndex % 2) > 0)
                        {
                            // The arguments give left and right column 0 and top and bottom rows r
                            // and r+1, so the cell spans one column and two rows.
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, (e.RowColumnIndex.RowIndex + 1));
                            // Handled tells the grid to use the Range just set instead of its own
                            // default for this cell.
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
