/*
 * Runs the context-menu actions of the GSTR-4A grids and saves pending changes. Delete marks
 * selected rows in the shared DatabaseContext and takes them out of the grid's bound collection,
 * but nothing reaches the database until SaveGSTR4AData calls SaveChangesAsync. Preview, Excel and
 * PDF hand the work to SharedMethod. Every handler logs exceptions instead of rethrowing them.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AUpload : ApiUCBase
    {
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Yields briefly to the dispatcher before the grid is read.
                await Task.Delay(10);
                // The grid is reached through the menu item's parent ContextMenu and its
                // PlacementTarget. If sender is not a MenuItem, the cast gives null and the
                // resulting exception is caught and logged.
                SfDataGrid _grid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                // Typed dynamic so that Remove is bound at runtime to whatever collection the grid
                // is bound to.
                dynamic t = _grid.ItemsSource;

                List<object> _lstData = new List<object>();
                if (System.Windows.MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection, several selected cells in one row each report the same
                    // RowData.
                    if (_grid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        List<GridCellInfo> _selectedItems = _grid.GetSelectedCells();
                        List<object> lstSelectedCells = new List<object>();
                        foreach (var data in _selectedItems)
                        {
                            lstSelectedCells.Add(data.RowData);
                        }
                        // Collapses repeated rows. For example, five selected cells spread over
                        // two rows give two row objects. Without this, a row would be removed more
                        // than once.
                        var distinctRow = lstSelectedCells.Distinct().ToList();
                        if (distinctRow != null && distinctRow.Count > 0)
                        {
                            foreach (dynamic data in distinctRow)
                            {
                                _lstData.Add(data);
                            }
                            foreach (dynamic data in _lstData)
                            {
                                // A positive Id marks the entity Deleted, so the next
                                // SaveGSTR4AData removes it from the database. Rows with Id zero
                                // or less are not tracked for deletion.
                                if (data.Id > 0)
                                {
                                    DatabaseContext.Entry(data).State = System.Data.Entity.EntityState.Deleted;
                                }
                                // Only rows with a positive Gstr4AId leave the displayed
                                // collection. A row with Id above zero but no positive Gstr4AId is
                                // marked Deleted yet stays visible.
                                if (data.Gstr4AId > 0)
                                {
                                    t.Remove(data);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The selection is copied into a separate list first, so the removals
                        // below do not run while the loop walks the grid's own selection.
                        for (int count = 0; count < _grid.SelectedItems.Count(); count++)
                        {
                            dynamic data = _grid.SelectedItems[count];
                            _lstData.Add(data);
                        }
                        foreach (dynamic data in _lstData)
                        {
                            if (data.Id > 0)
                            {
                                DatabaseContext.Entry(data).State = System.Data.Entity.EntityState.Deleted;
                            }
                            if (data.Gstr4AId > 0)
                            {
                                t.Remove(data);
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

        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                SfDataGrid _grid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
                {
                    ReportHeading = string.Format("GSTR-4A - {0} - {1}", FilingPeriod, _grid?.Tag ?? ""),
                    GSTIN = this.GSTIN,
                    TaxpayerName = this.TaxPayerName,
                    TradeName = this.TradeName
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try { 
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async Task SaveGSTR4AData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR4AData");
                // InProgress is cleared after the try block, so it resets whether the save
                // succeeds or fails.
                this.InProgress = true;
                this.ProgressPanel.progressText = "Saving...";
                // The short delay gives the UI a chance to show "Saving..." before the database
                // call.
                await Task.Delay(100);
                // Commits every pending change in the context, including deletions marked by
                // OnDeleteClick.
                await DatabaseContext.SaveChangesAsync();
                this.ProgressPanel.dbLastAction = "Local: GSTR4A Saved to Database.";
                this.ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR4AData");
            }
            catch (Exception Ex)
            {
                // On failure, the success message is skipped and the error goes to the logger
                // together with the progress panel.
                Logger.DBError(Ex, this.ProgressPanel);
            }
            this.InProgress = false;
        }
    }
}
