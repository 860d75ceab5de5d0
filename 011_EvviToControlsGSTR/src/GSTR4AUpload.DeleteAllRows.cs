/*
 * Handles a grid context-menu command that, after a Yes/No prompt, marks every record with a
 * positive Id in one schedule's DataSource collection as Deleted in DatabaseContext. The grid
 * comes from the menu's PlacementTarget. The schedule is chosen from the runtime type name of the
 * first selected row, read from selected cells in cell-selection mode and from SelectedItems
 * otherwise. The rows to delete come from DataSource, not from the selection, and nothing is saved
 * here, so the Deleted states stay pending in the context. The change tracker's Deleted count,
 * taken before and after, decides whether the success message is shown.
 */
using Microsoft.Win32;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AUpload.xaml
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Because this is an async void handler, the try/catch inside it is the only place its
        /// exceptions are handled; the awaited delays run inside that try.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Expects the sender to be a MenuItem placed directly in a ContextMenu. Any other
                // arrangement throws InvalidCastException, which the catch below logs.
                ContextMenu parent = (ContextMenu)((MenuItem)sender).Parent;
                // PlacementTarget is the grid the menu was opened on, so one handler can serve
                // several schedule grids.
                SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;
                var itemsSource = sfDataGrid.ItemsSource;
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows",
                       MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Entries already Deleted before this run, for example from an earlier unsaved
                    // run, make up the baseline. If 3 are pending and this run marks 5 more, the
                    // later count is 8 > 3.
                    int deletedBefore = DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted);
                    // In cell-selection mode the grid exposes cells rather than rows, so rows are
                    // recovered from the cells.
                    if (sfDataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var selectedCells = sfDataGrid.GetSelectedCells();


                        List<object> selectedItems = new List<object>();
                        foreach (var cell in selectedCells)
                        {
                            // RowData is the bound object of the cell's row, so several cells on
                            // one row add the same object more than once.
                            selectedItems.Add(cell.RowData);
                        }
                        // Collapses repeated rows. Four selected cells spread over two rows leave
                        // two items.
                        var distinctItems = selectedItems.Distinct().ToList();
                        {
                            if (distinctItems != null && distinctItems.Count() > 0)
                            {
                                // Only the first item's type picks the schedule. A row type that
                                // matches none of the nested GSTR4A names falls through the switch
                                // and nothing is marked.
                                var typeName = distinctItems[0].GetType().Name;
                                switch (typeName)
                                {
                                    case nameof(GSTR4A.B2b):
                                        // The Id > 0 filter leaves out rows whose Id is zero or
                                        // negative. ToList makes a separate list, so the Remove
                                        // calls below shrink only that copy, not DataSource.B2B.
                                        var b2bItemsToDelete = DataSource.B2B.Where(x => x.Id > 0).ToList();
                                        if (b2bItemsToDelete != null)
                                            while (b2bItemsToDelete.Count() > 0)
                                            {
                                                // Setting the state only flags the entity; the row
                                                // leaves the database only when the context is later
                                                // saved.
                                                DatabaseContext.Entry(b2bItemsToDelete[0]).State = EntityState.Deleted;
                                                // Removing index 0 each pass consumes the list from
                                                // the front. The loop ends when the list is empty,
                                                // so an empty schedule does no work.
                                                b2bItemsToDelete.Remove(b2bItemsToDelete[0]);
                                            }
                                        break;

                                    // The amendment schedule follows the same pattern over
                                    // DataSource.B2BA.
                                    case nameof(GSTR4A.B2ba):
                                        var b2baItemsToDelete = DataSource.B2BA.Where(x => x.Id > 0).ToList();
                                        if (b2baItemsToDelete != null)
                                            while (b2baItemsToDelete.Count() > 0)
                                            {
                                                DatabaseContext.Entry(b2baItemsToDelete[0]).State = EntityState.Deleted;
                                                b2baItemsToDelete.Remove(b2baItemsToDelete[0]);
                                            }
                                        break;

                                    // Credit/debit note rows come from DataSource.CDNR and are
                                    // handled the same way.
                                    case nameof(GSTR4A.Cdnr):
                                        var cdnrItemsToDelete = DataSource.CDNR.Where(x => x.Id > 0).ToList();
                                        if (cdnrItemsToDelete != null)
                                            while (cdnrItemsToDelete.Count() > 0)
                                            {
                                                DatabaseContext.Entry(cdnrItemsToDelete[0]).State = EntityState.Deleted;
                                                cdnrItemsToDelete.Remove(cdnrItemsToDelete[0]);
                                            }
                                        break;

                                    // Same pattern over DataSource.CDNRA.
                                    case nameof(GSTR4A.Cdnra):
                                        var cdnraItemsToDelete = DataSource.CDNRA.Where(x => x.Id > 0).ToList();
                                        if (cdnraItemsToDelete != null)
                                            while (cdnraItemsToDelete.Count() > 0)
                                            {
                                                DatabaseContext.Entry(cdnraItemsToDelete[0]).State = EntityState.Deleted;
                                                cdnraItemsToDelete.Remove(cdnraItemsToDelete[0]);
                                            }
                                        break;

                                    // Same pattern over DataSource.TDS.
                                    case nameof(GSTR4A.Tds):
                                        var tdsItemsToDelete = DataSource.TDS.Where(x => x.Id > 0).ToList();
                                        if (tdsItemsToDelete != null)
                                            while (tdsItemsToDelete.Count() > 0)
                                            {
                                                DatabaseContext.Entry(tdsItemsToDelete[0]).State = EntityState.Deleted;
                                                tdsItemsToDelete.Remove(tdsItemsToDelete[0]);
                                            }
                                        break;
                                }
                                // A short asynchronous pause after marking; the count check below
                                // runs once it completes.
                                await Task.Delay(10);
                            }
                        }
                    }
                    else if (sfDataGrid.SelectedItems.Count() > 0)
                    {
                        // In row-selection mode the first selected item's type picks the schedule.
                        // The switch mirrors the cell branch, and every positive-Id row in the
                        // collection is marked, not just the selected ones.
                        var typeName = sfDataGrid.SelectedItems[0].GetType().Name;
                        switch (typeName)
                        {
                            case nameof(GSTR4A.B2b):
                                // As in the cell branch, the filtered copy is consumed from the
                                // front while each entry is flagged Deleted.
                                var b2bItemsToDelete = DataSource.B2B.Where(x => x.Id > 0).ToList();
                                if (b2bItemsToDelete != null)
                                    while (b2bItemsToDelete.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2bItemsToDelete[0]).State = EntityState.Deleted;
                                        b2bItemsToDelete.Remove(b2bItemsToDelete[0]);
                                    }
                                break;

                            case nameof(GSTR4A.B2ba):
                                // B2BA records with a positive Id are flagged in the same way.
                                var b2baItemsToDelete = DataSource.B2BA.Where(x => x.Id > 0).ToList();
                                if (b2baItemsToDelete != null)
                                    while (b2baItemsToDelete.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2baItemsToDelete[0]).State = EntityState.Deleted;
                                        b2baItemsToDelete.Remove(b2baItemsToDelete[0]);
                                    }
                                break;

                            case nameof(GSTR4A.Cdnr):
                                // CDNR records are flagged here.
                                var cdnrItemsToDelete = DataSource.CDNR.Where(x => x.Id > 0).ToList();
                                if (cdnrItemsToDelete != null)
                                    while (cdnrItemsToDelete.Count() > 0)
                                    {
                                        DatabaseContext.Entry(cdnrItemsToDelete[0]).State = EntityState.Deleted;
                                        cdnrItemsToDelete.Remove(cdnrItemsToDelete[0]);
                                    }
                                break;

                            case nameof(GSTR4A.Cdnra):
                                // CDNRA records are flagged here.
                                var cdnraItemsToDelete = DataSource.CDNRA.Where(x => x.Id > 0).ToList();
                                if (cdnraItemsToDelete != null)
                                    while (cdnraItemsToDelete.Count() > 0)
                                    {
                                        DatabaseContext.Entry(cdnraItemsToDelete[0]).State = EntityState.Deleted;
                                        cdnraItemsToDelete.Remove(cdnraItemsToDelete[0]);
                                    }
                                break;

                            case nameof(GSTR4A.Tds):
                                // TDS records are flagged here.
                                var tdsItemsToDelete = DataSource.TDS.Where(x => x.Id > 0).ToList();
                                if (tdsItemsToDelete != null)
                                    while (tdsItemsToDelete.Count() > 0)
                                    {
                                        DatabaseContext.Entry(tdsItemsToDelete[0]).State = EntityState.Deleted;
                                        tdsItemsToDelete.Remove(tdsItemsToDelete[0]);
                                    }
                                break;
                        }
                        // The same short pause as in the cell branch before the Deleted count is
                        // compared.
                        await Task.Delay(10);
                    }
                    // This message appears only when the run marked rows for deletion, so not
                    // when nothing was selected or no case matched.
                    if (DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted) > deletedBefore)
                        MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged and the user sees no message. Any Deleted states set
                // before the failure stay pending in the context.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
