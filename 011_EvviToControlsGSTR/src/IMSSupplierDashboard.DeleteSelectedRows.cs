/*
 * Handles the Delete command of a grid's context menu. It finds the SfDataGrid the menu was opened
 * on, collects the selected rows, and asks the user to confirm. For each row it marks the entity
 * Deleted in DatabaseContext (or Detached if it has never been saved), then removes it from the
 * grid's ItemsSource. Cell selection and row selection each use their own path. Changing entity
 * states does not write to the database; that happens only when the context's changes are saved.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.Generic;
using EvviTo.Controls.Common;
using System.Windows.Interop;
using Syncfusion.Data.Extensions;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Data.Common;
using System.Windows.Automation.Peers;


namespace EvviTo.Controls.GSTR
{
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        #region move rows
        /// <summary>
        /// As an async void event handler, it cannot pass exceptions to a caller, so every failure
        /// is caught and logged at the end of the method.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // The sender must be a MenuItem inside a ContextMenu, and PlacementTarget must be
                // an SfDataGrid; otherwise a null or cast exception goes to the catch block.
                ContextMenu contextMenu = ((MenuItem)sender).Parent as ContextMenu;
                SfDataGrid itemsGrid = contextMenu.PlacementTarget as SfDataGrid;

                // The source is dynamic so Remove can be called on whatever collection type the
                // grid is bound to.
                dynamic src = itemsGrid.ItemsSource;
                if (itemsGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<object> deleteRows = new List<object>();
                    foreach (var selectedCell in itemsGrid.GetSelectedCells())
                    {
                        deleteRows.Add(selectedCell.RowData);
                    }

                    // Several selected cells in one row share the same RowData, so duplicates are
                    // removed; for example, three cells spread over two rows give two rows to
                    // delete.
                    var d1 = deleteRows.Distinct().ToList();

                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        foreach (var delRow in d1)
                        {
                            dynamic row = delRow;
                            bool isDeleteInvoice = false;
                            // The switch uses the runtime type name; only these eight types change
                            // state in the context, and any other row is only removed from the
                            // grid.
                            switch (delRow.GetType().Name)
                            {
                                case "SupB2BInv":
                                case "SupB2BAInv":
                                case "SupCDNRDetail":
                                case "SupCDNRADetail":
                                case "SupEcomB2BInv":
                                case "SupEcomURP2BInv":
                                case "SupEcomaB2BAInv":
                                case "SupEcomaURP2BAInv":
                                    {
                                        // A row with Id of zero or less has not been saved yet, so
                                        // it gets no database delete; it is detached instead, so
                                        // no later save inserts it.
                                        if (row.Id > 0)
                                            isDeleteInvoice = true;
                                        else
                                            DatabaseContext.Entry(row).State = System.Data.Entity.EntityState.Detached;
                                        break;
                                    }
                                default:
                                    isDeleteInvoice = false;
                                    break;
                            }
                            if (isDeleteInvoice)
                            {
                                dynamic ims = delRow;
                                DatabaseContext.Entry(ims).State = System.Data.Entity.EntityState.Deleted;
                            }

                            // The row leaves the bound collection whether it was marked Deleted,
                            // detached, or of another type.
                            src.Remove(row);


                            // The short await gives the UI thread a chance to process other work
                            // between removals.
                            await Task.Delay(10);
                        }
                    }

                    // Returning here keeps the cell-selection path from falling through to the
                    // row-selection path, even when the user answers No.
                    return;
                }

                itemsGrid.GetSelectedCells();
                List<object> selectedItemsList = new List<object>();

                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The selected items are copied into a separate list first, so the loop below
                    // goes over a fixed snapshot while src.Remove changes the grid.
                    for (int i = 0; i < itemsGrid.SelectedItems.Count(); i++)
                    {
                        dynamic si = itemsGrid.SelectedItems[i];
                        selectedItemsList.Add(si);
                    }

                    foreach (dynamic selectedItem in selectedItemsList)
                    {
                        bool isDeleteInvoice = false;
                        switch (itemsGrid.SelectedItems[0].GetType().Name)
                        {
                            case "SupB2BInv":
                            case "SupB2BAInv":
                            case "SupCDNRDetail":
                            case "SupCDNRADetail":
                            case "SupEcomB2BInv":
                            case "SupEcomURP2BInv":
                            case "SupEcomaB2BAInv":
                            case "SupEcomaURP2BAInv":
                                {
                                    // This follows the same rule as the cell path: a positive Id
                                    // is marked Deleted, and an unsaved row is detached.
                                    if (selectedItem.Id > 0)
                                        isDeleteInvoice = true;
                                    else
                                        DatabaseContext.Entry(selectedItem).State = System.Data.Entity.EntityState.Detached;
                                    break;
                                }
                            default:
                                isDeleteInvoice = false;
                                break;
                        }
                        if (isDeleteInvoice)
                        {
                            dynamic ims = selectedItem;
                            DatabaseContext.Entry(ims).State = System.Data.Entity.EntityState.Deleted;
                        }

                        // Each row is removed from the bound source after its entity state is set.
                        src.Remove(selectedItem);

                        await Task.Delay(10);
                    }

                    return;
                }
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }
        #endregion
    }
}
