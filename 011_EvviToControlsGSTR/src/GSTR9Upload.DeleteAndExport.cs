/*
 * Context-menu handlers for the grids of a GSTR9 upload view. Each handler finds the SfDataGrid
 * the menu was opened on through the clicked MenuItem's parent ContextMenu. Delete marks rows that
 * have a positive Id as Deleted in the Entity Framework context and removes rows with a positive
 * Gstr9Id from the grid's source collection. Nothing is saved here, so the database changes only
 * when SaveChanges later runs on the same DatabaseContext. Preview applies print settings and
 * opens a print preview, while the export handlers pass the click on to SharedMethod.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Pdf;

using EvviTo.Core;
using Newtonsoft.Json;
using EvviTo.Controls.GSTR.Tools;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload :ApiUCBase
    {
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);
                // These casts throw if the sender is not a MenuItem in a ContextMenu placed on an
                // SfDataGrid, and the catch below logs that.
                SfDataGrid sfDataGrid = (SfDataGrid)((ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent).PlacementTarget;
                var source = sfDataGrid.ItemsSource;
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection, each selected cell yields its row, so three cells spread
                    // over two rows give three entries here and two after Distinct.
                    if (sfDataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        List<GridCellInfo> list = sfDataGrid.GetSelectedCells();
                        List<object> rowData = new List<object>();
                        foreach (GridCellInfo item in list)
                        {
                            rowData.Add(item.RowData);
                        }

                        // Distinct compares rows with their Equals, which is reference equality
                        // unless the row type overrides it.
                        List<Object> deleteItems = rowData.Distinct().ToList();

                        if (deleteItems != null && deleteItems.Count > 0)
                        {
                            foreach (Object item in deleteItems)
                            {
                                // dynamic lets one loop serve any row type with Id and Gstr9Id
                                // members; a row lacking them throws at runtime, and the remaining
                                // rows are then skipped.
                                dynamic dItem = item;
                                bool dFlag = false;
                                var itemType = item.GetType().Name; //This is for Delete Individual Table Values
                                // Only a row with a positive Id gets a tracking change; a row with
                                // Id 0 or less is left alone in the context.
                                if (dItem.Id > 0)
                                    dFlag = true;
                                else
                                    dFlag = false;
                                if (dFlag == true)
                                {
                                    dynamic obj = item;
                                    // Entry attaches an untracked item before its state is set, so
                                    // the DELETE is issued only by a later SaveChanges.
                                    DatabaseContext.Entry(obj).State = System.Data.Entity.EntityState.Deleted;
                                }
                                // Grid removal depends on Gstr9Id, not Id: a row with Id 5 and
                                // Gstr9Id 0 is marked Deleted yet stays in the grid.
                                if (dItem.Gstr9Id> 0)
                                {
                                    ((dynamic)source).Remove(dItem);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Row selection applies the same Id and Gstr9Id rules to each selected
                        // row.
                        foreach (var row in sfDataGrid.SelectedItems.ToList())
                        {
                            // A copy of the selection is walked, as Remove below also takes the
                            // row out of SelectedItems and a row with Gstr9Id of 0 stays in it.
                            dynamic obj = row;
                            bool dFlag = false;
                            var itemType = row.GetType().Name; //This is for Delete Individual Table Values
                            if (obj.Id > 0)
                                dFlag = true;
                            else
                                dFlag = false;

                            if (dFlag == true)
                            {
                                dynamic dobj = row;
                                DatabaseContext.Entry(dobj).State = System.Data.Entity.EntityState.Deleted;
                            }
                            if (obj.Gstr9Id > 0)
                            {
                                ((dynamic)source).Remove(obj);
                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);

                // The grid is found the same way as in OnDeleteClick.
                SfDataGrid actSheet = (SfDataGrid)(((ContextMenu)(((System.Windows.Controls.MenuItem)sender).Parent)).PlacementTarget);
                actSheet.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                actSheet.PrintSettings.AllowPrintByDrawing = true;
                actSheet.PrintSettings.AllowPrintStyles = true;
                actSheet.PrintSettings.CanPrintStackedHeaders = true;
                actSheet.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                // Columns are scaled so that all of them fit across one landscape page.
                actSheet.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
                actSheet.PrintSettings.PrintPageFooterHeight = 0.5;
                actSheet.PrintSettings.PrintPageMargin = new Thickness(.25);
                actSheet.PrintSettings.PrintPageHeaderHeight = 30;
                // These settings remain on the grid, so later prints of the same grid use them
                // too.
                actSheet.ShowPrintPreview();                 

            }
            catch (Exception exc)
            {
                Logger.DBError(exc, ProgressPanel);
            }
        }
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender and event args are passed on unchanged, and any exception from the
                // export is logged here.
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The PDF export follows the same pattern as the Excel export.
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }


    }
}
