/*
 * Handles the GSTR6 grids' context-menu and keyboard actions, and saves the form's data. Print
 * preview, Excel export and PDF export each find their SfDataGrid through the clicked MenuItem's
 * parent ContextMenu and its PlacementTarget, so they work only when raised from a menu attached
 * to a grid. The paste, Down-arrow and new-row handlers either add rows to the bound collection or
 * give a new row empty child collections. Delete clears one cell and then reruns the end-edit
 * handler for that record type. SaveGSTR6Data removes blank rows from the context before saving
 * it, and SaveReturnStatusData replaces the stored status rows inside one transaction.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Data.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq;
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Core;
using System.Data.Entity;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Data.Entity.Validation;
using System.Collections.ObjectModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        #region Export Sheets

        /// <summary>
        /// This is an async void event handler, so nothing awaits it. Any exception from the casts
        /// or the preview is swallowed by the empty catch.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var dataGrid = (SfDataGrid)contextMenu.PlacementTarget;

                // These settings are written to the grid's own PrintSettings before each preview.
                // They stay on the grid after the preview closes.
                dataGrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                dataGrid.PrintSettings.AllowPrintByDrawing = true;

                //Add background color and style for Headers
                dataGrid.PrintSettings.AllowPrintStyles = true;

                //Print the header as headerlevel
                dataGrid.PrintSettings.CanPrintStackedHeaders = true;

                dataGrid.PrintSettings.PrintPageOrientation = Syncfusion.UI.Xaml.Grid.PrintOrientation.Landscape;

                // Fitting all columns onto one landscape page keeps the wide return grids from
                // splitting columns across pages.
                dataGrid.PrintSettings.PrintScaleOption = Syncfusion.UI.Xaml.Grid.PrintScaleOptions.FitAllColumnsonOnePage;

                dataGrid.PrintSettings.PrintPageFooterHeight = 0.5;                  //Footer size of 0.5

                dataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);        //Page margin of 0.25

                dataGrid.PrintSettings.PrintPageHeaderHeight = 30;
                //This will just add delay and force UI to do changes
                await Task.Delay(10);
                dataGrid.ShowPrintPreview();
            }
            catch { }
        }
        /// <summary>
        /// Exports the grid the context menu was opened on to an .xlsx file the user picks.
        /// Cancelling the dialog ends the handler with no file and no message.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid dataGrid = (SfDataGrid)contextMenu.PlacementTarget;

                // Expand all rows in child grid before export starts.
                dataGrid.ExpandAllDetailsView();

                ExcelExportingOptions excelExportingOptions = new ExcelExportingOptions();
                // Excel2007 is the workbook format the .xlsx filter on the save dialog expects.
                excelExportingOptions.ExcelVersion = ExcelVersion.Excel2007;

                //Setting Export Type
                excelExportingOptions.ExportMode = ExportMode.Value;

                //Exports the stacked header
                excelExportingOptions.ExportStackedHeaders = true;

                //Exports the merged cells
                excelExportingOptions.ExportMergedCells = true;

                //Export all Pages
                excelExportingOptions.ExportAllPages = true;

                //Allow outlining of rows and columns
                excelExportingOptions.AllowOutlining = true;
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // The dialog opens only after the options are built, so cancelling throws nothing
                // away but those options.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // The export builds a workbook from the grid's current View. The first workbook is
                // written straight to the chosen path, which can overwrite an existing file.
                dataGrid.ExportToExcel(dataGrid.View, excelExportingOptions).Excel.Workbooks[0].SaveAs(saveFileDialog.FileName);

                MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            {
                // Failures are logged, and the user sees no message.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Draws the grid the context menu was opened on into a landscape PDF, including all levels
        /// of its details view. Every exception is swallowed, so a failed export shows no message.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid dataGrid = (SfDataGrid)contextMenu.PlacementTarget;
                // Expand all rows in child grid before export starts.
                dataGrid.ExpandAllDetailsView();
                // Column resizing is switched on here, before the export runs, and it stays on
                // afterwards.
                dataGrid.AllowResizingColumns = true;

                PdfExportingOptions pdfExportingOptions = new PdfExportingOptions();
                pdfExportingOptions.AutoColumnWidth = true;

                //To indicate whether to export with Detailsview
                pdfExportingOptions.ExportDetailsView = true;

                //Export all levels of Detailsview
                pdfExportingOptions.ExportAllDetails = true;

                //SfDataGrid auto row height
                pdfExportingOptions.AutoRowHeight = true;

                //SfDataGrid repeat header
                pdfExportingOptions.RepeatHeaders = true;

                //SfDataGrid to fit all column in one page
                pdfExportingOptions.FitAllColumnsInOnePage = true;

                //SfDataGrid to export all pages
                pdfExportingOptions.ExportAllPages = true;

                //Exports the stacked header
                pdfExportingOptions.ExportStackedHeaders = true;

                PdfDocument pdfDoc = new PdfDocument();
                pdfDoc.PageSettings.Orientation = PdfPageOrientation.Landscape;
                // The first page is added before the dialog is shown. The grid is drawn onto this
                // page and then flows onto further pages.
                PdfPage pdfPage = pdfDoc.Pages.Add();
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                PdfGrid pdfGrid = dataGrid.ExportToPdfGrid(dataGrid.View, pdfExportingOptions);

                //Draw a PDF grid.
                PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat();

                //Set the layout type.
                layoutFormat.Layout = PdfLayoutType.Paginate;

                //Set the break type.
                layoutFormat.Break = PdfLayoutBreakType.FitPage;

                // An empty PointF draws the grid from the page's top-left corner.
                pdfGrid.Draw(pdfPage, new System.Drawing.PointF(), layoutFormat);

                pdfDoc.Save(saveFileDialog.FileName);
                MessageBox.Show("Export to PDF Successful");
            }
            catch { }
        }


        #endregion

        /// <summary>
        /// Runs when a new row is started in a grid. It gives the new object a fresh, empty
        /// ObservableCollection&lt;T&gt; for each collection property, so its details view has a
        /// list to bind to.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                foreach (var prop in e.NewObject.GetType().GetProperties())
                {
                    // PropertyInfo.ToString returns the property's type and name, for example
                    // "System.Collections.ObjectModel.ObservableCollection`1[...] Items". The
                    // match therefore tests the property's declared type by text.
                    if (prop.ToString().Contains("ObservableCollection"))
                    {
                        var prop1 = e.NewObject.GetType().GetProperty(prop.Name);
                        Type t1 = typeof(ObservableCollection<>);
                        Type[] typeArgs = prop1.PropertyType.GetGenericArguments();
                        // The property's own generic argument is reused. A property typed
                        // ObservableCollection<CDN> thus gets a new ObservableCollection<CDN>.
                        var construct = t1.MakeGenericType(typeArgs);
                        object tr = Activator.CreateInstance(construct);
                        prop1.SetValue(e.NewObject, tr);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds blank rows to the bound collection before the paste is applied, one for each line
        /// in the clipboard text. The new rows take their type from the current item and are
        /// stamped with this return's Gstr6ID.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting on "\n" and subtracting one counts newlines. "a\nb\n" gives 3 parts
                // and 2 rows, while "a\nb" gives 2 parts and only 1 row.
                var rowCount = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;
                SfDataGrid sfGrid = (SfDataGrid)sender;
                // ItemsSource is used through dynamic, so Add is resolved at run time on whatever
                // collection type the grid is bound to.
                dynamic grd = sfGrid.ItemsSource;
                //### Use "CurrentItem" property instead of "SelectedItem" property while pasting... 
                //"SelectedItem" property has but available for mono-selection and always return null value for multi-selection
                Type t1 = sfGrid.CurrentItem.GetType();
                for (int i = 0; i < rowCount; i++)
                {
                    dynamic tr = Activator.CreateInstance(t1);
                    tr.Gstr6Id = Gstr6ID;
                    grd.Add(tr);
                }
            }
            catch { }
        }

        /// <summary>
        /// On Delete, sets the current cell's property to null when it holds a value. It then calls
        /// the end-edit handler that matches the record type, passing null as its event arguments.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var sed = (SfDataGrid)sender;
                    // The record is taken from View.Records at SelectedIndex, which is an index
                    // into the view's records.
                    var cellValue = (sed.View.Records)[sed.SelectedIndex].Data;
                    if (sed.View.GetPropertyAccessProvider().GetValue(cellValue, (sed.CurrentColumn.MappingName)) != null)
                    {
                        var Selectedproperty = sed.CurrentColumn.MappingName;
                        sed.View.GetItemProperties().SetValue(cellValue, null, Selectedproperty);
                    }

                    // The switch matches on the CLR type name of the current item. Record types
                    // other than these four get the value cleared but no end-edit handler.
                    switch (sed.CurrentItem.GetType().Name)
                    {
                        case "B2BInv": CurrentCellEndEditB2BEvent(sender, null); break;
                        case "B2BAInv": CurrentCellEndEditB2BAEvent(sender, null); break;
                        case "CDN": CurrentCellEndEditCDNEvent(sender, null); break;
                        case "CDNA": CurrentCellEndEditCDNAEvent(sender, null); break;
                        default: break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }




        /// <summary>
        /// Runs when a cell is activated while the Down arrow is held. If the selection is on one
        /// of the last two rows, a new empty row of the same type is appended, so arrowing down
        /// keeps extending the grid.
        /// </summary>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var sfGrid = (SfDataGrid)sender;
                    dynamic Itemsources = sfGrid.ItemsSource;
                    var countItem = Itemsources.Count;
                    // if the Down key pressed at last cell row then add new row.
                    if (sfGrid.SelectedIndex >= countItem - 2)
                    {
                        dynamic tr = Activator.CreateInstance(sfGrid.SelectedItem.GetType());

                        tr.Gstr6ID = Gstr6ID;
                        Itemsources.Add(tr);
                    }
                }
            }
            catch { }
        }

        #region Save Functions

        /// <summary>
        /// Blank rows are taken out of the context first, so the following SaveChangesAsync deletes
        /// them in the same save as the other edits.
        /// </summary>
        public async Task SaveGSTR6Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR6Data");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // RemoveBlankRows logs its own errors and does not rethrow, so the save still runs
                // if the cleanup fails.
                await RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR6 Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR6Data");
            }
            catch (Exception e)
            {
                Logger.DBError(e, ProgressPanel);
            }
            // This line sits outside the try, so InProgress is cleared after either success or a
            // logged failure.
            InProgress = false;
        }

        /// <summary>
        /// Marks as deleted the rows in each section that have none of their identifying fields
        /// filled. It changes only the context, and the caller's SaveChangesAsync writes the
        /// deletions.
        /// </summary>
        private async Task RemoveBlankRows()
        {
            try
            {
                await Task.Delay(10);
                //B2B Records
                var blankInvRow = new List<Gstr6.B2BInv>();
                // A B2B row counts as blank when its CTIN is null or empty and Rate, InvoiceNum
                // and InvoiceValue are all null. A row with only a CTIN typed in is kept.
                blankInvRow = new List<Gstr6.B2BInv>(DataSource.B2BInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && (x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null)).ToList());
                if (blankInvRow.Count > 0)
                {
                    DatabaseContext.dbGstr6B2BInv.RemoveRange(blankInvRow);
                }
                //B2BA Records
                if (DataSource.B2BAInvs != null)
                {
                    var blankInvARow = new List<Gstr6.B2BAInv>();

                    blankInvARow = new List<Gstr6.B2BAInv>(DataSource.B2BAInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && (x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null)).ToList());
                    if (blankInvARow.Count > 0)
                    {
                        DatabaseContext.dbGstr6B2BAInv.RemoveRange(blankInvARow);
                    }
                }
                //CDN Records
                var blankCDNInvRow = new List<Gstr6.CDN>();
                // For credit/debit notes, CTIN has to be null rather than empty for the row to
                // count as blank.
                blankCDNInvRow = new List<Gstr6.CDN>(DataSource.CreditDebit.Where(x => (x.CTIN == null && x.NoteType == null && x.NoteNum == null && x.Rate == null)).ToList());
                if (blankCDNInvRow.Count > 0)
                {
                    DatabaseContext.dbGstr6CDN.RemoveRange(blankCDNInvRow);
                }
                //CDNA Records

                var blankCDNAInvRow = new List<Gstr6.CDNA>();
                blankCDNAInvRow = new List<Gstr6.CDNA>(DataSource.CreditDebitAmedment.Where(x => (x.CTIN == null && x.NoteType == null && x.NoteNum == null && x.Rate == null)).ToList());
                if (blankCDNAInvRow.Count > 0)
                {
                    DatabaseContext.dbGstr6CDNA.RemoveRange(blankCDNAInvRow);
                }
                //ISD Records
                var blankISDInvRow = new List<Gstr6.ISD>();
                // ISD rows are judged by document type, user type, document date and GSTIN. ISDA
                // rows use the original document date in place of the document date.
                blankISDInvRow = new List<Gstr6.ISD>(DataSource.Isd.Where(x => (x.ISDDocType == null && x.TypeofUser == null && x.DocumentDate == null && x.GSTIN == null)).ToList());
                if (blankISDInvRow.Count > 0)
                {
                    DatabaseContext.dbGstr6ISD.RemoveRange(blankISDInvRow);
                }
                //ISDA Records
                var blankISDAInvRow = new List<Gstr6.ISDA>();
                blankISDAInvRow = new List<Gstr6.ISDA>(DataSource.Isda.Where(x => (x.ISDDocType == null && x.TypeofUser == null && x.OriginalDocumentDate == null && x.GSTIN == null)).ToList());
                if (blankISDAInvRow.Count > 0)
                {
                    DatabaseContext.dbGstr6ISDA.RemoveRange(blankISDAInvRow);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Replaces this client's stored GSTR6 return status rows for the filing period with the
        /// rows in DataSourceReturnStatus, together with their error details. IsFormDataChanged is
        /// cleared only when the transaction commits.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                // The transaction wraps the delete and every per-row save, so nothing becomes
                // permanent until Commit.
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // Existing status rows for this client, period and GSTR6 are deleted and saved
                // first, inside the transaction. Re-adding the current rows then replaces them
                // instead of duplicating them. ToList never returns null, so the delete always
                // runs, and it does nothing when nothing matches.
                var item = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR6").ToList());
                if (item != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(item);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                foreach (var item1 in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item1);
                    if (item1.ReturnStatusErrorDetails != null)
                    {
                        foreach (var errDetail in item1.ReturnStatusErrorDetails)
                        {
                            // Error detail rows are added to their own set alongside each status
                            // row, so they are saved with it.
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(errDetail);
                        }
                    }
                    // Each status row is saved on its own. If a later row fails, the transaction
                    // is not committed, so the old rows and none of the new ones stay stored.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // This save runs even when DataSourceReturnStatus is empty, in which case only the
                // earlier deletion is committed.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR6 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Disposing an uncommitted transaction rolls it back. tx stays null if
            // BeginTransaction itself threw, and the null check covers that case.
            tx?.Dispose();
            InProgress = false;
        }

        #endregion
    }
}
