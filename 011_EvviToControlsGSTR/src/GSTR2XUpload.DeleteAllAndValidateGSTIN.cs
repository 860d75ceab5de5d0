/*
 * Handles two actions on the GSTR-2X upload control: clearing a whole schedule from its grid, and
 * running GSTIN validation. The delete handler finds the grid through the context menu's placement
 * target. It uses the runtime type name of the first selected row or cell to pick one of the
 * DataSource collections, then marks every record in that collection with a positive Id as Deleted
 * in DatabaseContext. The validate handler empties SchemaErrorList, then awaits three steps in a
 * fixed order: data save, return-status save and GSTIN validation. Grid view-mode changes are
 * passed straight on to ViewModeChanged subscribers.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2XUpload : ApiUCBase
    {
        #region Private Variables

        #endregion


        #region Public Variables
        /// <summary>
        /// Holds schema error messages; the validate handler empties it before each run when it has
        /// entries and leaves a null list alone.
        /// </summary>
        public IList<string> SchemaErrorList { get; set; }

        #endregion

        /// <summary>
        /// Called when [delete all rows click].
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blocks deletion when the status contains either phrase as a case-sensitive
                // substring. A null ReturnStatus makes both checks false through the ?? fallback,
                // so deletion is allowed.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    System.Windows.MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // Expects the sender to be a MenuItem directly inside a ContextMenu whose
                // PlacementTarget is an SfDataGrid. Any other arrangement makes a cast throw,
                // which the catch below logs.
                ContextMenu typmenu = ((MenuItem)sender).Parent as ContextMenu;
                var sfdatagrid = (SfDataGrid)(typmenu).PlacementTarget;
                var selectedItems = sfdatagrid.ItemsSource;

                var confirmMessage = string.Format("Do you want to delete All Rows (Records) for selected schedule?");
                if (System.Windows.MessageBox.Show(confirmMessage, "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The selection only tells which schedule the grid shows. Deletion then covers
                    // the whole collection, not just the selected rows. For example, one selected
                    // TCS cell among 50 TCS records with positive Ids marks all 50 as Deleted.
                    if (sfdatagrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var selectedCells = sfdatagrid.GetSelectedCells();
                        var selectedRows = new List<object>();
                        // rows would be repeated for all the cells selected in same row, so extracting unique rows.
                        foreach (var selectedCell in selectedCells)
                        {
                            selectedRows.Add(selectedCell.RowData);
                        }

                        // Distinct compares the row objects, so three cells in one row leave a
                        // single entry.
                        var selectedRowDistinct = selectedRows.Distinct().ToList();
                        // With nothing selected, no schedule is chosen and no records are touched.
                        if (selectedRowDistinct.Count() > 0)
                        {
                            // Only the first row's type name decides the case. A type name that
                            // matches none of the four cases falls to default and deletes nothing.
                            switch (selectedRowDistinct[0].GetType().Name)
                            {
                                case "TDS":
                                    // Records with Id of zero or less are left untouched by the
                                    // filter. ToList gives a separate list, so removing items from
                                    // it below does not change the source collection itself.
                                    var AllRecordsTDS = DataSource.TDS.Where(x => x.Id > 0)?.ToList();
                                    if (AllRecordsTDS != null)
                                    {
                                        // Takes the head item each pass, marks it Deleted on the
                                        // context, then drops it from the local list. The loop
                                        // ends once every copied record has been marked.
                                        while (AllRecordsTDS.Count() > 0)
                                        {
                                            DatabaseContext.Entry(AllRecordsTDS[0]).State = EntityState.Deleted;
                                            AllRecordsTDS.Remove(AllRecordsTDS[0]);
                                        }
                                    }
                                    break;
                                case "TDSA":
                                    var AllRecordsTDSA = DataSource.TDSA.Where(x => x.Id > 0)?.ToList();
                                    if (AllRecordsTDSA != null)
                                    {
                                        while (AllRecordsTDSA.Count() > 0)
                                        {
                                            DatabaseContext.Entry(AllRecordsTDSA[0]).State = EntityState.Deleted;
                                            AllRecordsTDSA.Remove(AllRecordsTDSA[0]);
                                        }

                                    }
                                    break;
                                case "TCS":
                                    var AllRecordsTCS = DataSource.TCS.Where(x => x.Id > 0)?.ToList();
                                    if (AllRecordsTCS != null)
                                    {
                                        while (AllRecordsTCS.Count() > 0)
                                        {
                                            DatabaseContext.Entry(AllRecordsTCS[0]).State = EntityState.Deleted;
                                            AllRecordsTCS.Remove(AllRecordsTCS[0]);
                                        }
                                    }
                                    break;
                                case "TCSA":
                                    var AllRecordsTCSA = DataSource.TCSA.Where(x => x.Id > 0)?.ToList();
                                    if (AllRecordsTCSA != null)
                                    {
                                        while (AllRecordsTCSA.Count() > 0)
                                        {
                                            DatabaseContext.Entry(AllRecordsTCSA[0]).State = EntityState.Deleted;
                                            AllRecordsTCSA.Remove(AllRecordsTCSA[0]);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Waits 10 ms asynchronously before the completion message is shown.
                            await Task.Delay(10);
                        }
                    }
                    else if (sfdatagrid.SelectedItems.Count() > 0)
                    {

                        // Row-selection mode uses the first SelectedItems entry to choose the
                        // schedule. It then clears the whole collection in the same way as the
                        // cell path.
                        switch (sfdatagrid.SelectedItems[0].GetType().Name)
                        {
                            case "TDS":
                                var AllRecordsTDS = DataSource.TDS.Where(x => x.Id > 0)?.ToList();
                                if (AllRecordsTDS != null)
                                {
                                    while (AllRecordsTDS.Count() > 0)
                                    {
                                        DatabaseContext.Entry(AllRecordsTDS[0]).State = EntityState.Deleted;
                                        AllRecordsTDS.Remove(AllRecordsTDS[0]);
                                    }
                                }
                                break;
                            case "TDSA":
                                var AllRecordsTDSA = DataSource.TDSA.Where(x => x.Id > 0)?.ToList();
                                if (AllRecordsTDSA != null)
                                {
                                    while (AllRecordsTDSA.Count() > 0)
                                    {
                                        DatabaseContext.Entry(AllRecordsTDSA[0]).State = EntityState.Deleted;
                                        AllRecordsTDSA.Remove(AllRecordsTDSA[0]);
                                    }
                                }
                                break;
                            case "TCS":
                                var AllRecordsTCS = DataSource.TCS.Where(x => x.Id > 0)?.ToList();
                                if (AllRecordsTCS != null)
                                {
                                    while (AllRecordsTCS.Count() > 0)
                                    {
                                        DatabaseContext.Entry(AllRecordsTCS[0]).State = EntityState.Deleted;
                                        AllRecordsTCS.Remove(AllRecordsTCS[0]);
                                    }
                                }
                                break;
                            case "TCSA":
                                var AllRecordsTCSA = DataSource.TCSA.Where(x => x.Id > 0)?.ToList();
                                if (AllRecordsTCSA != null)
                                {
                                    while (AllRecordsTCSA.Count() > 0)
                                    {
                                        DatabaseContext.Entry(AllRecordsTCSA[0]).State = EntityState.Deleted;
                                        AllRecordsTCSA.Remove(AllRecordsTCSA[0]);
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        await Task.Delay(10);
                    }

                    // Shown for every confirmed click that gets this far without an exception,
                    // including when no rows were selected or no case matched.
                    System.Windows.MessageBox.Show("All Rows Deleted Successfully.");
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast on the menu or grid, is logged and not
                // rethrown, so the success message is skipped.
                Logger.Error(ex);
            }


        }
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null-conditional invoke makes this a no-op when nothing is subscribed; sender
            // and arguments are passed on unchanged.
            ViewModeChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// Called when [button validate GSTIN click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private async void btnValidateGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the existing instance, rather than replacing it, keeps the same list object
            // referenced by SchemaErrorList.
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }
            // Each awaited step starts only after the previous one completes. An exception in an
            // earlier step stops the later ones from running.
            await SaveGSTR2XData();
            await SaveReturnStatusData();
            await ValidateGSTIN();
        }
    }
}
