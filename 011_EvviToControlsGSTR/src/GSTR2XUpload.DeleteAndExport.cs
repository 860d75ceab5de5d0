/*
 * Handles the context-menu actions of the GSTR-2X upload grids: deleting selected rows, previewing
 * a sheet, exporting to Excel or PDF, adding child rows and pasting. The delete and preview
 * handlers find their grid through the sender MenuItem's parent ContextMenu and its
 * PlacementTarget. The other handlers pass sender and event args straight to SharedMethod. Every
 * handler catches its exceptions and logs them instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Core;
using EvviTo.Controls.GSTR.Tools;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2XUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        /// <summary>
        /// Deletes the grid's selected rows after a Yes confirmation. Rows with Id &gt; 0 are
        /// marked Deleted in DatabaseContext. Every selected row, including an unsaved one with Id 0
        /// or less, is removed from the grid.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional calls with == true treat a null ReturnStatus as not filed,
                // so deletion goes ahead.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not delete the row because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // Assumes sender is a MenuItem sitting directly in a ContextMenu placed on an
                // SfDataGrid; any other arrangement throws InvalidCastException, which the catch
                // below logs.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid grid = (SfDataGrid)contextMenu.PlacementTarget;

                // Declared dynamic so that Remove binds at run time to whatever collection the
                // grid is bound to.
                dynamic src = grid.ItemsSource;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> selectedCells = grid.GetSelectedCells();
                    List<dynamic> rowData = new List<dynamic>();
                    foreach (GridCellInfo cell in selectedCells)
                        rowData.Add(cell.RowData);
                    // Several selected cells in one row share the same RowData, and Distinct
                    // collapses them so each row is handled once. For example, three cells spread
                    // over two rows give two rows.
                    List<dynamic> rowsData = rowData.Distinct().ToList();
                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        foreach (var rData in rowsData)
                        {
                            if (rData.Id > 0)
                            {
                                // The context is not saved here, so the row stays a pending
                                // deletion until DatabaseContext is saved.
                                DatabaseContext.Entry(rData).State = EntityState.Deleted;
                            }
                            src.Remove(rData);
                            // Awaits 10 ms after each removal and yields to the UI thread between
                            // rows, so deleting 50 rows takes at least half a second.
                            await Task.Delay(10);
                        }

                        return;
                    }
                }
                else
                {
                    List<GridCellInfo> selectedCells = grid.GetSelectedCells();
                    List<dynamic> selectRows = new List<dynamic>();

                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Copies SelectedItems into a separate list first, because removing rows
                        // from the source changes SelectedItems while it is being indexed.
                        for (int index = 0; index < grid.SelectedItems.Count(); index++)
                        {
                            object row = grid.SelectedItems[index];
                            selectRows.Add(row);
                        }

                        foreach (var row in selectRows)
                        {
                            if (row.Id > 0)
                            {
                                DatabaseContext.Entry(row).State = EntityState.Deleted;
                            }

                            src.Remove(row);
                            await Task.Delay(10);
                        }
                        return;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }
        /// <summary>
        /// Builds the report header from the filing period, taxpayer details and the grid's Tag.
        /// With Tag "B2B" the heading reads "GSTR-2X - {FilingPeriod} - B2B", and a null Tag leaves
        /// the last part empty.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                SfDataGrid grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                ReportHeaderDetailsEventArgs reportHeaderDetailsEventArgs = new ReportHeaderDetailsEventArgs
                {
                    ReportHeading = $"GSTR-2X - {FilingPeriod} - {grid?.Tag ?? ""}",
                    TaxpayerName = TaxPayerName,
                    GSTIN = GSTIN,
                    TradeName = TradeName
                };
                // Passes the original sender through so that SharedMethod can find the grid
                // itself.
                SharedMethod.OnPreviewSheetClick(sender, reportHeaderDetailsEventArgs);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Excel and PDF export pass the sender and args unchanged to SharedMethod and only add
        /// logging of failures.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Raised when the grid starts a new row; SharedMethod does the row setup.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                SharedMethod.AddNewRowInChildGrid(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                SharedMethod.SfGrid_GridPasteContent(sender, e);
            }
            catch (Exception ex)
            {
                // Paste failures go to Logger.DBError along with ProgressPanel, unlike the other
                // handlers, which use Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
