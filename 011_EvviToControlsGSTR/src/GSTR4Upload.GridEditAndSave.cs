/*
 * Grid event handlers and the save routine for the GSTR4 upload control. They cover PDF export
 * from a grid's context menu, giving new rows empty nested collections, adding blank rows on paste
 * or Down-arrow navigation, clearing a cell on Delete, and saving edits. New rows take
 * DataSource.Gstr4Id as their Gstr4AId parent key. ReturnStatus blocks deletes once a return is
 * filed or submitted. SaveGSTR4Data runs RemoveBlankRows before committing DatabaseContext's
 * tracked changes, and uses InProgress and ProgressPanel to show progress.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.Data.Extensions;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Tools.Controls;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

using System.IO.Compression;
using System.Security.Cryptography;
using Newtonsoft.Json;
using GenerateUDIN;
using System.Security.Cryptography.X509Certificates;

namespace EvviTo.Controls.GSTR
{
   /// <summary>
   /// Interaction logic for GSTR4Upload.xaml
   /// </summary>
   public partial class GSTR4Upload : ApiUCBase
    {

        #region GridEvents

        /// <summary>
        /// The grid is reached through sender (a MenuItem), then its parent ContextMenu, then that
        /// menu's PlacementTarget. The handler therefore only works when attached to a menu item of
        /// the grid's own context menu; any other sender causes a cast exception, which is logged.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var dataGrid = (SfDataGrid)((System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent).PlacementTarget;
                // Details views are expanded before export so that the ExportDetailsView and
                // ExportAllDetails options have nested rows to include.
                dataGrid.ExpandAllDetailsView();
                dataGrid.AllowResizingColumns = true;
                PdfExportingOptions pdfExportingOptions = new PdfExportingOptions();
                pdfExportingOptions.AutoColumnWidth = true;
                pdfExportingOptions.ExportDetailsView = true;
                pdfExportingOptions.ExportAllDetails = true;
                pdfExportingOptions.AutoRowHeight = true;
                pdfExportingOptions.RepeatHeaders = true;
                pdfExportingOptions.FitAllColumnsInOnePage = true;
                pdfExportingOptions.ExportAllPages = true;
                pdfExportingOptions.ExportStackedHeaders = true;

                PdfDocument document = new PdfDocument();
                document.PageSettings.Orientation = PdfPageOrientation.Landscape;
                PdfPage page = document.Pages.Add();

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";


                // Only Cancel aborts the export; every other dialog result goes on and saves to
                // FileName.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                //To Pick Current Visible Records use dataGrid.View
                PdfGrid pdfGrid = dataGrid.ExportToPdfGrid(dataGrid.View, pdfExportingOptions);
                // Paginate with FitPage lets the grid continue onto new pages after the single
                // page added above, in landscape.
                pdfGrid.Draw(page, new System.Drawing.PointF(0, 0), new PdfGridLayoutFormat { Layout = PdfLayoutType.Paginate, Break = PdfLayoutBreakType.FitPage });
                document.Save(saveFileDialog.FileName);
                System.Windows.MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            {
                // Failures, including file write errors, are only logged, and the user sees no
                // message.
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Every property whose description contains "ObservableCollection" gets a new empty
        /// ObservableCollection&lt;T&gt; with the same T. For example, a property of type
        /// ObservableCollection&lt;Item&gt; receives new ObservableCollection&lt;Item&gt;(). This
        /// gives the new row's child grids a non-null collection to add to. Any exception is
        /// silently ignored.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                foreach (var property in e.NewObject.GetType().GetProperties())
                {
                    // The match is made on the text of PropertyInfo.ToString(), which is the type
                    // name followed by the property name, so a property is picked by its text
                    // rather than by a type check.
                    if (property.ToString().Contains("ObservableCollection"))
                    {
                        var propertyInfo = e.NewObject.GetType().GetProperty(property.Name);
                        var genericType = typeof(ObservableCollection<>);
                        Type[] genericArguments = propertyInfo.PropertyType.GetGenericArguments();
                        var trans = Activator.CreateInstance(genericType.MakeGenericType(genericArguments));
                        propertyInfo.SetValue(e.NewObject, trans);
                    }
                }
            }
            catch
            {

            }
        }

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // The number of rows is the count of newline-separated parts minus one. For
                // example, "a\tb\nc\td\n" splits into three parts, giving 2 rows. Clipboard text
                // without a trailing newline yields one row fewer than its line count.
                int rowCount = Regex.Split(System.Windows.Clipboard.GetText(), @"\n").Count() - 1;
                var dataGrid = (SfDataGrid)sender;
                dynamic source = dataGrid.ItemsSource;
                // The new rows copy the runtime type of CurrentItem. If no item is current, this
                // throws, the exception is swallowed and no rows are added.
                var type = dataGrid.CurrentItem.GetType();

                for (int i = 0; i < rowCount; i++)
                {
                    // Creating new row and setting parent key
                    dynamic trans = Activator.CreateInstance(type);
                    // Gstr4AId is set through dynamic binding, so a row type without that property
                    // throws at runtime. The catch then ends the loop quietly, and any rows
                    // already added stay in the source.
                    trans.Gstr4AId = DataSource.Gstr4Id;
                    source.Add(trans);
                }
            }
            catch
            {

            }
        }

        private void GridKeyDownEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Delete)
                {
                    // A null ReturnStatus counts as neither filed nor submitted, so the delete is
                    // allowed.
                    if (((ReturnStatus?.Contains("Return Filed")) ?? false)
                        || (ReturnStatus?.Contains("Submitted") ?? false))
                    {
                        System.Windows.MessageBox.Show("This action not allowed as your return status is  " + (ReturnStatus ?? ""));
                        return;
                    }
                    var dataGrid = (SfDataGrid)sender;
                    // In cell selection mode the row comes from the first selected cell; otherwise
                    // it is the first selected item. An empty selection throws, and the exception
                    // is logged.
                    var cell = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData : dataGrid.SelectedItems[0];
                    // The cell is only set to null when the current column's value is not already
                    // null.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(cell, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        var pName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(cell, null, pName);
                    }
                    // The runtime type name picks which end-edit handler to call, with null event
                    // args, so that the row's dependent values are processed as they are after a
                    // normal edit. Type names not listed here only get the cell cleared.
                    switch (dataGrid.CurrentItem.GetType().Name)
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2BEvent(sender, null);
                            break;
                        case "B2BAInv":
                            CurrentCellEndEditB2BAEvent(sender, null);
                            break;
                        case "B2BUr":
                            CurrentCellEndEditB2BUREvent(sender, null);
                            break;
                        case "B2BUrA":
                            CurrentCellEndEditB2BURAEvent(sender, null);
                            break;
                        case "ImportService":
                            CurrentCellEndEditIMPSEvent(sender, null);
                            break;
                        case "ImportServiceAmedment":
                            CurrentCellEndEditIMPSAEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEdiCDNREvent(sender, null);
                            break;
                        case "CreditDebitAmedment":
                            CurrentCellEndEdiCDNRAEvent(sender, null);
                            break;
                        case "CDNur":
                            CurrentCellEndEditCDNUREvent(sender, null);
                            break;
                        case "CDNurA":
                            CurrentCellEndEditCDNURAEvent(sender, null);
                            break;
                        case "TXOS":
                            CurrentCellEndEditTxOsEvent(sender, null);
                            break;
                        case "TXOSA":
                            CurrentCellEndEditTxOsAEvent(sender, null);
                            break;
                        case "AdvTaxPaid":
                            CurrentCellEndEditAdvTaxPaidEvent(sender, null);
                            break;
                        case "AdvTaxPaidAmedment":
                            CurrentCellEndEditAdvTaxPaidAmedmentEvent(sender, null);
                            break;
                        case "AdvTaxAdj":
                            CurrentCellEndEditAdvTaxAdjustedEvent(sender, null);
                            break;
                        case "AdvTaxAdjAmedment":
                            CurrentCellEndEditAdvTaxAdjustedAmedmentEvent(sender, null);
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
        /// Rows are added only while the Down key is held as a cell activates. A new row is
        /// appended when SelectedIndex is at least Count minus 2. For example, with 5 rows, index 3
        /// adds a row and index 2 does not. Exceptions are swallowed.
        /// </summary>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var dataGrid = (SfDataGrid)sender;
                    dynamic source = dataGrid.ItemsSource;
                    var rowsCount = source.Count;
                    if (dataGrid.SelectedIndex >= rowsCount - 2)
                    {
                        dynamic trans = Activator.CreateInstance(dataGrid.SelectedItem.GetType());
                        trans.Gstr4AId = DataSource.Gstr4Id;
                        source.Add(trans);
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        public async Task SaveGSTR4Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR4Data");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // Blank rows are removed before SaveChangesAsync so that they are not written to
                // the database.
                await RemoveBlankRows();
                var changes = await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR4 Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR4Data");
            }
            catch (Exception ex)
            {
                // On failure the progress text is not cleared here, and the last-action text is
                // not updated.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs after both success and a handled failure, because the catch does not
            // rethrow, so the busy state is always released.
            InProgress = false;
        }
    }
}
