/*
 * Handles the context-menu commands and keyboard, paste and new-row events of the SfDataGrids on
 * the GSTR-1A upload screen, and saves the edited data. The menu handlers find their grid by
 * walking from the clicked MenuItem to its ContextMenu's PlacementTarget, then preview the sheet
 * or export it to Excel or PDF. The grid events add blank rows stamped with the current Gstr1ID on
 * paste or on arrowing down near the end, fill new rows' collection properties, and on Delete
 * clear a cell and rerun the matching per-type end-edit handler. SaveGSTR1AData removes blank
 * rows, then commits DatabaseContext, reporting through InProgress and ProgressPanel.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using WForms = System.Windows.Forms;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
   /// <summary>
   /// Interaction logic for GSTR1AUpload.xaml
   /// </summary>
   public partial class GSTR1AUpload : ApiUCBase
   {
      public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
      {
         try
         {
            // The short await yields to the dispatcher once before the grid is located and the
            // preview starts.
            await Task.Delay(10);
            var menuItem = (MenuItem)sender;
            var contextMenu = (ContextMenu)menuItem.Parent;
            var dataGrid = (SfDataGrid)contextMenu.PlacementTarget;
            // When the grid's Tag is null the heading ends in "- " with nothing after it, for
            // example "GSTR-1A - {FilingPeriod} - ".
            Tools.SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs() { ReportHeading = $"GSTR-1A - {FilingPeriod} - {dataGrid?.Tag ?? ""}", GSTIN = GSTIN, TaxpayerName = TaxPayerName, TradeName = TradeName });
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
      }

      /// <summary>
      /// The casts require the click to come from a MenuItem directly inside a ContextMenu placed
      /// on an SfDataGrid; any other sender throws an exception, which is logged.
      /// </summary>
      private void OnExportToExcelClick(object sender, RoutedEventArgs e)
      {
         try
         {
            var menuItem = (MenuItem)sender;
            var contextMenu = (ContextMenu)menuItem.Parent;
            var dataGrid = (SfDataGrid)contextMenu.PlacementTarget;
            // Details views are expanded before the save dialog opens, so the grid stays expanded
            // even when the user cancels.
            dataGrid.ExpandAllDetailsView();
            ExcelExportingOptions excelExportingOptions = new ExcelExportingOptions();
            excelExportingOptions.ExcelVersion = ExcelVersion.Excel2007;
            // Value mode writes the underlying cell values rather than their formatted display
            // text.
            excelExportingOptions.ExportMode = ExportMode.Value;
            excelExportingOptions.ExportStackedHeaders = true;
            excelExportingOptions.ExportMergedCells = true;
            excelExportingOptions.ExportAllPages = true;
            excelExportingOptions.AllowOutlining = true;
            var d1 = new WForms.SaveFileDialog();
            d1.Filter = "Excel Files (*.xlsx)|*.xlsx";
            var result = d1.ShowDialog();
            // Only Cancel aborts; every other dialog result goes on to export and save under the
            // chosen file name.
            if (result == WForms.DialogResult.Cancel)
            {
               return;
            }

            var excelEngine = dataGrid.ExportToExcel(dataGrid.View, excelExportingOptions);
            // Only the first workbook of the engine's workbook collection is saved.
            var workBook = excelEngine.Excel.Workbooks[0];

            workBook.SaveAs(d1.FileName);

            MessageBox.Show("Export to Excel Successful");
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
      }


      private void OnExportToPDFClick(object sender, RoutedEventArgs e)
      {
         try
         {
            var menuItem = (MenuItem)sender;
            var contextMenu = (ContextMenu)menuItem.Parent;
            var dataGrid = (SfDataGrid)contextMenu.PlacementTarget;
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
            // A new landscape document with one blank page is built before the dialog, and the
            // grid is later drawn onto that page.
            Syncfusion.Pdf.PdfDocument docPrint = new Syncfusion.Pdf.PdfDocument();
            docPrint.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
            Syncfusion.Pdf.PdfPage docPage = docPrint.Pages.Add();


            var d1 = new WForms.SaveFileDialog();
            d1.Filter = "PDF Files (*.pdf)|*.pdf";
            var result = d1.ShowDialog();
            // Cancel returns before anything is drawn or written, and the unused document is
            // dropped.
            if (result == WForms.DialogResult.Cancel)
            {
               return;
            }
            Syncfusion.Pdf.Grid.PdfGrid pdfGrid = dataGrid.ExportToPdfGrid(dataGrid.View, pdfExportingOptions);
            // Paginate with FitPage lets the grid run onto further pages when its rows do not fit
            // on the first.
            Syncfusion.Pdf.Grid.PdfGridLayoutFormat format = new Syncfusion.Pdf.Grid.PdfGridLayoutFormat { Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate, Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage };
            // A default PointF places the grid at the page's top-left corner.
            pdfGrid.Draw(docPage, new System.Drawing.PointF(), format);
            docPrint.Save(d1.FileName);

            MessageBox.Show("Export to PDF Successful");
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
      }

      /// <summary>
      /// Gives a row the grid has just created an empty collection for each of its
      /// ObservableCollection properties. Detail rows added under it then have a list to go into.
      /// The property is matched by the text of its PropertyInfo, which includes the type name.
      /// Example: a property typed ObservableCollection&lt;T&gt; receives a new
      /// ObservableCollection&lt;T&gt; built through MakeGenericType from that property's own
      /// generic arguments.
      /// </summary>
      private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
      {
         try
         {
            foreach (var item in e.NewObject.GetType().GetProperties())
            {
               if (item.ToString().Contains("ObservableCollection"))
               {
                  // The same property is looked up again by name and then set to the new instance.
                  var reflectionProperties = e.NewObject.GetType().GetProperty(item.Name);
                  var genericIList = typeof(System.Collections.ObjectModel.ObservableCollection<>);
                  var genericListType = genericIList.MakeGenericType(reflectionProperties.PropertyType.GetGenericArguments());
                  var newImplListInstance = Activator.CreateInstance(genericListType);
                  reflectionProperties.SetValue(e.NewObject, newImplListInstance);
               }

            }
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
      }

      private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
      {
         try
         {
            // The row count comes from splitting the clipboard on "\n" and subtracting one.
            // "a\tb\nc\td\n" splits into three parts and adds 2 rows; "a\nb" splits into two parts
            // and adds 1 row.
            int a = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;
            var datagrid = (SfDataGrid)sender;
            var source = datagrid.ItemsSource;
            // The new rows copy the type of the grid's current item, so pasting with no current
            // item throws, and DBError reports it.
            var itemtype = datagrid.CurrentItem.GetType();
            for (var i = 0; i < a; i++)
            {
               var item = Activator.CreateInstance(itemtype);
               dynamic ite = item;
               // Each blank row is stamped with Gstr1ID through dynamic binding, so the row type
               // must expose a settable Gstr1Id.
               ite.Gstr1Id = Gstr1ID;
               // Add is bound at run time, so the ItemsSource must have a public Add method
               // accepting the row type.
               dynamic sour = source;
               sour.Add(item);
            }
         }
         catch (Exception ex)
         {
            Logger.DBError(ex, ProgressPanel);
         }
      }

      /// <summary>
      /// On Delete, clears the current column's value in the selected row and then runs that row
      /// type's end-edit handler with null arguments, so values depending on the cleared cell are
      /// worked out again.
      /// </summary>
      private void GridKeyDownEvent(object sender, KeyEventArgs e)
      {
         try
         {
            if (e.Key == Key.Delete)
            {
               var tempDataGrid = (SfDataGrid)sender;
               // With cell selection the row comes from the first selected cell; otherwise it is
               // the first selected item. An empty selection throws, and the exception is logged.
               object selectedRow = tempDataGrid.SelectionUnit == GridSelectionUnit.Cell ? tempDataGrid.GetSelectedCells()[0].RowData : tempDataGrid.SelectedItems[0];
               // A cell whose value is already null is left as it is, but the end-edit handler
               // below still runs.
               if (tempDataGrid.View.GetPropertyAccessProvider().GetValue(selectedRow, tempDataGrid.CurrentColumn.MappingName) != null)
               {
                  string currentColumnMappingName = tempDataGrid.CurrentColumn.MappingName;
                  Syncfusion.Data.Extensions.PropertyDescriptorExtensions.SetValue(tempDataGrid.View.GetItemProperties(), selectedRow, null, currentColumnMappingName);
               }

               // The handler is chosen by the simple type name of CurrentItem; any type not listed
               // falls through to default, and nothing is recalculated.
               switch (tempDataGrid.CurrentItem.GetType().Name)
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
                     CurrentCellEndEditAdvTaxAmedmentEvent(sender, null);
                     break;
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

                  default:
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
      /// Saving shows "Saving..." and removes blank rows before committing every pending change
      /// tracked by DatabaseContext.
      /// </summary>
      public async Task SaveGSTR1AData()
      {
         try
         {
            Logger.Debug("Entered SaveGSTR1AData"); 
            InProgress = true;
            ProgressPanel.progressText = "Saving...";
            // The 100 ms delay lets the dispatcher show the progress text before the save begins.
            await Task.Delay(100);
            // Removal runs before SaveChangesAsync, so whatever it takes out of the context is not
            // written to the database.
            RemoveBlankRows();
            await DatabaseContext.SaveChangesAsync();
            ProgressPanel.dbLastAction = "Local: GSTR1 Saved to Database.";
            ProgressPanel.progressText = "";
            Logger.Debug("Exited SaveGSTR1AData");
         }
         catch (Exception ex)
         {
            // On failure DBError is given ProgressPanel, and the "Saving..." text is not cleared
            // here.
            Logger.DBError(ex, ProgressPanel);
         }
         // Resetting InProgress outside the try means it is cleared whether the save succeeded or
         // failed.
         InProgress = false;
      }

      /// <summary>
      /// When a cell is activated while the Down arrow is held, appends a blank row if the
      /// selection is on one of the last two rows. The grid therefore keeps a spare row ahead of
      /// the user.
      /// </summary>
      private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
      {
         try
         {
            if (Keyboard.IsKeyDown(Key.Down))
            {
               var dataGrid = (SfDataGrid)sender;
               var source = dataGrid.ItemsSource;
               dynamic dsource = source;
               int count = dsource.Count;
               // Example: with 10 rows the limit is 8, so a selected index of 8 or 9 adds a row
               // and index 7 does not.
               int limit = count - 2;
               if (dataGrid.SelectedIndex >= limit)
               {
                  // The new row takes the selected item's type and is stamped with Gstr1ID. With
                  // nothing selected, SelectedItem is null and the exception is logged.
                  dynamic item = Activator.CreateInstance(dataGrid.SelectedItem.GetType());
                  item.Gstr1Id = Gstr1ID;
                  dsource.Add(item);
               }

            }
         }
         catch (Exception ex)
         {
            Logger.Error(ex);
         }
      }
   }
}
