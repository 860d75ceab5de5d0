/*
 * Handles the context-menu and keyboard actions on the GSTR-3B schedule grids: bulk deletion of
 * saved rows, print preview, Excel and PDF export, and creating blank rows for pasting, new-row
 * entry and downward navigation. Each menu handler finds its grid by going from the clicked
 * MenuItem to its ContextMenu and then to that menu's PlacementTarget, so these menus must be
 * attached to an SfDataGrid. Deletion only marks entities as Deleted in DatabaseContext; nothing
 * here saves the context. Rows added by pasting or by moving down copy DataSource.Gstr3BId. Every
 * handler catches its exceptions and passes them to Logger.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.Core;
using PdfDocument = Syncfusion.Pdf.PdfDocument;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
  /// <summary>
  /// Interaction logic for GSTR3BUpload.xaml
  /// </summary>
  public partial class GSTR3BUpload : ApiUCBase
  {
    /// <summary>
    /// Handles delete all rows click.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">RoutedEventArgs</param>
    private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // The status check blocks deletion when the status text contains "Return Filed" or
        // "Submitted". A null status gives false for both checks, so deletion goes ahead.
        if ((this.ReturnStatus?.Contains("Return Filed") ?? false) || (this.ReturnStatus?.Contains("Submitted") ?? false))
        {
          MessageBox.Show("This Action not allowed as your Return Status is '" + this.ReturnStatus + "'");
          return;
        }
        // If the sender is not a MenuItem inside a ContextMenu placed on an SfDataGrid, these
        // casts throw, and the catch block logs the error.
        MenuItem menuItem = (MenuItem) sender;
        ContextMenu parent = (ContextMenu) menuItem.Parent;
        SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;
        bool deleted = false;
        if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
          // The row type comes from the selected cells' RowData in cell mode and from
          // SelectedItems in row mode. In both modes, the first selected row's type alone picks
          // the collection, and every row in it with Id > 0 is marked, not just the selected rows.
          if (sfDataGrid.SelectionUnit == GridSelectionUnit.Cell)
          {
            List<GridCellInfo> selectedCells = sfDataGrid.GetSelectedCells();
            List<object> objectList = new List<object>();
            foreach (GridCellInfo gridCellInfo in selectedCells)
              objectList.Add(gridCellInfo.RowData);
            // Distinct merges cells that share a row, so three selected cells on one row become a
            // single entry.
            List<object> list = objectList.Distinct<object>().ToList<object>();
            if (list.Count<object>() > 0)
            {
              // The match uses the short type name only. A type matching neither case marks
              // nothing, but deleted still becomes true.
              string name = list[0].GetType().Name;
              switch (name)
              {
                case "InterUnregisteredDetail":
                  // Rows with an Id of zero or less are left alone. ToList copies the rows into a
                  // separate list, so the loop can shrink it without touching DataSource.
                  List<EvviTo.Core.GSTR3B.InterUnregisteredDetail> list2 = this.DataSource.InterUnregisteredDetails.Where<EvviTo.Core.GSTR3B.InterUnregisteredDetail>(x => x.Id > 0).ToList<EvviTo.Core.GSTR3B.InterUnregisteredDetail>();
                  if (list2 != null)
                  {
                    while (list2.Count<EvviTo.Core.GSTR3B.InterUnregisteredDetail>() > 0)
                    {
                      // Setting the state to Deleted schedules the row for removal on the
                      // context's next SaveChanges.
                      this.DatabaseContext.Entry<EvviTo.Core.GSTR3B.InterUnregisteredDetail>(list2[0]).State = EntityState.Deleted;
                      // Removing the head on each pass ends the loop when the copy is empty; three
                      // rows take three passes.
                      list2.Remove(list2[0]);
                    }
                  }
                  break;
                case "Gstr3BPastLiabilityBreakup":
                  List<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup> list3 = this.DataSource.Gstr3BPastLiabilityBreakupDetails.Where<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>(x => x.Id > 0).ToList<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>();
                  if (list3 != null)
                  {
                    while (list3.Count<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>() > 0)
                    {
                      this.DatabaseContext.Entry<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>(list3[0]).State = EntityState.Deleted;
                      list3.Remove(list3[0]);
                    }
                  }
                  break;
              }
              // The short await lets the UI thread run before deleted is set and the message
              // appears.
              await Task.Delay(10);
              deleted = true;
            }
          }
          else if (sfDataGrid.SelectedItems.Count<object>() > 0)
          {
            // In row selection mode, the first selected item's type decides the collection, as in
            // cell mode.
            string name = sfDataGrid.SelectedItems[0].GetType().Name;
            switch (name)
            {
              case "InterUnregisteredDetail":
                List<EvviTo.Core.GSTR3B.InterUnregisteredDetail> list = this.DataSource.InterUnregisteredDetails.Where<EvviTo.Core.GSTR3B.InterUnregisteredDetail>(x => x.Id > 0).ToList<EvviTo.Core.GSTR3B.InterUnregisteredDetail>();
                if (list != null)
                {
                  while (list.Count<EvviTo.Core.GSTR3B.InterUnregisteredDetail>() > 0)
                  {
                    this.DatabaseContext.Entry<EvviTo.Core.GSTR3B.InterUnregisteredDetail>(list[0]).State = EntityState.Deleted;
                    list.Remove(list[0]);
                  }
                }
                break;
              case "Gstr3BPastLiabilityBreakup":
                List<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup> list1 = this.DataSource.Gstr3BPastLiabilityBreakupDetails.Where<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>(x => x.Id > 0).ToList<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>();
                if (list1 != null)
                {
                  while (list1.Count<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>() > 0)
                  {
                    this.DatabaseContext.Entry<EvviTo.Core.GSTR3B.Gstr3BPastLiabilityBreakup>(list1[0]).State = EntityState.Deleted;
                    list1.Remove(list1[0]);
                  }
                }
                break;
            }
            await Task.Delay(10);
            deleted = true;
          }
        }
        // This message shows only when the user answered Yes and a row was selected.
        if (deleted)
          MessageBox.Show("All Rows Deleted Successfully.");
      }
      catch (Exception ex)
      {
        // Errors are only logged, so a failed cast or state change shows the user no message.
        Logger.Error(ex);
      }
    }

    /// <summary>
    /// Handles preview sheet click.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">RoutedEventArgs</param>
    public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // The delay yields to the dispatcher before the grid is read and configured.
        await Task.Delay(10);
        MenuItem menuItem = (MenuItem) sender;
        ContextMenu parent = (ContextMenu) menuItem.Parent;
        SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;
        // These settings lay the grid out in landscape, fit the columns to the page width, keep
        // styles and stacked headers, and scale all rows onto one page for the preview.
        sfDataGrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
        sfDataGrid.PrintSettings.AllowPrintByDrawing = true;
        sfDataGrid.PrintSettings.AllowPrintStyles = true;
        sfDataGrid.PrintSettings.CanPrintStackedHeaders = true;
        sfDataGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
        sfDataGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllRowsonOnePage;
        sfDataGrid.PrintSettings.PrintPageFooterHeight = 0.5;
        sfDataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
        sfDataGrid.PrintSettings.PrintPageHeaderHeight = 30.0;
        sfDataGrid.ShowPrintPreview();
      }
      catch (Exception ex)
      {
        // Unlike the other handlers, this one reports through Logger.DBError with the
        // ProgressPanel.
        Logger.DBError(ex, this.ProgressPanel);
      }
    }

    /// <summary>Handles export to excel click.</summary>
    /// <param name="sender">object</param>
    /// <param name="e">RoutedEventArgs</param>
    private void OnExportToExcelClick(object sender, RoutedEventArgs e)
    {
      try
      {
        MenuItem menuItem = (MenuItem) sender;
        ContextMenu parent = (ContextMenu) menuItem.Parent;
        SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;
        // Expanding the detail views first brings nested child grid rows into the export.
        sfDataGrid.ExpandAllDetailsView();
        ExcelExportingOptions exportingOptions = new ExcelExportingOptions();
        exportingOptions.ExcelVersion = ExcelVersion.Excel2007;
        // Value mode writes the underlying cell values rather than their displayed text.
        // AllowOutlining keeps grouping outlines in the sheet.
        exportingOptions.ExportMode = ExportMode.Value;
        exportingOptions.ExportStackedHeaders = true;
        exportingOptions.ExportMergedCells = true;
        exportingOptions.ExportAllPages = true;
        exportingOptions.AllowOutlining = true;
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
        // Cancelling returns before any export runs, so no file is written.
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          return;
        // ExportToExcel builds a workbook from the current view, and its first workbook is saved
        // to the chosen path.
        sfDataGrid.ExportToExcel(sfDataGrid.View, exportingOptions).Excel.Workbooks[0].SaveAs(saveFileDialog.FileName);
        MessageBox.Show("Export to Excel Successful");
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    /// <summary>Handles export to PDF click.</summary>
    /// <param name="sender">object</param>
    /// <param name="e">RoutedEventArgs</param>
    private void OnExportToPDFClick(object sender, RoutedEventArgs e)
    {
      try
      {
        MenuItem menuItem = (MenuItem) sender;
        ContextMenu parent = (ContextMenu) menuItem.Parent;
        SfDataGrid sfDataGrid = (SfDataGrid)parent.PlacementTarget;
        sfDataGrid.ExpandAllDetailsView();
        sfDataGrid.AllowResizingColumns = true;
        PdfExportingOptions pdfExportingOptions = new PdfExportingOptions();
        pdfExportingOptions.AutoColumnWidth = true;
        pdfExportingOptions.ExportDetailsView = true;
        pdfExportingOptions.ExportAllDetails = true;
        pdfExportingOptions.AutoRowHeight = true;
        pdfExportingOptions.RepeatHeaders = true;
        pdfExportingOptions.FitAllColumnsInOnePage = true;
        pdfExportingOptions.ExportAllPages = true;
        pdfExportingOptions.ExportStackedHeaders = true;
        // The document and its first landscape page are created before the dialog, so cancelling
        // simply discards them.
        PdfDocument pdfDocument = new PdfDocument();
        pdfDocument.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
        Syncfusion.Pdf.PdfPage page = pdfDocument.Pages.Add();
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          return;
        // The view is converted to a PdfGrid. Paginate with FitPage lets rows flow onto further
        // pages, starting at the top-left of the first page.
        PdfGrid pdfGridForExportedGrid = sfDataGrid.ExportToPdfGrid(sfDataGrid.View, pdfExportingOptions);
        PdfGridLayoutFormat format = new PdfGridLayoutFormat();
        format.Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate;
        format.Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage;
        pdfGridForExportedGrid.Draw(page, new System.Drawing.PointF(), format);
        pdfDocument.Save(saveFileDialog.FileName);
        MessageBox.Show("Export to PDF Successful");
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    /// <summary>
    /// For a new row, each property whose type text contains "ObservableCollection" gets a fresh
    /// empty collection of the same element type. Nested child lists therefore start empty instead
    /// of null.
    /// </summary>
    private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
    {
        try
        {
            foreach (PropertyInfo property in e.NewObject.GetType().GetProperties())
            {
                if (property.ToString().Contains("ObservableCollection"))
                {
                    // The lookup by name returns the same property. Its generic arguments give the
                    // element type, e.g. Foo for ObservableCollection<Foo>.
                    PropertyInfo property2 = e.NewObject.GetType().GetProperty(property.Name);
                    Type typeDefinition = typeof(ObservableCollection<>);
                    Type[] genericArguments = property2.PropertyType.GetGenericArguments();
                    object d = Activator.CreateInstance(typeDefinition.MakeGenericType(genericArguments));
                    property2.SetValue(e.NewObject, d);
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
        // The clipboard text is split on newlines, and one is subtracted from the piece count. For
        // example, "a\nb\nc\n" splits into four pieces, so three blank rows are added.
        int num1 = Regex.Split(Clipboard.GetText(), "\\n").AsEnumerable<string>().Count<string>() - 1;
        SfDataGrid sfDataGrid = (SfDataGrid)sender;
        // ItemsSource is dynamic, so Add is resolved at runtime. The new rows take the type of
        // CurrentItem; a null CurrentItem throws, and the error is logged.
        dynamic itemsSource = sfDataGrid.ItemsSource;
        Type type = sfDataGrid.CurrentItem.GetType();
        for (int index = 0; index < num1; ++index)
        {
          dynamic instance = Activator.CreateInstance(type);
          // Each blank row gets the loaded return's Gstr3BId. A row type without that property
          // throws at runtime, and the error is logged.
          instance.Gstr3BId = this.DataSource.Gstr3BId;
          itemsSource.Add(instance);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    private void GridKeyDownEvent(object sender, KeyEventArgs e)
    {
        try
        {
            // Delete clears only the current column's value on the selected record; the row itself
            // stays.
            if (e.Key == Key.Delete)
            {
                SfDataGrid sfDataGrid = (SfDataGrid)sender;

                // The record is found by SelectedIndex. A SelectedIndex of -1 or a null
                // CurrentColumn throws, and the catch block logs it.
                var data = ((sfDataGrid.View.Records[sfDataGrid.SelectedIndex]).Data);
                if ((sfDataGrid.View.GetPropertyAccessProvider().GetValue(data, sfDataGrid.CurrentColumn.MappingName)) != null)
                {
                    string mappingName = sfDataGrid.CurrentColumn.MappingName;
                    // Cells that are already null are skipped. Otherwise the value is set to null
                    // through the view's item properties.
                    sfDataGrid.View.GetItemProperties().SetValue(data, null, mappingName);
                }
            }
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
        }
    }

        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // A new row is considered only when the Down key is held as the cell activates, so
                // mouse clicks never add rows.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid sfGrid = (SfDataGrid)sender;
                    dynamic itemSource = sfGrid.ItemsSource;
                    dynamic itemSourceListLength = itemSource.Count;
                    // With five items, the test passes when SelectedIndex is 3 or more, so moving
                    // down into the last two rows appends one blank row.
                    if (sfGrid.SelectedIndex >= itemSourceListLength - 2)
                    {
                        // The new row has the same type as the selected item and is given the
                        // current Gstr3BId before it is added.
                        dynamic memberType = Activator.CreateInstance(sfGrid.SelectedItem.GetType());
                        memberType.Gstr3BId = this.DataSource.Gstr3BId;
                        itemSource.Add(memberType);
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
