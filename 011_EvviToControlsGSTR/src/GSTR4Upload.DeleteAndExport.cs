/*
 * Context-menu handlers for the GSTR-4 upload grids: they delete selected rows, show a print
 * preview, or export a grid to Excel. Each handler finds its SfDataGrid by going from the clicked
 * MenuItem to its ContextMenu's PlacementTarget, so the handlers only work when called from a menu
 * attached to a grid. Deletion uses the control's shared DatabaseContext and the grid's bound
 * ItemsSource together. The delete and export handlers pass failures to Logger.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Threading.Tasks;
using System.Data.Entity;
using System.Collections.Generic;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Refuses to act once ReturnStatus contains "Return Filed" or "Submitted". Otherwise it
        /// asks for confirmation and collects rows in one of two ways, chosen by the grid's
        /// SelectionUnit.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Yields for 10 ms before doing any work.
                await Task.Delay(10);
                if ((ReturnStatus?.Contains("Return Filed")==true) || (ReturnStatus?.Contains("Submitted") == true))
                {
                    MessageBox.Show("This action not allowed as your return status is  " + ReturnStatus??"");
                    return;
                }
                SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                // Declared dynamic, so Remove binds at run time to whatever collection type the
                // grid is bound to.
                dynamic lstItemSource = dataGrid.ItemsSource;
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection mode several selected cells can belong to one row. Each
                    // cell's RowData is gathered and Distinct collapses the repeats, so three
                    // cells spread over two rows yield two row objects.
                    if (dataGrid.SelectionUnit==GridSelectionUnit.Cell)
                    {
                        var distinctCellList = dataGrid.GetSelectedCells();
                        List<object> selectedRows = new List<object>();

                        foreach(GridCellInfo item in distinctCellList)
                        {
                            selectedRows.Add(item.RowData);
                        }

                        var distinctRowsList = selectedRows.Distinct().ToList();
                        if (distinctRowsList != null && distinctRowsList.Count > 0)
                        {
                            foreach (dynamic item in distinctRowsList)
                            {
                                // An Id above zero marks a row that has a database identity. Its
                                // entity is set to Deleted in DatabaseContext, and Entity
                                // Framework removes it only when that context saves changes.
                                if (item.Id > 0)
                                {
                                    DatabaseContext.Entry(item).State = EntityState.Deleted;
                                }

                                // The row leaves the grid's source only when Gstr4AId is above
                                // zero. This check is independent of the Id check above.
                                if (item.Gstr4AId > 0)
                                    lstItemSource.Remove(item);
                            }
                        }
                    }
                    else
                    {
                        // In row selection mode SelectedItems is used directly, and cnt is fixed
                        // before any row is removed.
                        var cnt = dataGrid.SelectedItems.Count();
                        var selectedSnapshot = dataGrid.SelectedItems.ToList();
                        for (int i = 0; i < cnt; i++)
                        {
                            // Rows are read from a copy taken before the loop: each Remove below
                            // shrinks SelectedItems, so the copy keeps every selected row in place
                            // and each is visited exactly once.
                            dynamic item = selectedSnapshot[i];
                            if (item.Id > 0)
                            {
                                DatabaseContext.Entry(item).State = EntityState.Deleted;
                            }

                            if (item.Gstr4AId > 0)
                            {
                                lstItemSource.Remove(item);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies landscape, fit-all-rows-on-one-page print settings with a 0.25 margin each time
        /// the preview is opened, then shows the print preview for that grid.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);

                SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                dataGrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                dataGrid.PrintSettings.AllowPrintByDrawing = true;
                dataGrid.PrintSettings.AllowPrintStyles = true;
                dataGrid.PrintSettings.CanPrintStackedHeaders = true;

                dataGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                dataGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllRowsonOnePage;
                dataGrid.PrintSettings.PrintPageFooterHeight = 0.5;

                dataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                dataGrid.PrintSettings.PrintPageHeaderHeight = 30;

                dataGrid.ShowPrintPreview();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Expands all detail views before exporting. The current View is then written as cell
        /// values to an Excel 2007 workbook, with stacked headers, merged cells, all pages and
        /// outlining enabled.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                dataGrid.ExpandAllDetailsView();
                var excelEngine = new ExcelExportingOptions();

                excelEngine.ExcelVersion = ExcelVersion.Excel2007;
                excelEngine.ExportMode = ExportMode.Value;

                excelEngine.ExportStackedHeaders = true;
                excelEngine.ExportMergedCells = true;
                excelEngine.ExportAllPages = true;

                excelEngine.AllowOutlining = true;

                System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                saveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";

                // Cancelling the dialog ends the handler before any workbook is built.
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                var cnvt = dataGrid.ExportToExcel(dataGrid.View,excelEngine);
                // Saves the first workbook of the export result to the chosen path. If this
                // throws, the exception is logged and the success message is not shown.
                cnvt.Excel.Workbooks[0].SaveAs(saveDialog.FileName);
                MessageBox.Show("Export to Excel Successful");
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
