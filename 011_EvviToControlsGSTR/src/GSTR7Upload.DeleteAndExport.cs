/*
 * Context-menu handlers for a GSTR7 upload grid that delete selected rows, show a print preview
 * and export to Excel. Each handler finds its SfDataGrid by following the clicked MenuItem to its
 * parent ContextMenu and then to that menu's PlacementTarget. Deleting marks persisted TDS and
 * TDSA entities as Deleted in DatabaseContext and removes rows from the grid's bound collection,
 * but it never calls SaveChanges. Each handler catches every exception and passes it to Logger
 * instead of showing it.
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using EvviTo.API;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR7Upload : ApiUCBase
    {
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Deleting is blocked when the status contains "Return Filed" or "Submitted". A
                // null ReturnStatus makes both checks false through the ?? operator, so deletion
                // is allowed.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show($"You can not delete the row because your Return Status is '{ReturnStatus}'");
                    return;
                }
                // The sender must be a MenuItem placed directly in a ContextMenu whose target is
                // an SfDataGrid. Any other arrangement makes these casts throw, and the catch
                // block below logs the error.
                var ContextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var SgItem = (SfDataGrid)ContextMenu.PlacementTarget;
                // ItemsSource is held as dynamic so that the Remove calls below bind at runtime to
                // whatever collection type the grid is bound to.
                dynamic itmSource = SgItem.ItemsSource;

                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // if Selection unit is Cell
                    if (SgItem.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // In cell selection mode, each selected cell reports its row's data.
                        // Choosing three cells across two rows gives three entries here, which
                        // Distinct below reduces to two.
                        var GetSelectedRow = SgItem.GetSelectedCells();
                        var SelectedItems = new List<Object>();
                        foreach (var itms in GetSelectedRow)
                        {
                            SelectedItems.Add(itms.RowData);
                        }

                        // Clearing Duplicate rows
                        var finalList = SelectedItems.Distinct().ToList();

                        if (finalList != null && finalList.Count > 0)
                        {
                            foreach (var itms in finalList)
                            {

                                // Delete Side
                                dynamic tt = itms;

                                bool isDeleteFlag = false;
                                // The choice depends on the runtime type name. Only TDS and TDSA
                                // items with a positive InvId count as already stored in the
                                // database, and every other type is skipped.
                                switch (itms.GetType().Name)
                                {
                                    case "TDS":
                                    case "TDSA":
                                        if (tt.InvId > 0)
                                            isDeleteFlag = true;
                                        break;
                                    default:
                                        isDeleteFlag = false;
                                        break;
                                }

                                if (isDeleteFlag)
                                {
                                    // This only changes the entity's tracked state. The row stays
                                    // in the database until the context is saved elsewhere.
                                    DatabaseContext.Entry((dynamic)itms).State = EntityState.Deleted;
                                }

                                // Removal from the grid depends only on Gstr7Id and not on
                                // isDeleteFlag. Rows with Gstr7Id of 0 or less stay visible even
                                // if they were marked Deleted. The short delay after each row lets
                                // the dispatcher run between rows.
                                if (tt.Gstr7Id > 0)
                                {
                                    itmSource.Remove(tt);
                                }

                                // Asynchronisation
                                await Task.Delay(10);
                            }
                            return;
                        }
                    }
                    else
                    {
                        // For Multiple row selection
                        var tempDTItems = new List<Object>();
                        // The selected items are copied first so the loop walks a fixed list even
                        // while removals from the items source change the grid's selection.
                        for (var i = 0; i < SgItem.SelectedItems.Count(); i++)
                        {
                            dynamic dr = SgItem.SelectedItems[i];
                            tempDTItems.Add(dr);
                        }

                        foreach (var itms in tempDTItems)
                        {
                            dynamic tt = itms;

                            bool isDeleteFlag = false;
                            switch (itms.GetType().Name)
                            {
                                case "TDS":
                                case "TDSA":
                                    if (tt.InvId > 0)
                                        isDeleteFlag = true;
                                    break;
                                default:
                                    isDeleteFlag = false;
                                    break;
                            }

                            // change EntityState If  DataRow exist in the Database
                            if (isDeleteFlag)
                            {
                                dynamic DtRow = itms;
                                // This is the same rule as in cell mode: only entities that were
                                // already stored get the Deleted state.
                                DatabaseContext.Entry(DtRow).State = EntityState.Deleted;
                            }


                            if (tt.Gstr7Id > 0)
                            {
                                itmSource.Remove(tt);
                            }

                            // Asynchronisation
                            await Task.Delay(10);
                        }
                        return;
                    }
                }
            }
            catch (Exception err)
            {
                // When a failure happens part way through, rows handled before it stay removed or
                // marked. Rows after it are left untouched.
                Logger.Error(err);
            }
        }

        /// <summary>
        /// This is an async void event handler, so the try/catch is the only thing that catches
        /// failures, both before and after the await.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {

                var ContextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var SgItem = (SfDataGrid)ContextMenu.PlacementTarget;
                // These settings fit every column onto one landscape page, with a small margin and
                // fixed header and footer heights.
                SgItem.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                SgItem.PrintSettings.AllowPrintByDrawing = true;
                SgItem.PrintSettings.AllowPrintStyles = true;
                SgItem.PrintSettings.CanPrintStackedHeaders = true;
                SgItem.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                SgItem.PrintSettings.PrintScaleOption = PrintScaleOptions.AllColumnsInOnePage;
                SgItem.PrintSettings.PrintPageFooterHeight = 0.50;
                SgItem.PrintSettings.PrintPageMargin = new Thickness(0.25);
                SgItem.PrintSettings.PrintPageHeaderHeight = 30;
                // The short delay yields to the dispatcher before the preview window opens.
                await Task.Delay(10);
                SgItem.ShowPrintPreview();
            }
            catch (Exception err)
            {
                Logger.Error(err);
            }
        }

        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var ContextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var SgItem = (SfDataGrid)ContextMenu.PlacementTarget;
                // Detail views are expanded so that nested rows are included in the export along
                // with parent rows.
                SgItem.ExpandAllDetailsView();
                var options = new ExcelExportingOptions();
                options.ExcelVersion = ExcelVersion.Excel2007;
                // ExportMode.Value writes the underlying cell values rather than the formatted
                // display text.
                options.ExportMode = ExportMode.Value;
                options.ExportStackedHeaders = true;
                options.ExportMergedCells = true;
                options.ExportAllPages = true;
                options.AllowOutlining = true;

                var saveDialog = new System.Windows.Forms.SaveFileDialog();
                saveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // Only Cancel stops the export. Any other dialog result goes on to save to the
                // chosen file name.
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                var excelEngine = SgItem.ExportToExcel(SgItem.View, options);
                // The exported grid is written to the engine's first workbook, which is saved to
                // the chosen file.
                var workBook = excelEngine.Excel.Workbooks[0];
                workBook.SaveAs(saveDialog.FileName);
                System.Windows.MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception err)
            {
                Logger.Error(err);
            }
        }
    }
}
