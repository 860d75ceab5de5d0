/*
 * Deletes the rows a user picked in a data grid through its context menu. The grid is taken from
 * the menu's placement target, and its ItemsSource is handled as dynamic so that Remove is bound
 * at run time to whatever collection is attached. After a Yes/No confirmation, each picked row
 * whose runtime type name is in the listed set has its Entity Framework entry marked, and every
 * picked row is then removed from the grid's source. Any exception is caught and logged, so rows
 * handled before a failure stay removed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Licensing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard : ApiUCBase
    {
        private async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
        {
            try
            {
                // The sender must be a MenuItem whose Parent is the ContextMenu; any other
                // arrangement throws InvalidCastException, which the catch below logs.
                var menu = (ContextMenu)((MenuItem)sender).Parent;
                
                
                    // PlacementTarget is the element the menu was opened on, so this handler only
                    // works for a context menu attached to an SfDataGrid.
                    SfDataGrid objGrid = (SfDataGrid)menu.PlacementTarget;
                    dynamic data = objGrid.ItemsSource; 
                
                    // In cell selection mode there are no selected items to read, so rows are
                    // recovered from the selected cells.
                    if (objGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {

                        var selectedCells = objGrid.GetSelectedCells();
                        var selected = new List<object>();
                        foreach (var item in selectedCells)
                        {
                            selected.Add(item.RowData);
                        }
                        // Several cells in one row share the same RowData, so Distinct leaves one
                        // entry per row: three cells spread over two rows give two rows.
                        var selectedrows = selected.Distinct().ToList();
                        if (System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            foreach (var item in selectedrows)
                            {
                                dynamic trans = item;
                                // Rows are matched by the runtime type's simple name. A row of any
                                // other type is still removed from the grid, but its context entry
                                // is left as it was.
                                switch (item.GetType().Name)
                                {
                                    case "B2BInv":
                                    case "B2BAInv":
                                    case "B2BCreditDebit":
                                    case "B2BCreditDebitAmendment":
                                    case "IMPGDetail":
                                    case "IMPGADetail":
                                    case "IMPGSezDetail":
                                    case "IMPGSezaDetail":
                                    case "EcomDetails":
                                    case "EcomaDetails":
                                    case "AllOtherItcSummaryDetail":
                                    case "InwardSuppIsdSummaryDetail":
                                    case "ImpgSummaryDetail":
                                        // Marking the entry as Deleted only changes its state in
                                        // the context. Nothing is written to the database until
                                        // the context is saved elsewhere. An unsaved row (Id 0)
                                        // is detached instead, so no later save inserts it.
                                        DatabaseContext.Entry(trans).State = trans.Id > 0 ? System.Data.Entity.EntityState.Deleted : System.Data.Entity.EntityState.Detached;
                                        break;

                                }
                                // Removing the row from the bound collection is what takes it off
                                // the grid display.
                                data.Remove(trans);
                                // The short delay returns control to the UI thread between
                                // removals so the grid can refresh. Each row adds at least 10 ms,
                                // so 100 rows take a second or more.
                                await Task.Delay(10);
                            }
                        }
                    }
                    else
                    {


                    objGrid.GetSelectedCells();
                    var selected = new List<object>();
                    if (System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The selected items are copied before anything is removed, because
                        // removing rows from the source changes the grid's selection.
                        for (int r = 0; r < objGrid.SelectedItems.Count(); r++)
                        {
                            dynamic trans = objGrid.SelectedItems[r];
                            selected.Add(trans);
                        }
                        foreach (dynamic item in selected)
                        {
                            switch (objGrid.SelectedItems[0].GetType().Name)
                            {
                                case "B2BInv":
                                case "B2BAInv":
                                case "B2BCreditDebit":
                                case "B2BCreditDebitAmendment":
                                case "IMPGDetail":
                                case "IMPGADetail":
                                case "IMPGSezDetail":
                                case "IMPGSezaDetail":
                                case "EcomDetails":
                                case "EcomaDetails":
                                case "AllOtherItcSummaryDetail":
                                case "InwardSuppIsdSummaryDetail":
                                case "ImpgSummaryDetail":
                                    DatabaseContext.Entry(item).State = item.Id > 0 ? System.Data.Entity.EntityState.Deleted : System.Data.Entity.EntityState.Detached;
                                    break;

                            }
                            data.Remove(item);
                            await Task.Delay(10);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Nothing is rolled back here: state changes and removals made before the
                // exception remain in place.
                Logger.Error(ex);
            }
        }
        }
    }
}
