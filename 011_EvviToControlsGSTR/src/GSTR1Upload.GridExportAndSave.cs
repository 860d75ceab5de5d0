/*
 * Handlers behind the GSTR-1 data grids' context menus and keyboard and paste events, plus the
 * save routine for the data entered in them. Each menu handler finds its target SfDataGrid by
 * going from the clicked MenuItem to its ContextMenu and then to the PlacementTarget, so one
 * handler can serve every grid that uses the same menu. The editing helpers add blank rows of the
 * grid's current row type, stamped with this form's Gstr1ID, or clear a cell and then run that row
 * type's end-edit handler again. SaveGSTR1Data strips blank rows and then commits DatabaseContext,
 * using InProgress and ProgressPanel to show progress while it runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.Controls.GSTR.Tools;
using ExportMode = Syncfusion.UI.Xaml.Grid.Converter.ExportMode;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using Syncfusion.UI.Xaml.Grid.Converter;
using MenuItem = System.Windows.Controls.MenuItem;
using Clipboard = System.Windows.Clipboard;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Builds the report header from the filing period, GSTIN and taxpayer names and passes it
        /// to the shared preview routine. Because the method is async void, the try/catch is what
        /// stops a failure after the await from escaping unlogged.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Yields for 10 ms before the grid is looked up and the preview starts.
                await Task.Delay(10);
                // The null-conditional on grid lets a menu with no grid target still produce a
                // heading, and a grid with no Tag adds an empty suffix, so the heading then ends
                // in "- ".
                var grid = (((sender as MenuItem).Parent as ContextMenu).PlacementTarget as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
                {
                    ReportHeading = $"GSTR-1 - {FilingPeriod} - {grid?.Tag ?? ""}"
                    ,
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName,
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }
        /// <summary>
        /// Writes the grid under the context menu to an .xlsx file the user chooses. Any exception,
        /// including a null grid from the cast chain, is logged and shows no message box.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var gird = (((sender as MenuItem).Parent as ContextMenu).PlacementTarget as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                // Expands the detail views first so nested child rows are part of the grid's view
                // when it is exported.
                gird.ExpandAllDetailsView();
                Syncfusion.UI.Xaml.Grid.Converter.ExcelExportingOptions excelExportingOptions = new Syncfusion.UI.Xaml.Grid.Converter.ExcelExportingOptions();
                // Excel2007 writes the OpenXML workbook format, which matches the .xlsx filter
                // offered below.
                excelExportingOptions.ExcelVersion = Syncfusion.XlsIO.ExcelVersion.Excel2007;
                // ExportMode.Value writes the underlying cell values rather than the formatted
                // display text.
                excelExportingOptions.ExportMode = ExportMode.Value;
                excelExportingOptions.ExportStackedHeaders = true;
                excelExportingOptions.ExportMergedCells = true;
                excelExportingOptions.ExportAllPages = true;
                excelExportingOptions.AllowOutlining = true;
                var sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // Only an explicit Cancel stops the export; the dialog is shown before any export
                // work is done, so cancelling costs nothing.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // The export engine holds a single workbook, and its first workbook is the one
                // saved to the chosen path.
                var excelEngine = gird.ExportToExcel(gird.View, excelExportingOptions);
                Syncfusion.XlsIO.IWorkbook workBook = excelEngine.Excel.Workbooks[0];
                workBook.SaveAs(sfd.FileName);
                MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Draws the grid under the context menu into a landscape PDF at a user-chosen path. It
        /// follows the same find-grid, expand, dialog, export and save order as the Excel handler.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var grid = (((sender as MenuItem).Parent as ContextMenu).PlacementTarget as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                grid.ExpandAllDetailsView();
                // Turns on column resizing for the grid itself, alongside the export options.
                grid.AllowResizingColumns = true;
                Syncfusion.UI.Xaml.Grid.Converter.PdfExportingOptions pdfExportingOptions = new Syncfusion.UI.Xaml.Grid.Converter.PdfExportingOptions();
                pdfExportingOptions.AutoColumnWidth = true;
                // ExportDetailsView and ExportAllDetails carry the nested child grids into the
                // PDF, in the same way the expanded details are carried into Excel.
                pdfExportingOptions.ExportDetailsView = true;
                pdfExportingOptions.ExportAllDetails = true;
                pdfExportingOptions.AutoRowHeight = true;
                pdfExportingOptions.RepeatHeaders = true;
                // All columns are scaled to fit one page width, while RepeatHeaders reprints the
                // header rows on every page that follows.
                pdfExportingOptions.FitAllColumnsInOnePage = true;
                pdfExportingOptions.ExportAllPages = true;
                pdfExportingOptions.ExportStackedHeaders = true;
                Syncfusion.Pdf.PdfDocument doc = new Syncfusion.Pdf.PdfDocument();
                doc.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
                // The first page is created before the dialog, so cancelling leaves an unsaved
                // document behind.
                Syncfusion.Pdf.PdfPage page = doc.Pages.Add();
                var sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "PDF Files (*.pdf)|*.pdf";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                Syncfusion.Pdf.Grid.PdfGrid pdfGrid = grid.ExportToPdfGrid(grid.View, pdfExportingOptions);
                // Paginate with FitPage lets rows that overflow the first page flow onto new
                // pages, which the document adds as it needs them.
                Syncfusion.Pdf.Grid.PdfGridLayoutFormat layoutFormat = new Syncfusion.Pdf.Grid.PdfGridLayoutFormat() { Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate, Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage };
                // Draw the grid.
                pdfGrid.Draw(page, new System.Drawing.PointF(), layoutFormat);
                // Only a completed save reaches the success message; a failure here goes to the
                // catch and is logged.
                doc.Save(sfd.FileName);
                MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// When a new row is being started, gives every collection-typed property a fresh empty
        /// collection, so detail grids bound to those properties have something to add child rows
        /// into.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs e)
        {

            try
            {
                foreach (var i in e.NewObject.GetType().GetProperties())
                {
                    string p = i.ToString();
                    // Matches on PropertyInfo.ToString(), which holds the property's type and
                    // name, e.g. "System.Collections.ObjectModel.ObservableCollection`1[X] Items";
                    // any such property is replaced whatever it held before.
                    if (p.Contains("ObservableCollection"))
                    {
                        var prop = e.NewObject.GetType().GetProperty(i.Name);
                        Type oc = typeof(ObservableCollection<>);
                        Type[] tMember = prop.PropertyType.GetGenericArguments();
                        // Builds ObservableCollection<T> from the property's own generic argument,
                        // so an ObservableCollection<X> property receives a new, empty
                        // ObservableCollection<X>.
                        var Oc1 = Activator.CreateInstance(oc.MakeGenericType(tMember));
                        prop.SetValue(e.NewObject, Oc1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Before the grid pastes, appends one blank row of the current row type for each line
        /// counted on the clipboard, so the pasted lines have rows to land in. The event is not
        /// marked handled.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs e)
        {
            try
            {
                var data = Clipboard.GetText();
                // Counts newline-separated pieces minus one. "a\tb\nc\td\n" splits into 3 pieces
                // and gives 2 rows; "a\nb" splits into 2 and gives 1; an empty clipboard gives 0.
                var rows = Regex.Split(data, "\\n").Count()-1;
                var grid = (sender as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                dynamic collection = grid.ItemsSource;
                // The row type comes from the current item, so pasting with no current row throws
                // and is logged through DBError.
                Type pasteRowClass = grid.CurrentItem.GetType();
                for (int i = 0; i < rows; i++)
                {
                    // dynamic requires the created type to expose a settable Gstr1Id and the
                    // ItemsSource to have an Add method; both are only checked at run time.
                    dynamic row = Activator.CreateInstance(pasteRowClass);
                    row.Gstr1Id = Gstr1ID;
                    collection.Add(row);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// On Delete, clears the current column's value in the first selected row. It then runs the
        /// end-edit handler that matches the row's type again, with null event args, just as if the
        /// cell had been edited.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var grid = (sender as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                    // Reads the row from the first selected cell or the first selected item,
                    // depending on the selection unit; with nothing selected, index 0 throws and
                    // the catch logs it.
                    object item = grid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell
                        ? grid.GetSelectedCells()[0].RowData
                        : grid.SelectedItems[0];
                    // Writes null only when the cell holds a value. The switch below still runs
                    // for cells that were already empty.
                    if (grid.View.GetPropertyAccessProvider().GetValue(item, grid.CurrentColumn.MappingName) != null)
                    {
                        string mapping = grid.CurrentColumn.MappingName;
                        grid.View.GetItemProperties().SetValue(item, null, mapping);
                    }
                    // Dispatches on the runtime type name of CurrentItem; a row type not listed
                    // here clears the cell without running any handler.
                    switch (grid.CurrentItem.GetType().Name)
                    {
                        case nameof(B2BInv):
                            CurrentCellEndEditB2BEvent(sender, null);
                            break;
                        case nameof(B2BAInv):
                            CurrentCellEndEditB2BAEvent(sender, null);
                            break;
                        case nameof(B2CSInv):
                            CurrentCellEndEditB2CSEvent(sender, null);
                            break;
                        case nameof(B2CSAInv):
                            CurrentCellEndEditB2CSAEvent(sender, null);
                            break;
                        case nameof(CreditDebitRegistredDealer):
                            CurrentCellEndEdiCDNREvent(sender, null);
                            break;
                        case nameof(CreditDebitRegistredDealerAmendment):
                            CurrentCellEndEdiCDNRAEvent(sender, null);
                            break;
                        case nameof(CreditDebitUnRegistredDealer):
                            CurrentCellEndEditCDNUREvent(sender, null);
                            break;
                        case nameof(CreditDebitUnRegistredDealerAmedment):
                            CurrentCellEndEditCDNURAEvent(sender, null);
                            break;
                        case nameof(B2CLInv):
                            CurrentCellEndEditB2CLEvent(sender, null);
                            break;
                        case nameof(B2CLAInv):
                            CurrentCellEndEditB2CLAEvent(sender, null);
                            break;
                        case nameof(ExportInv):
                            CurrentCellEndEditExportEvent(sender, null);
                            break;
                        case nameof(ExportInvAmedment):
                            CurrentCellEndEditExportAEvent(sender, null);
                            break;
                        case nameof(TaxPaid):
                            CurrentCellEndEditTaxPaidEvent(sender, null);
                            break;
                        case nameof(TaxPaidAmedment):
                            CurrentCellEndEditTaxPaidAEvent(sender, null);
                            break;
                        case nameof(TaxLiability):
                            CurrentCellEndEditAdvTaxEvent(sender, null);
                            break;
                        case nameof(TaxLiabilityAmedment):
                            CurrentCellEndEditAdvTaxAmedmentEvent(sender, null); break;                        
                        case nameof(DBSupEcoSec9Of5Detail):
                            CurrentCellEndEditSupEcoSec9Of5DetailEvent(sender, null);
                            break;
                        case nameof(DBSupEcoSec52Detail):
                            CurrentCellEndEditSupEcoSec52DetailEvent(sender, null);
                            break;
                        case nameof(DBSupEcoASec9Of5Detail):
                            CurrentCellEndEditSupEcoASec9Of5DetailEvent(sender, null);
                            break;
                        case nameof(DBSupEcoASec52Detail):
                            CurrentCellEndEditSupEcoASec52DetailEvent(sender, null);
                            break;
                        case nameof(DBEcomB2bDetail):
                            CurrentCellEndEditEcomB2BEvent(sender, null);
                            break;
                        case nameof(DBEcomB2cDetail):
                            CurrentCellEndEditEcomB2CEvent(sender, null);
                            break;
                        case nameof(DBEcomUrpToBDetail):
                            CurrentCellEndEditEcomURP2BEvent(sender, null);
                            break;
                        case nameof(DBEcomUrpToCDetail):
                            CurrentCellEndEditEcomURP2CEvent(sender, null);
                            break;
                        case nameof(DBEcomB2baDetail):
                            CurrentCellEndEditEcomB2BAEvent(sender, null);
                            break;
                        case nameof(DBEcomB2caDetail):
                            CurrentCellEndEditEcomB2CAEvent(sender, null);
                            break;
                        case nameof(DBEcomUrpToCaDetail):
                            CurrentCellEndEditEcomURP2CAEvent(sender, null);
                            break;
                        case nameof(HsnSummary):
                            CurrentCellEndEditHSNEvent(sender, null);
                            break;
                        case nameof(HsnB2BSummaryDetail):
                            CurrentCellEndEditHSNB2BEvent(sender, null);
                            break;
                        case nameof(HsnB2CSummaryDetail):
                            CurrentCellEndEditHSNB2CEvent(sender, null);
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// When a cell is activated while the Down arrow is held, appends one blank row once the
        /// selection is near the end, so moving down keeps finding a row to enter.
        /// </summary>
        private void AddRowOnKeyDown(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var grid = (sender as Syncfusion.UI.Xaml.Grid.SfDataGrid);
                    dynamic collection = grid.ItemsSource;
                    var rowsCount = collection.Count;
                    // Fires on the last two rows: with 10 rows, a selected index of 8 or 9 adds
                    // one row, giving 11.
                    if (grid.SelectedIndex >= rowsCount - 2)
                    {
                        // The new row copies the selected row's type and gets this form's Gstr1Id,
                        // in the same way as rows added on paste.
                        dynamic sellectedIndexItem = Activator.CreateInstance(grid.SelectedItem.GetType());
                        sellectedIndexItem.Gstr1Id = Gstr1ID;
                        collection.Add(sellectedIndexItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

            }
        }        
        /// <summary>
        /// Persists every pending change in DatabaseContext after removing blank rows, and reports
        /// progress and the result through ProgressPanel.
        /// </summary>
        public async Task SaveGSTR1Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR1Data");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                // Waits 100 ms after setting the "Saving..." text and before the save begins.
                await Task.Delay(100);
                // Runs before SaveChangesAsync, so the blank rows added by paste and arrow-down
                // are dropped first and not written.
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = $"Local: GSTR1 Saved to Database.";
                // The progress text and dbLastAction are only updated on success; on failure the
                // exception goes to DBError along with ProgressPanel.
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR1Data");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Sits after the try/catch, so InProgress is reset on both success and failure.
            InProgress = false;
        }
    }
}
