#pragma warning disable CS1998
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls.GSTR.Tools;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace EvviTo.Controls.GSTR
{

    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// The type of the first selected row picks which DataSource collection is cleared. Every
        /// row in that collection with Id &gt; 0 is marked Deleted, not only the selected rows, and
        /// rows with Id 0 or below are left alone.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus passes this guard, because ?.Contains yields null and null
                // == true is false. Only a status containing one of the two phrases blocks the
                // action.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action not allowed as your Return Status is '" + this.ReturnStatus + "'");
                    return;
                }

                // If sender is not a MenuItem the cast throws, and if the parent is not a
                // ContextMenu the next line dereferences null. Either failure lands in the catch
                // below and is only logged.
                var contextmenu = ((MenuItem)sender).Parent as ContextMenu;
                var DataGrid = contextmenu.PlacementTarget as SfDataGrid;
                var key = DataGrid.ItemsSource; 
                // This is a snapshot of entries already marked Deleted, so the success check at
                // the end counts only this click's work. For example, with 3 before and 5 rows
                // marked here, 8 > 3 and the message is shown.
                int deletedBefore = DatabaseContext.ChangeTracker.Entries().Count(x => x.State == System.Data.Entity.EntityState.Deleted);
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection mode SelectedItems is not used, so rows are recovered from
                    // the selected cells. Otherwise the row selection is read directly.
                    if (DataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // If no cells are selected the list stays empty, nothing is marked and no
                        // message appears.
                        var selectedCellInfo = DataGrid.GetSelectedCells();
                        var ListModel = new List<object>();
                        foreach (GridCellInfo item in selectedCellInfo)
                        {
                            ListModel.Add(item.RowData);
                        }
                        // Several selected cells in one row share the same RowData, and Distinct
                        // reduces them to one entry per row. For example, three cells across two
                        // rows give two entries.
                        var SelectedRows = ListModel.Distinct().ToList();

                        if (SelectedRows != null && SelectedRows.Count() > 0)
                        {
                            // Only the first selected row's runtime type name is compared with the
                            // nameof values below. A name that matches no case falls through the
                            // switch and nothing is marked.
                            string DataType = SelectedRows[0].GetType().Name;

                            switch (DataType)
                            {
                                case nameof(EvviTo.Core.Gstr9C.Table6ReasonsForReconcile):
                                    // ToList copies the matching rows into a new local list, so
                                    // the loop below can empty it without changing the DataSource
                                    // collection it iterates.
                                    var dataTable6 = DataSource.Table6_ReasonsForReconciled.Where(x => x.Id > 0).ToList();

                                    if (dataTable6 != null)
                                    {
                                        // Each pass marks the first remaining entity Deleted and
                                        // removes it from the local list. The list shrinks by one
                                        // each time, so the loop ends after exactly as many passes
                                        // as there were rows.
                                        while (dataTable6.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataTable6[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataTable6.Remove(dataTable6[0]);
                                        }
                                    }
                                    break;
                                // The remaining cases repeat the Table6 pattern, each on the
                                // DataSource collection that matches its row type.
                                case nameof(EvviTo.Core.Gstr9C.Table8ReasonsForReconcile):
                                    var dataTable8 = DataSource.Table8_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                    if (dataTable8 != null)
                                    {
                                        while (dataTable8.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataTable8[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataTable8.Remove(dataTable8[0]);
                                        }
                                    }
                                    break;
                                case nameof(EvviTo.Core.Gstr9C.Table10ReasonsForReconcile):
                                    var dataTable10 = DataSource.Table10_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                    if (dataTable10 != null)
                                    {
                                        while (dataTable10.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataTable10[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataTable10.Remove(dataTable10[0]);
                                        }
                                    }
                                    break;
                                case nameof(EvviTo.Core.Gstr9C.Table13ReasonsForReconcile):
                                    var dataTable13 = DataSource.Table13_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                    if (dataTable13 != null)
                                    {
                                        while (dataTable13.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataTable13[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataTable13.Remove(dataTable13[0]);
                                        }
                                    }
                                    break;
                                case nameof(EvviTo.Core.Gstr9C.Table15ReasonsForReconcile):
                                    var dataTable15 = DataSource.Table15_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                    if (dataTable15 != null)
                                    {
                                        while (dataTable15.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataTable15[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataTable15.Remove(dataTable15[0]);
                                        }
                                    }
                                    break;
                                // DocumentUpload rows are cleared from DocumentUploadDetails.
                                case nameof(EvviTo.Core.Gstr9C.DocumentUpload):
                                    var DocumentData = DataSource.DocumentUploadDetails.Where(x => x.Id > 0).ToList();


                                    if (DocumentData != null)
                                    {
                                        while (DocumentData.Count() > 0)
                                        {
                                            DatabaseContext.Entry(DocumentData[0]).State = System.Data.Entity.EntityState.Deleted;
                                            DocumentData.Remove(DocumentData[0]);
                                        }
                                    }
                                    break;
                                // The two qualification types map to the CertPartB1 and CertPartB2
                                // collections.
                                case nameof(EvviTo.Core.Gstr9C.QualificationPartB1):
                                    var dataCertB1 = DataSource.CertPartB1Qualifications.Where(x => x.Id > 0).ToList();


                                    if (dataCertB1 != null)
                                    {
                                        while (dataCertB1.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataCertB1[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataCertB1.Remove(dataCertB1[0]);
                                        }
                                    }
                                    break;
                                case nameof(EvviTo.Core.Gstr9C.QualificationPartB2):
                                    var dataCertB2 = DataSource.CertPartB2Qualifications.Where(x => x.Id > 0).ToList();


                                    if (dataCertB2 != null)
                                    {
                                        while (dataCertB2.Count() > 0)
                                        {
                                            DatabaseContext.Entry(dataCertB2[0]).State = System.Data.Entity.EntityState.Deleted;
                                            dataCertB2.Remove(dataCertB2[0]);
                                        }
                                    }
                                    break;
                            }
                            // The short await lets the UI thread run pending work before the
                            // success check reads the change tracker again.
                            await Task.Delay(10);
                        }
                    }
                    else if (DataGrid.SelectedItems.Count() > 0)
                    {
                        // This branch is the row-selection counterpart of the cell branch above.
                        // With no selected items, neither branch runs and no message is shown.
                        string DataType = DataGrid.SelectedItems[0].GetType().Name;

                        switch (DataType)
                        {
                            case nameof(EvviTo.Core.Gstr9C.Table6ReasonsForReconcile):
                                var dataTable6 = DataSource.Table6_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                if (dataTable6 != null)
                                {
                                    while (dataTable6.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataTable6[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataTable6.Remove(dataTable6[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.Table8ReasonsForReconcile):
                                var dataTable8 = DataSource.Table8_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                if (dataTable8 != null)
                                {
                                    while (dataTable8.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataTable8[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataTable8.Remove(dataTable8[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.Table10ReasonsForReconcile):
                                var dataTable10 = DataSource.Table10_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                if (dataTable10 != null)
                                {
                                    while (dataTable10.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataTable10[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataTable10.Remove(dataTable10[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.Table13ReasonsForReconcile):
                                var dataTable13 = DataSource.Table13_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                if (dataTable13 != null)
                                {
                                    while (dataTable13.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataTable13[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataTable13.Remove(dataTable13[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.Table15ReasonsForReconcile):
                                var dataTable15 = DataSource.Table15_ReasonsForReconciled.Where(x => x.Id > 0).ToList();


                                if (dataTable15 != null)
                                {
                                    while (dataTable15.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataTable15[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataTable15.Remove(dataTable15[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.DocumentUpload):
                                var DocumentData = DataSource.DocumentUploadDetails.Where(x => x.Id > 0).ToList();


                                if (DocumentData != null)
                                {
                                    while (DocumentData.Count() > 0)
                                    {
                                        DatabaseContext.Entry(DocumentData[0]).State = System.Data.Entity.EntityState.Deleted;
                                        DocumentData.Remove(DocumentData[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.QualificationPartB1):
                                var dataCertB1 = DataSource.CertPartB1Qualifications.Where(x => x.Id > 0).ToList();


                                if (dataCertB1 != null)
                                {
                                    while (dataCertB1.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataCertB1[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataCertB1.Remove(dataCertB1[0]);
                                    }
                                }
                                break;
                            case nameof(EvviTo.Core.Gstr9C.QualificationPartB2):
                                var dataCertB2 = DataSource.CertPartB2Qualifications.Where(x => x.Id > 0).ToList();


                                if (dataCertB2 != null)
                                {
                                    while (dataCertB2.Count() > 0)
                                    {
                                        DatabaseContext.Entry(dataCertB2[0]).State = System.Data.Entity.EntityState.Deleted;
                                        dataCertB2.Remove(dataCertB2[0]);
                                    }
                                }
                                break;
                        }
                        await Task.Delay(10);
                    }
                }
                // This message is shown only when rows were marked for deletion above.
                if (DatabaseContext.ChangeTracker.Entries().Count(x => x.State == System.Data.Entity.EntityState.Deleted) > deletedBefore)
                    MessageBox.Show("All Rows Deleted Successfully.");
            }
            catch (Exception ex)
            {
                // Failures are only logged and the user sees nothing. Entities already marked
                // Deleted before the exception stay marked in the context.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The brief delay comes before the grid lookup, so the click handler returns to the
        /// dispatcher before the preview is built.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                var contextMenu = ((MenuItem)sender).Parent as ContextMenu;
                var DataGrid = contextMenu.PlacementTarget as SfDataGrid;

                // These settings are written to the grid's own PrintSettings object, so they stay
                // in effect for later prints from the same grid.
                DataGrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                DataGrid.PrintSettings.AllowPrintByDrawing = true;
                DataGrid.PrintSettings.AllowPrintStyles = true;
                DataGrid.PrintSettings.CanPrintStackedHeaders = true;
                DataGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Portrait;
                // Portrait orientation combined with FitAllColumnsonOnePage and column-width
                // fitting scales wide schedules down so that every column fits on one page.
                DataGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
                DataGrid.PrintSettings.PrintPageFooterHeight = 0.5;
                // A single-value Thickness applies 0.25 to all four sides.
                DataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                DataGrid.PrintSettings.PrintPageHeaderHeight = 30;

                DataGrid.ShowPrintPreview();
            }
            catch (Exception ex)
            {
                // This handler reports errors through DBError with the progress panel, unlike the
                // other handlers here, which call Logger.Error.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// The menu sender and event args are passed on unchanged to the shared exporter, and any
        /// exception it throws is logged here.
        /// </summary>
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
        /// <summary>
        /// This is the PDF counterpart of the Excel export above, with the same pass-through and
        /// logging.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This handler only appends empty rows, one for each clipboard line, and stamps each with
        /// the current return id. It does not write any clipboard values into those rows.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {

                var clippedContent = System.Windows.Clipboard.GetText();
                // Splitting on "\n" leaves "\r" on each piece of CRLF text, but only the number of
                // pieces is used.
                string[] lines = Regex.Split(clippedContent, "\n");
                // The last piece is not counted, which assumes copied text ends with a newline.
                // For example, "a\tb\nc\td\n" gives 3 pieces and 2 rows, while "a\nb" gives 2
                // pieces and only 1 row. An empty clipboard gives one empty piece and no rows.
                int Count = lines.Count() - 1;

                var dataGrid = (SfDataGrid)sender;
                // Because ItemsSource is dynamic, Add is bound at run time. A source without a
                // suitable Add throws a binder exception, which is caught and logged.
                dynamic ItemSource = dataGrid.ItemsSource;
                // New rows copy the type of the grid's current item, so a current item must exist;
                // if it is null, this line throws and the error is only logged.
                Type ThisModel = dataGrid.CurrentItem.GetType();

                for (int row = 0; row < Count; row++)
                {
                    // Activator.CreateInstance needs a parameterless constructor, and the created
                    // type must expose a settable Gstr9CId for the next line to bind.
                    dynamic table = Activator.CreateInstance(ThisModel);
                    table.Gstr9CId = this.Gstr9CID;
                    ItemSource.Add(table);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
