/*
 * Event handlers for the taxpayer screens, driven by context menus and list events. The grid
 * handlers find their SfDataGrid through the clicked MenuItem's parent ContextMenu and its
 * PlacementTarget. They then delete rows or clear acknowledgement PDFs through a new MainContext,
 * or print-preview or export the grid to a file chosen in a save dialog. The taxpayer-list
 * handlers use the shared TaxPayerList and SelectedGroup to delete records and reload through
 * LoadTPList, or to collect mobile numbers into ToolboxViewModel.SMSMobileNos for the length of a
 * ToolBoxClick call. Most handlers catch every exception and send it to Logger.Error; the
 * notification handler has no try block.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Notifications.Wpf;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvviTo.Controls;
using EvviTo.Controls.GSTR;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Web;
using Syncfusion.Windows.Shared;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace EvviTo
{
    public partial class TaxPayerIndexViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Deletes the grid rows under the current selection from the database and from the grid's
        /// ItemsSource, handling cell selection and row selection separately.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This chain of casts expects the handler to belong to a MenuItem directly inside
                // a ContextMenu opened on an SfDataGrid; any other layout gives a null that throws
                // below and is logged.
                var menuItem = sender as MenuItem;
                var parentContextMenu = menuItem.Parent as ContextMenu;
                var item = parentContextMenu.PlacementTarget as SfDataGrid;
                var itmSource = item.ItemsSource;
                // In cell selection mode the selected cells are mapped back to their row objects,
                // so several cells on one row point to the same object.
                if (item.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    var SelectedcellItems = item.GetSelectedCells();
                    List<object> SelectedrowItems = new List<object>();
                    foreach (GridCellInfo celItem in SelectedcellItems)
                    {
                        SelectedrowItems.Add(celItem.RowData);
                    }
                    // Distinct collapses duplicate row objects, for example three selected cells
                    // spread over two rows give two entities to delete.
                    var budlist = SelectedrowItems.Distinct().ToList();
                    using (var db = new MainContext())
                    {
                        // your filtered items
                        if (budlist != null && budlist.Count > 0)
                        {
                            foreach (var RowItem in budlist)
                            {
                                // Attaching the row object with state Deleted makes Entity
                                // Framework issue a DELETE by key without loading the row first.
                                db.Entry(RowItem).State = EntityState.Deleted;
                                // Saving inside the loop commits each row on its own, so rows
                                // handled before a failing save stay deleted. Remove is then
                                // called through dynamic, so the collection type is resolved at
                                // run time.
                                await db.SaveChangesAsync();
                                (itmSource as dynamic).Remove(RowItem);
                            }

                        }
                    }
                }
                else
                {
                    // The loop ends only when removing a row from ItemsSource also removes it from
                    // SelectedItems, because index 0 is read again on every pass.
                    while (item.SelectedItems.Count() > 0)
                    {
                        using (var db = new MainContext())
                        {
                            // your filtered items
                            db.Entry(item.SelectedItems[0]).State = EntityState.Deleted;
                            // Each row gets a new context and is saved before it is removed from
                            // the grid collection.
                            await db.SaveChangesAsync();
                            (itmSource as dynamic).Remove(item.SelectedItems[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null from the cast chain, is logged and the remaining
                // rows are left as they are.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Clears the AckPdf of the selected RetFileStatus rows and keeps the rows themselves, then
        /// rebinds the grid so the change shows.
        /// </summary>
        public async void OnDeleteAckClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var menuItem = sender as MenuItem;
                var parentContextMenu = menuItem.Parent as ContextMenu;
                var item = parentContextMenu.PlacementTarget as SfDataGrid;
                var itmSource = item.ItemsSource;
                if (item.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    var SelectedcellItems = item.GetSelectedCells();
                    List<object> SelectedrowItems = new List<object>();
                    foreach (GridCellInfo celItem in SelectedcellItems)
                    {
                        SelectedrowItems.Add(celItem.RowData);
                    }
                    var budlist = SelectedrowItems.Distinct().ToList();
                    using (var db = new MainContext())
                    {
                        // your filtered items
                        if (budlist != null && budlist.Count > 0)
                        {
                            // The typed foreach casts every row object to RetFileStatus; a row of
                            // another type throws InvalidCastException, which the catch block
                            // below logs.
                            foreach (RetFileStatus item1 in budlist)
                            {
                                item1.AckPdf = null;
                                // State Modified makes Entity Framework write the entity's columns
                                // in an UPDATE, which includes the now-null AckPdf.
                                db.Entry(item1).State = EntityState.Modified;
                                await db.SaveChangesAsync();
                            }

                        }
                    }
                }
                else
                {
                    // In row selection mode this branch uses the first entry of SelectedItems.
                    using (var db = new MainContext())
                    {
                        // your filtered items
                        var TempItem = item.SelectedItems[0] as RetFileStatus;
                        TempItem.AckPdf = null;
                        db.Entry(TempItem).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                {
                    // Setting ItemsSource to null and back to the same list forces the grid to
                    // rebuild its rows. Assigning the same reference alone would not count as a
                    // property change.
                    var listSource = item.ItemsSource;
                    item.ItemsSource = null;
                    item.ItemsSource = listSource;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sets print options on the grid the context menu was opened on, then opens Syncfusion's
        /// print preview.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var parentContextMenu = (((MenuItem)sender).Parent) as ContextMenu;
                var grid = parentContextMenu.PlacementTarget as SfDataGrid;
                grid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                grid.PrintSettings.AllowPrintByDrawing = true;
                grid.PrintSettings.AllowPrintStyles = true;
                grid.PrintSettings.CanPrintStackedHeaders = true;
                grid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                // Scales the output so all rows fit on a single landscape page.
                grid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllRowsonOnePage;
                grid.PrintSettings.PrintPageFooterHeight = 0.5;
                grid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                grid.PrintSettings.PrintPageHeaderHeight = 30;
                // The short delay yields to the dispatcher before the preview window is opened.
                await Task.Delay(10);
                grid.ShowPrintPreview();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Exports the grid to an .xlsx file the user picks, including stacked headers, merged
        /// cells, all pages and outlining.
        /// </summary>
        public void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var parentContextMenu = (((MenuItem)sender).Parent) as ContextMenu;
                var currentGrid = parentContextMenu.PlacementTarget as SfDataGrid;
                // Expanding all details views first lets the nested detail rows take part in the
                // export.
                currentGrid.ExpandAllDetailsView();
                // Exporting to Excel
                var excelOptions = new Syncfusion.UI.Xaml.Grid.Converter.ExcelExportingOptions();

                // The Excel 2007 format produces the .xlsx file named in the dialog filter.
                excelOptions.ExcelVersion = ExcelVersion.Excel2007;
                // ExportMode.Value writes the cells' underlying values rather than their formatted
                // display text.
                excelOptions.ExportMode = Syncfusion.UI.Xaml.Grid.Converter.ExportMode.Value;
                excelOptions.ExportStackedHeaders = true;
                excelOptions.ExportMergedCells = true;
                excelOptions.ExportAllPages = true;
                excelOptions.AllowOutlining = true;
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "Excel Files (*.xlsx)|*.xlsx"
                };

                // Only Cancel stops the export; any other dialog result goes on to save under the
                // chosen name.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;


                // The workbook is built from the grid's current View with the options above.
                IApplication wb = currentGrid.ExportToExcel(currentGrid.View, excelOptions).Excel;
                // Only the first workbook of the export is saved.
                wb.Workbooks[0].SaveAs(saveFileDialog.FileName);
                MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Exports the grid to a landscape PDF that can run over several pages, with headers
        /// repeated and all columns fitted to the page width.
        /// </summary>
        public async void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Yields to the dispatcher once before reading the menu and grid.
                await Task.Delay(10);
                var parentContextMenu = (((MenuItem)sender).Parent) as ContextMenu;
                var currentGrid = parentContextMenu.PlacementTarget as SfDataGrid;
                currentGrid.ExpandAllDetailsView();
                currentGrid.AllowResizingColumns = true;
                var pdfOptions = new PdfExportingOptions();
                pdfOptions.AutoColumnWidth = true;
                pdfOptions.ExportDetailsView = true;
                pdfOptions.ExportAllDetails = true;
                pdfOptions.AutoRowHeight = true;
                pdfOptions.RepeatHeaders = true;
                pdfOptions.FitAllColumnsInOnePage = true;
                pdfOptions.ExportAllPages = true;
                pdfOptions.ExportStackedHeaders = true;
                //Creeating PDF Document
                var pdfDocument = new PdfDocument();

                // Orientation is set before Pages.Add below, so the added page is created in
                // landscape.
                pdfDocument.PageSettings.Orientation = PdfPageOrientation.Landscape;

                //Adding pages to the document and draw grid content in it
                var page = pdfDocument.Pages.Add();
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "PDF Files (*.pdf)|*.pdf"
                };

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                // The PdfGrid is built only after the user has picked a file, so a cancelled
                // dialog skips the conversion work.
                var pdfGrid = currentGrid.ExportToPdfGrid(currentGrid.View, pdfOptions);
                // Paginate with FitPage lets the grid flow onto new pages once the first page is
                // full, starting from the top-left corner of the first page.
                var format = new Syncfusion.Pdf.Grid.PdfGridLayoutFormat
                {
                    Layout = PdfLayoutType.Paginate,
                    Break = PdfLayoutBreakType.FitPage
                };
                // Draw grid contents in PDF Document's new page
                pdfGrid.Draw(page, new System.Drawing.PointF(0, 0), format);
                // Save writes the whole document to the chosen path.
                pdfDocument.Save(saveFileDialog.FileName);
                MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// When a taxpayer ListView loads, selects its first entry if nothing is selected and sets
        /// the docked width of the ToolboxWindow pane.
        /// </summary>
        public void TaxPayerListLoaded(object sender, System.EventArgs e)
        {
            try
            {
                var CurrentListView = (sender as ListView);
                // For example, five items with SelectedIndex -1 select index 0; an empty list or
                // an existing selection is left as it is.
                if (CurrentListView.Items.Count > 0 && CurrentListView.SelectedIndex < 0)
                {
                    CurrentListView.SelectedIndex = 0;
                }
                // Counts panes named ToolboxWindow first; when several match, only the first one
                // is resized below.
                var SpliTabPanel = _DockingAdapterViewModel.DockingAdapter.Where(x => x.Name == "ToolboxWindow").Count();
                if (SpliTabPanel>0)
                {
                    var ToolBarSpl = _DockingAdapterViewModel.DockingAdapter.Where(x => x.Name == "ToolboxWindow").FirstOrDefault();
                    ToolBarSpl.DesiredWidthInDockedMode = 140;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// After a Yes answer, deletes taxpayer records according to SelectedGroup and then reloads
        /// the list.
        /// </summary>
        public async void DeleteAllTaxPayer(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to Delete All TaxPayer in Selected Group?", "Delete All TaxPayer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    using (var db = new MainContext())
                    {
                        // "Search Filter" deletes only the taxpayers shown in TaxPayerList,
                        // looking each one up by TPClientId. Ids with no database row are skipped.
                        if (SelectedGroup == "Search Filter")
                        {
                            foreach (var item in TaxPayerList)
                            {
                                var CustomerTPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == item.TPClientId).FirstOrDefault();
                                if (CustomerTPInfo == null)
                                    continue;
                                db.dbTaxPayerInfo.Remove(CustomerTPInfo);
                                // Each removal is saved on its own, so a failure partway keeps the
                                // earlier deletions.
                                await db.SaveChangesAsync();
                            }
                        }
                        else
                        {
                            var TaxPayerInfoList = new List<TaxPayerInfo>();
                            // "All" removes every row in dbTaxPayerInfo; any other value removes
                            // the rows whose Group equals SelectedGroup exactly.
                            if (SelectedGroup == "All")
                            {
                                TaxPayerInfoList = db.dbTaxPayerInfo.ToList();
                                db.dbTaxPayerInfo.RemoveRange(TaxPayerInfoList);
                                await db.SaveChangesAsync();
                            }
                            else
                            {
                                TaxPayerInfoList = db.dbTaxPayerInfo.Where(x => x.Group == SelectedGroup).ToList();
                                db.dbTaxPayerInfo.RemoveRange(TaxPayerInfoList);
                                await db.SaveChangesAsync();
                            }
                        }
                        // Reloads the list after the deletions while the context is still open. No
                        // code follows, so ConfigureAwait(false) has nothing to resume on another
                        // thread.
                        await LoadTPList().ConfigureAwait(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Waits 100 ms and then reloads the taxpayer list through LoadTPList.
        /// </summary>
        public async void RefreshTaxPayerList(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(100);
                await LoadTPList().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Builds a comma-separated list of the mobile numbers of every taxpayer in TaxPayerList
        /// and opens the toolbox's WhatsApp message action with it.
        /// </summary>
        public async void SendWhatsAppToAll(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(100);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < TaxPayerList.Count; i++)
                {

                    using (var db = new MainContext())
                    {
                        // Copying the id into a local lets the query expression capture a plain
                        // int for Entity Framework to translate.
                        int intClientId = TaxPayerList[i].TPClientId;
                        var queryMobileNo1 = db.dbTaxPayerInfo.Where(x => x.TPClientId == intClientId).Select(x => x.MobileNo).FirstOrDefault();
                        // Taxpayers with a null number add nothing. A comma follows every number
                        // except the one for the last list entry, so numbers A, B and C give
                        // "A,B,C".
                        if (queryMobileNo1 != null)
                        {
                            sb.Append(queryMobileNo1.ToString());
                            if (i != TaxPayerList.Count - 1)
                            {
                                sb.Append(",");
                            }
                        }
                    }
                }
                // The GroupViewItem text picks the toolbox action. SMSMobileNos is set just before
                // ToolBoxClick and reset to empty right after, so the numbers stay set only for
                // that call.
                var GroupViewItem = new GroupViewItem();
                GroupViewItem.Text = "Send WAPro Msg";
                ToolboxViewModel.SMSMobileNos = sb.ToString();
                ToolboxViewModel.ToolBoxClick(GroupViewItem, FormInfo);
                ToolboxViewModel.SMSMobileNos = "";
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same number collection as SendWhatsAppToAll, but opens the toolbox's "Send SMS" action
        /// instead.
        /// </summary>
        public async void SendSMSToAll(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(100);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < TaxPayerList.Count; i++)
                {

                    using (var db = new MainContext())
                    {
                        int intClientId = TaxPayerList[i].TPClientId;
                        var queryMobileNo1 = db.dbTaxPayerInfo.Where(x => x.TPClientId == intClientId).Select(x => x.MobileNo).FirstOrDefault();
                        if (queryMobileNo1 != null)
                        {
                            sb.Append(queryMobileNo1.ToString());
                            if (i != TaxPayerList.Count - 1)
                            {
                                sb.Append(",");
                            }
                        }
                    }
                }
                var GroupViewItem = new GroupViewItem();
                GroupViewItem.Text = "Send SMS";
                ToolboxViewModel.SMSMobileNos = sb.ToString();
                ToolboxViewModel.ToolBoxClick(GroupViewItem, FormInfo);
                ToolboxViewModel.SMSMobileNos = "";
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles a click in the header notification list by switching on the selected value's
        /// string; this handler has no try block.
        /// </summary>
        public async void HdrNotificationClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var NotiLv = sender as ListView;
            // With no selection the value is null and falls through to the default case.
            var itemsource = NotiLv.SelectedValue?.ToString();
            switch (itemsource)
            {
                case "Update":
                    // VersionChanges runs on a thread-pool task that is not awaited, so the click
                    // handler returns at once.
                    Task.Run(() => { this.VersionChanges(); });
                    break;
                case "Notify":

                    // Opens the notification link with Process.Start only when a link is set.
                    if (!String.IsNullOrEmpty(NotificationObj.NotificationLink))
                        Process.Start(NotificationObj.NotificationLink);
                    break;
                case "API":
                    // An API entry whose name already contains "Successfully" is left alone.
                    // Otherwise it shows a progress text, then replaces the name with the string
                    // returned by GetApiSetting.
                    if (!(NotiLv.Items[NotiLv.SelectedIndex] as EvviTo.Controls.ListCodeItem).Name.Contains("Successfully"))
                    {
                        (NotiLv.Items[NotiLv.SelectedIndex] as EvviTo.Controls.ListCodeItem).Name = "Downloading API Settings...";
                        // Items.Refresh re-renders the list so the changed Name appears before the
                        // await begins.
                        NotiLv.Items.Refresh();
                        var LstItem = (NotiLv.Items[NotiLv.SelectedIndex] as EvviTo.Controls.ListCodeItem);
                        LstItem.Name = await _DockingAdapterViewModel.appsettingviewmodel.GetApiSetting();
                        NotiLv.Items.Refresh();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handler for tab selection changes; its body is empty.
        /// </summary>
        public void Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
        }//End of SelectionChanged
    }
}
