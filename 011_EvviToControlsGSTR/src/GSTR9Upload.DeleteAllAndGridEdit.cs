/*
 * Handles editing actions on the GSTR9 upload grids: a context-menu command that marks every
 * stored record of the clicked grid's schedule for deletion, plus grid handlers that fill in new
 * rows, add blank rows for a paste and clear a cell on Delete. The delete command finds the grid
 * through the menu's placement target. It picks the collection by the runtime type name of the
 * first selected row, then sets each matching entity to Deleted on the shared DatabaseContext. The
 * grid handlers work with whatever record type the grid shows, using reflection or dynamic
 * binding. Each handler catches any exception and passes it to Logger.Error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using System.Reflection;
using Syncfusion.Data.Extensions;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Data.Entity;
using static EvviTo.Core.Gstr9.Get8ADetails;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Method to delete all rows from the grid
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both tests false through ?? false, so the delete goes
                // ahead. Any status text containing "Submitted" or "Return Filed" stops it before
                // the confirmation prompt.
                if (((ReturnStatus?.Contains("Submitted") ?? false) ||
                    (ReturnStatus?.Contains("Return Filed") ?? false)))
                {
                    MessageBox.Show($"This Action not allowed as your Return Status is '{ReturnStatus}'");
                    return;
                }

                // The sender must be a MenuItem whose direct parent is a ContextMenu placed on an
                // SfDataGrid. Otherwise a cast throws InvalidCastException, which the catch only
                // logs, and the user sees no message.
                var cm = (ContextMenu)((MenuItem)sender).Parent;
                var grid = (SfDataGrid)cm.PlacementTarget;
                var i = grid.ItemsSource;
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Selection only decides which schedule is cleared. Both branches take the
                    // type of the first selected row and then mark every record of that type with
                    // Id above zero, not only the selected records.
                    if (grid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // In cell mode GetSelectedCells returns one entry per cell, so each
                        // entry's RowData supplies the row.
                        List<GridCellInfo> cells = grid.GetSelectedCells();
                        List<object> selectedRows = new List<object>();
                        foreach (GridCellInfo selectedCell in cells)
                        {
                            selectedRows.Add(selectedCell.RowData);
                        }

                        // Distinct collapses cells that share a row, so three cells spread over
                        // two rows leave two entries. Only the first entry is read below.
                        selectedRows = selectedRows.Distinct().ToList();
                        if (selectedRows != null && selectedRows.Count() > 0)
                        {
                            // The runtime type name picks the collection. A name that matches no
                            // case marks nothing.
                            switch (selectedRows[0].GetType().Name)
                            {
                                case "Table17HsnOutSupplySummary":
                                    // ToList copies the matching records into a new list. Removing
                                    // from that list changes only the copy and drives the loop
                                    // until each entry is marked Deleted. Records with Id of zero
                                    // or less are left alone.
                                    List<Table17HsnOutSupplySummary> data1s = DataSource.Table17_HsnOutSupplySummary.Where(x => x.Id > 0).ToList();
                                    if (data1s != null)
                                        while (data1s.Count() > 0)
                                        {
                                            DatabaseContext.Entry(data1s[0]).State = EntityState.Deleted;
                                            data1s.Remove(data1s[0]);
                                        }
                                    // The Table17 and Table18 branches do not call SaveChanges, so
                                    // their entries stay in the Deleted state on DatabaseContext
                                    // until the context is saved.
                                    break;
                                case "Table18HsnInSupplySummary":
                                    List<Table18HsnInSupplySummary> data2s = DataSource.Table18_HsnInSupplySummary.Where(x => x.Id > 0).ToList();
                                    if (data2s != null)
                                        while (data2s.Count() > 0)
                                        {
                                            DatabaseContext.Entry(data2s[0]).State = EntityState.Deleted;
                                            data2s.Remove(data2s[0]);
                                        }
                                    break;
                                case "B2BInvoices":
                                    List<B2BInvoices> b2bs = Table8ADetails.B2B.Where(x => x.Id > 0).ToList();
                                    if (b2bs != null)
                                    {
                                        while (b2bs.Count() > 0)
                                        {
                                            DatabaseContext.Entry(b2bs[0]).State = EntityState.Deleted;
                                            b2bs.Remove(b2bs[0]);
                                        }
                                    }
                                    // The Table8A schedules (B2B, B2BA, CDN, CDNA) save
                                    // immediately, writing all of the schedule's deletions in one
                                    // SaveChanges call.
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "B2BAInvoices":
                                    List<B2BAInvoices> b2bas = Table8ADetails.B2BA.Where(x => x.Id > 0).ToList();
                                    if (b2bas != null)
                                    {
                                        while (b2bas.Count() > 0)
                                        {
                                            DatabaseContext.Entry(b2bas[0]).State = EntityState.Deleted;
                                            b2bas.Remove(b2bas[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "CreditDebitNotes":
                                    List<CreditDebitNotes> cdns = Table8ADetails.CDN.Where(x => x.Id > 0).ToList();
                                    if (cdns != null)
                                    {
                                        while (cdns.Count() > 0)
                                        {
                                            DatabaseContext.Entry(cdns[0]).State = EntityState.Deleted;
                                            cdns.Remove(cdns[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "CreditDebitNotesAmended":
                                    List<CreditDebitNotesAmended> cdnas = Table8ADetails.CDNA.Where(x => x.Id > 0).ToList();
                                    if (cdnas != null)
                                    {
                                        while (cdnas.Count() > 0)
                                        {
                                            DatabaseContext.Entry(cdnas[0]).State = EntityState.Deleted;
                                            cdnas.Remove(cdnas[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                            }

                            // The await resumes on the UI thread after a 10 ms pause, so the
                            // message box below opens from the dispatcher.
                            await System.Threading.Tasks.Task.Delay(10);
                        }
                    }
                    else if (grid.SelectedItems.Count() > 0)
                    {
                        // Row selection mode repeats the same schedule cases, using the first item
                        // in SelectedItems. If no row is selected, neither branch runs.
                        switch (grid.SelectedItems[0].GetType().Name)
                        {
                            case "Table17HsnOutSupplySummary":
                                List<Table17HsnOutSupplySummary> data1 = DataSource.Table17_HsnOutSupplySummary.Where(x => x.Id > 0).ToList();
                                if (data1 == null) break;
                                while (data1.Count() > 0)
                                {
                                    DatabaseContext.Entry(data1[0]).State = EntityState.Deleted;
                                    data1.Remove(data1[0]);
                                }
                                break;
                            case "Table18HsnInSupplySummary":
                                List<Table18HsnInSupplySummary> data2 = DataSource.Table18_HsnInSupplySummary.Where(x => x.Id > 0).ToList();
                                if (data2 == null) break;
                                while (data2.Count() > 0)
                                {
                                    DatabaseContext.Entry(data2[0]).State = EntityState.Deleted;
                                    data2.Remove(data2[0]);
                                }
                                break;
                            case "B2BInvoices":
                                List<B2BInvoices> b2b = Table8ADetails.B2B.Where(x => x.Id > 0).ToList();
                                if (b2b != null)
                                {
                                    while (b2b.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2b[0]).State = EntityState.Deleted;
                                        b2b.Remove(b2b[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "B2BAInvoices":
                                List<B2BAInvoices> b2ba = Table8ADetails.B2BA.Where(x => x.Id > 0).ToList();
                                if (b2ba != null)
                                {
                                    while (b2ba.Count() > 0)
                                    {
                                        DatabaseContext.Entry(b2ba[0]).State = EntityState.Deleted;
                                        b2ba.Remove(b2ba[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "CreditDebitNotes":
                                List<CreditDebitNotes> cdn = Table8ADetails.CDN.Where(x => x.Id > 0).ToList();
                                if (cdn != null)
                                {
                                    while (cdn.Count() > 0)
                                    {
                                        DatabaseContext.Entry(cdn[0]).State = EntityState.Deleted;
                                        cdn.Remove(cdn[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "CreditDebitNotesAmended":
                                List<CreditDebitNotesAmended> cdna = Table8ADetails.CDNA.Where(x => x.Id > 0).ToList();
                                if (cdna != null)
                                {
                                    while (cdna.Count() > 0)
                                    {
                                        DatabaseContext.Entry(cdna[0]).State = EntityState.Deleted;
                                        cdna.Remove(cdna[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                        }

                        await System.Threading.Tasks.Task.Delay(10);
                    }

                    // This message appears whenever the user confirmed, whichever branch ran,
                    // including when no case matched or nothing was selected.
                    MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                // Because the handler is async void, an exception that escaped here would be
                // rethrown on the dispatcher. The catch logs it instead.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Prepares a grid's new row object by giving each collection property a fresh, empty
        /// ObservableCollection&lt;T&gt;, so nested grids bound to that property start with an
        /// empty collection rather than an unset one.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                foreach (PropertyInfo pInfo in e.NewObject.GetType().GetProperties())
                {
                    // PropertyInfo.ToString gives the property type followed by its name, for
                    // example "System.Collections.ObjectModel.ObservableCollection`1[...] Items",
                    // so this test matches on the type text. The new collection is built from the
                    // property's own generic argument T.
                    if (pInfo.ToString().Contains("ObservableCollection"))
                    {
                        PropertyInfo property = e.NewObject.GetType().GetProperty(pInfo.Name);
                        Type genericListType = typeof(ObservableCollection<>);
                        Type[] typeArgs = property.PropertyType.GetGenericArguments();
                        object genericInstance = Activator.CreateInstance(genericListType.MakeGenericType(typeArgs));
                        property.SetValue(e.NewObject, genericInstance);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Before a paste, appends one blank record per clipboard line to the grid's ItemsSource.
        /// Each record has the same type as the grid's current item and carries this upload's
        /// Gstr9ID.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting on "\n" and subtracting one counts line breaks. For example,
                // "a\tb\r\nc\td\r\n" splits into three pieces, giving 2 rows. Text "a\nb" with no
                // trailing break gives 1, and a single line gives 0.
                var NoOfRows = Regex.Split(Clipboard.GetText(), "\\n").Count() - 1;
                var grid = (SfDataGrid)sender;
                dynamic R = grid.ItemsSource;
                // CurrentItem must be set. A grid with no current item throws
                // NullReferenceException here, which is only logged, and no rows are added.
                var dt = grid.CurrentItem.GetType();
                for (int i = 0; i < NoOfRows; i++)
                {
                    dynamic abc = Activator.CreateInstance(dt);
                    // This uses dynamic binding, so the record type must expose a writable Gstr9Id
                    // and ItemsSource must have an Add method. Otherwise a RuntimeBinderException
                    // is thrown, logged, and the loop stops after any rows already added.
                    abc.Gstr9Id = Gstr9ID;
                    R.Add(abc);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// On the Delete key, clears the value of the current cell by setting the bound property of
        /// the current record to null.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                // Other keys pass through untouched. e.Handled is never set, so the grid's own
                // Delete handling still runs after this.
                if (e.Key == Key.Delete)
                {
                    SfDataGrid dgd = (SfDataGrid)sender;
                    // The row is the grid's current item, the row of the current cell, so
                    // grouping, filtering and selection do not change which record is cleared.
                    var rowData = dgd.CurrentItem;
                    // The value is read through the view's property access provider using the
                    // column's MappingName. A cell that is already null causes no write. With no
                    // current column, this throws and the exception is logged.
                    if (dgd.View.GetPropertyAccessProvider().GetValue(rowData, dgd.CurrentColumn.MappingName) != null)
                    {
                        var clm = dgd.CurrentColumn.MappingName;
                        dgd.View.GetItemProperties().SetValue(rowData, null, clm);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps a failed clear, such as a property that cannot hold null,
                // from escaping the key handler.
                Logger.Error(ex);
            }
        }
    }
}
