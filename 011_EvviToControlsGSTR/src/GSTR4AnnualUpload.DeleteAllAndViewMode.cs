/*
 * Handles two actions of the GSTR4 annual upload control: clearing a whole schedule from a grid's
 * context menu, and validating GSTINs. Delete-all reads the grid that opened the menu and takes
 * the runtime type name of its first selected row to pick one DataSource table. Every record in
 * that table with Id above zero is then marked Deleted in DatabaseContext; nothing in this code
 * saves the context. Validation clears earlier schema errors, then awaits three steps in fixed
 * order: save the annual data, save the return status, validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using System.Data.Entity;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Runs only after the return-status guard and a Yes answer. It deletes every stored record
        /// of the schedule that matches the selected row's type, not only the selected rows. The
        /// selection serves just to identify which schedule the grid shows.
        /// </summary>
        private async void OnDeleteAllRowsClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both checks false, so deletion goes ahead. A status
                // such as "Return Filed" or "Submitted", or any text containing either, blocks it
                // with a message.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // Expects the sender to be a MenuItem inside a ContextMenu whose PlacementTarget
                // is an SfDataGrid. Any other arrangement yields null from an 'as' cast, and the
                // next member access throws into the catch below, which only logs.
                var menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                SfDataGrid grid = contextMenu.PlacementTarget as SfDataGrid;
                var collection = grid.ItemsSource;
                // Answering No skips all deletion and the success message.
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection mode, rows come from the selected cells. In row mode,
                    // SelectedItems is used in the else branch.
                    if (grid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var gridList = grid.GetSelectedCells();
                        var objList = new List<object>();
                        foreach (GridCellInfo cell in gridList)
                        {
                            objList.Add(cell.RowData);
                        }
                        // Several selected cells in one row share the same RowData object.
                        // Distinct collapses them, so three cells in one row become one entry.
                        var finalList = objList.Distinct().ToList();
                        if (finalList != null && finalList.Count > 0)
                        {
                            // Only the first row's class name matters, and it must match a case
                            // label exactly. Any other type falls to default, so nothing is
                            // deleted, yet the success message still appears.
                            var typeName = finalList[0].GetType().Name;
                            switch (typeName)
                            {
                                case "B2borInvoices":
                                    // ToList copies the matching records into a local list.
                                    // Removing items from that list below does not alter the
                                    // DataSource table being read.
                                    var b2borInvoices = DataSource.B2BOR.Where(x => x.Id > 0).ToList();
                                    if (b2borInvoices != null)
                                    {
                                        // Each pass marks the entity at index 0 as Deleted in the
                                        // context, then drops it from the local list. With 3
                                        // records the loop runs 3 times and stops when the list is
                                        // empty.
                                        while (b2borInvoices.Count() > 0)
                                        {
                                            DatabaseContext.Entry(b2borInvoices[0]).State = EntityState.Deleted;
                                            b2borInvoices.Remove(b2borInvoices[0]);
                                        }
                                    }
                                    break;
                                // Same pattern as above, applied to the B2BR table.
                                case "B2brInvoices":
                                    var b2brInvoices = DataSource.B2BR.Where(x => x.Id > 0).ToList();
                                    if (b2brInvoices != null)
                                    {
                                        while (b2brInvoices.Count() > 0)
                                        {
                                            DatabaseContext.Entry(b2brInvoices[0]).State = EntityState.Deleted;
                                            b2brInvoices.Remove(b2brInvoices[0]);
                                        }
                                    }
                                    break;
                                // Same pattern, applied to the B2BUR table.
                                case "B2burInvoices":
                                    var b2burInvoices = DataSource.B2BUR.Where(x => x.Id > 0).ToList();
                                    if (b2burInvoices != null)
                                    {
                                        while (b2burInvoices.Count() > 0)
                                        {
                                            DatabaseContext.Entry(b2burInvoices[0]).State = EntityState.Deleted;
                                            b2burInvoices.Remove(b2burInvoices[0]);
                                        }
                                    }
                                    break;
                                // Same pattern, applied to the Imps table.
                                case "ImpsInvoices":
                                    var impsInvoices = DataSource.Imps.Where(x => x.Id > 0).ToList();
                                    if (impsInvoices != null)
                                    {
                                        while (impsInvoices.Count() > 0)
                                        {
                                            DatabaseContext.Entry(impsInvoices[0]).State = EntityState.Deleted;
                                            impsInvoices.Remove(impsInvoices[0]);
                                        }
                                    }
                                    break;
                                // Same pattern, applied to the OutSupply table.
                                case "OutwardSupply":
                                    var outwardSupply = DataSource.OutSupply.Where(x => x.Id > 0).ToList();
                                    if (outwardSupply != null)
                                    {
                                        while (outwardSupply.Count() > 0)
                                        {
                                            DatabaseContext.Entry(outwardSupply[0]).State = EntityState.Deleted;
                                            outwardSupply.Remove(outwardSupply[0]);
                                        }
                                    }
                                    break;
                                // Same pattern, applied to the InSupply table.
                                case "InwardSupply":
                                    var inwardSupply = DataSource.InSupply.Where(x => x.Id > 0).ToList();
                                    if (inwardSupply != null)
                                    {
                                        while (inwardSupply.Count() > 0)
                                        {
                                            DatabaseContext.Entry(inwardSupply[0]).State = EntityState.Deleted;
                                            inwardSupply.Remove(inwardSupply[0]);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Awaits a short delay before the success message is shown.
                            await Task.Delay(10);
                        }
                    }
                    else if ((grid.SelectedItems?.Count ?? 0) > 0)
                    {
                        // Row selection mode. The type of the first selected item picks the
                        // schedule through the same table mapping as the cell branch. If no row is
                        // selected in either mode, nothing is deleted, but the success message
                        // below still shows.
                        var typeName = grid.SelectedItems[0].GetType().Name;
                        switch (typeName)
                        {
                            case "B2borInvoices":
                                var b2borInvoices = DataSource.B2BOR.Where(x => x.Id > 0).ToList();
                                if (b2borInvoices != null)
                                {
                                    while (b2borInvoices.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2borInvoices[0]).State = EntityState.Deleted;
                                        b2borInvoices.Remove(b2borInvoices[0]);
                                    }
                                }
                                break;
                            case "B2brInvoices":
                                var b2brInvoices = DataSource.B2BR.Where(x => x.Id > 0).ToList();
                                if (b2brInvoices != null)
                                {
                                    while (b2brInvoices.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2brInvoices[0]).State = EntityState.Deleted;
                                        b2brInvoices.Remove(b2brInvoices[0]);
                                    }
                                }
                                break;
                            case "B2burInvoices":
                                var b2burInvoices = DataSource.B2BUR.Where(x => x.Id > 0).ToList();
                                if (b2burInvoices != null)
                                {
                                    while (b2burInvoices.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2burInvoices[0]).State = EntityState.Deleted;
                                        b2burInvoices.Remove(b2burInvoices[0]);
                                    }
                                }
                                break;
                            case "ImpsInvoices":
                                var impsInvoices = DataSource.Imps.Where(x => x.Id > 0).ToList();
                                if (impsInvoices != null)
                                {
                                    while (impsInvoices.Count() > 0)
                                    {
                                        DatabaseContext.Entry(impsInvoices[0]).State = EntityState.Deleted;
                                        impsInvoices.Remove(impsInvoices[0]);
                                    }
                                }
                                break;
                            case "OutwardSupply":
                                var outwardSupply = DataSource.OutSupply.Where(x => x.Id > 0).ToList();
                                if (outwardSupply != null)
                                {
                                    while (outwardSupply.Count() > 0)
                                    {
                                        DatabaseContext.Entry(outwardSupply[0]).State = EntityState.Deleted;
                                        outwardSupply.Remove(outwardSupply[0]);
                                    }
                                }
                                break;
                            case "InwardSupply":
                                var inwardSupply = DataSource.InSupply.Where(x => x.Id > 0).ToList();
                                if (inwardSupply != null)
                                {
                                    while (inwardSupply.Count() > 0)
                                    {
                                        DatabaseContext.Entry(inwardSupply[0]).State = EntityState.Deleted;
                                        inwardSupply.Remove(inwardSupply[0]);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        await Task.Delay(10);
                    }
                    // Shown whenever the user answered Yes and no exception occurred, regardless
                    // of how many records were marked.
                    MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from casts, lookups or context access are logged only. The user sees
                // no error message, and entities marked Deleted before the failure keep that state
                // in the context.
                Logger.Error(ex);
            }
        }
        //Selectiong MOde change
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        #region GSTIN validation
        /// <summary>
        /// Triggered by the validate button. Each step is awaited in turn, so a later step starts
        /// only after the earlier one finishes.
        /// </summary>
        private async void btnValidateGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Clears errors from a previous run so that the list reflects only the validation that
            // follows. A null list is left untouched.
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }
            // Saving the annual data and then the return status before validating means
            // ValidateGSTIN works on what was just saved rather than on stale records.
            await SaveGSTR4AnnualData();
            await SaveReturnStatusData();
            await ValidateGSTIN();
        }
        #endregion
    }
}
