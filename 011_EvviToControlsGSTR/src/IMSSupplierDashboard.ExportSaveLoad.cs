/*
 * Handles one IMS supplier dashboard's grid exports, print preview, paste-driven row creation, and
 * saving and loading through two Entity Framework contexts. Export and preview handlers get their
 * grid from the menu item's ContextMenu PlacementTarget, so they expect to be raised from a
 * context menu attached to an SfDataGrid. LoadIMSData finds or creates the main record for the
 * taxpayer, filing period and form, and stores its ImsId, which the paste handler later stamps
 * onto new rows. LoadIMSData then regroups every schedule grid by ImsAction. The save and load
 * methods set InProgress and ProgressPanel text, and each handler logs exceptions instead of
 * rethrowing them.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using Grid = Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls.Primitives;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using EvviTo.Controls.GSTR;
using System.Text.RegularExpressions;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard
    {
        /// <summary>
        /// Async void handler, so the caller gets control back at the first await; exceptions are
        /// caught here because none could reach the caller.
        /// </summary>
        private async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set empty string to clear user action message on dashboard
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // The short delay yields before the preview work starts, after the two action
                // messages have been cleared.
                await Task.Delay(10);

                // A menu item's Parent is its ContextMenu, and PlacementTarget is the grid it
                // opened on. If the sender is not shaped that way, the cast throws and the error
                // is only logged.
                var dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                // The grid's Tag ends the heading; a null Tag still leaves the trailing " - "
                // separator, giving "IMS Supplier View - {period} - ".
                SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs
                {
                    ReportHeading = $"IMS Supplier View - {FilingPeriod} - {dataGrid?.Tag ?? ""}",
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName,
                });
            }
            catch (Exception ex)
            {
                // Failures are logged without any message to the user, so a failed preview just
                // shows nothing.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Exports the grid that opened the context menu to an .xlsx workbook at a path the user
        /// picks.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set empty string to clear user action message on dashboard
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // Same menu-to-grid lookup as the preview handler; a sender that is not a
                // context-menu item throws here.
                var sfDataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Details views are expanded before the export is built from the grid's View.
                sfDataGrid.ExpandAllDetailsView();

                // Value mode writes the underlying cell values, and all pages, stacked headers,
                // merged cells and outlining go into the workbook.
                var exportingOptions = new ExcelExportingOptions
                {
                    ExcelVersion = ExcelVersion.Excel2007,
                    ExportMode = ExportMode.Value,
                    ExportStackedHeaders = true,
                    ExportMergedCells = true,
                    ExportAllPages = true,
                    AllowOutlining = true
                };

                //Save the file in the given path.
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "Excel Files (*.xlsx)|*.xlsx"
                };

                // Only Cancel aborts, and it returns before anything is exported.
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel) return;

                //Initialize XlsIO renderer.
                var excelEngine = sfDataGrid.ExportToExcel(sfDataGrid.View, exportingOptions);

                // The export creates a single workbook, so index 0 is the one written to the
                // chosen file.
                excelEngine.Excel.Workbooks[0].SaveAs(saveFileDialog.FileName);

                // The success box only appears once SaveAs has returned; an exception skips it and
                // is logged instead.
                System.Windows.MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            {
                // Errors from the cast, the export or the file write all end up here.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Exports the context-menu grid to a landscape PDF, paginating across as many pages as the
        /// grid needs.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set empty string to clear user action message on dashboard
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // Same grid lookup as the other menu handlers.
                var sfDataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                sfDataGrid.ExpandAllDetailsView();
                // Column resizing is switched on here and is still on after the export finishes.
                sfDataGrid.AllowResizingColumns = true;

                // All details, all pages, repeated headers and one-page-wide column fitting are
                // requested, so wide grids shrink to fit rather than split sideways.
                var exportingOptions = new PdfExportingOptions
                {
                    AutoColumnWidth = true,
                    ExportDetailsView = true,
                    ExportAllDetails = true,
                    AutoRowHeight = true,
                    RepeatHeaders = true,
                    FitAllColumnsInOnePage = true,
                    ExportAllPages = true,
                    ExportStackedHeaders = true
                };

                //Create an instance of PdfDocument and Add Page.
                var pdfDocument = new PdfDocument();
                // Orientation is set before the first page is added so that page is landscape.
                pdfDocument.PageSettings.Orientation = PdfPageOrientation.Landscape;
                // The document and page are created before the dialog, so a cancel just drops them
                // unsaved.
                var pdfPage = pdfDocument.Pages.Add();

                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "PDF Files (*.pdf)|*.pdf"
                };

                // Cancel returns before the grid is converted or anything is written.
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel) return;

                //Exports the contents of the GridViewControl.
                PdfGrid pdfGrid = sfDataGrid.ExportToPdfGrid(sfDataGrid.View, exportingOptions);
                // Drawing starts at the page origin. Paginate layout adds further pages whenever
                // the grid overflows the current one.
                pdfGrid.Draw(pdfPage, new System.Drawing.PointF(), new PdfGridLayoutFormat {Layout = PdfLayoutType.Paginate, Break = PdfLayoutBreakType.FitPage});

                // Written only after drawing completes, so a failure during the draw leaves no
                // file.
                pdfDocument.Save(saveFileDialog.FileName);

                System.Windows.MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            {
                // Any error in building, drawing or saving is logged, and the success message is
                // skipped.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Before the grid pastes clipboard rows, adds one blank item per pasted line so the paste
        /// has rows to fill.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // The count is the number of "\n" splits minus one. "a\nb\n" gives three parts and
                // adds two rows, "a\nb" gives two parts and adds one row, and an empty clipboard
                // adds none.
                int count = Regex.Split(System.Windows.Clipboard.GetText(), @"\n").Count() - 1;
                var dgrd = (SfDataGrid)sender;
                // ItemsSource is used dynamically, so it must expose an Add method taking the
                // created item.
                dynamic collectionsource = dgrd.ItemsSource;
                // New rows take the runtime type of the current item. With no current item,
                // GetType throws and the error goes to DBError.
                Type type = dgrd.CurrentItem.GetType();

                for (int i = 0; i < count; i++)
                {
                    // The row type needs a public parameterless constructor and a settable ImsId.
                    dynamic instance = Activator.CreateInstance(type);
                    // Each new row is tied to the ImsId set by the last LoadIMSData, which is the
                    // current dashboard's main record.
                    instance.ImsId = ImsId;
                    collectionsource.Add(instance);
                }
            }
            catch (Exception ex)
            {
                // DBError is given the progress panel, unlike the export handlers, which only log.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Save IMS data
        /// </summary>
        /// <returns></returns>
        public async Task SaveIMSData()
        {
            // Persists every pending change tracked by DatabaseContext in one SaveChangesAsync
            // call.
            try
            {
                Logger.Debug("Entered SaveIMSData");

                // Set progress flag visible
                InProgress = true;

                // Set empty string to clear user action message on dashboard
                ProgressPanel.apiLastAction = "";
                // Both messages are cleared before the save so old results aren't shown while it
                // runs.
                ProgressPanel.dbLastAction = "";

                // Set progress flag visible
                ProgressPanel.progressText = "Saving...";

                // Save
                await DatabaseContext.SaveChangesAsync();

                // Show database action on dashboard
                ProgressPanel.dbLastAction = "Local: IMS Supplier View Saved to Database.";
                // The progress text is cleared only on success; after a failure it still reads
                // "Saving...".
                ProgressPanel.progressText = "";

                // Reached only when the save succeeds.
                Logger.Debug("Exited SaveIMSData");
            }
            catch (Exception exc)
            {
                // Reports the failure through the progress panel; InProgress is still reset below,
                // since that line sits outside the try.
                Logger.DBError(exc, ProgressPanel);
            }

            // Set progress visibilty to stop
            InProgress = false;

        }

        /// <summary>
        /// Deletes this return's token rows older than two days, then inserts or updates each token
        /// held in DataSourceTokenDetails.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            try
            {
                // Like SaveIMSData, InProgress is reset after the catch, so it clears on success
                // and on failure.
                Logger.Debug("Entered SaveReturnStatusData");

                // Set progress visible
                ProgressPanel.progressText = "Saving to Local...";

                // Set progress flag visible
                InProgress = true;

                // The cutoff is two days before now, so a token with a TokenDate of three days ago
                // is selected for removal and one from yesterday is kept.
                var fromDate = DateTime.Now.AddDays(-2);
                // Stored form names for these tokens carry an "IMS" prefix in front of ReturnForm.
                var strReturnForm = $"IMS{ReturnForm}";

                // Matches only this taxpayer, filing period and prefixed form name.
                var existingDetails = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s =>
                    s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == strReturnForm &&
                    s.TokenDate <= fromDate).ToListAsync();

                // The collection is built from a list just above, so the null check below always
                // passes. An empty list makes the removal and save do nothing.
                var collection = new ObservableCollection<DownloadTokenDetailModel>(existingDetails);

                // Remove grid contents from database if application contains previous token details
                if (collection != null)
                {
                    // The deletion is committed on its own before any token is added or updated.
                    DatabaseReturnStatusContext.dbDownloadTokenDetail.RemoveRange(collection);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Add new details into database
                if (DataSourceTokenDetails != null)

                    foreach (var item in DataSourceTokenDetails)

                    {
                        // An Id of 0 marks a token not yet stored, so it is inserted. Any other Id,
                        // except a token just removed above, is attached as modified and
                        // overwrites the stored row.
                        if (item.Id == 0)
                            DatabaseReturnStatusContext.dbDownloadTokenDetail.Add(item);
                        else if (!collection.Any(d => d.Id == item.Id))
                            DatabaseReturnStatusContext.Entry(item).State = EntityState.Modified;

                        // Saving inside the loop commits each token separately. If one save
                        // throws, the tokens before it are already stored.
                        await DatabaseReturnStatusContext.SaveChangesAsync();
                    }

                // Only reached when every save succeeds, so the changed flag stays set after a
                // failure.
                IsFormDataChanged = false;

                // Show database action on dashboard
                ProgressPanel.dbLastAction = "IMS Supplier View Saved Token Details to Database.";

                // The progress text set at the start is not cleared in this method.
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception exc)
            {
                Logger.DBError(exc, ProgressPanel);
            }

            // Set progress visibilty to stop
            InProgress = false;

        }

        /// <summary>
        /// Fetch IMS data
        /// </summary>
        public async Task LoadIMSData()
        {
            // Finds or creates this period's main IMS record, sets it as DataSource, and resets
            // the grids' grouping and the tab header colours.
            try
            {
                // Abort if required params are not passed
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ReturnForm))
                {
                    // The early exit raises LoadDataCompleted with null args and returns without
                    // touching InProgress.
                    LoadDataCompleted?.Invoke(this, null);
                    return;
                }

                // Runs before the Month check, so it is updated even when loading is skipped.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

                // A Month of "00" skips the whole load, yet the transaction count and completion
                // event below still run.
                if (Month != "00")

                {
                    Logger.Debug("Entered LoadIMSData");

                    // Set progress visible
                    InProgress = true;

                    // Set empty string to clear user action message on dashboard
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";

                    // Set progress flag visible
                    ProgressPanel.progressText = "Loading...";

                    // Yields briefly after the "Loading..." text is set and before the query runs.
                    await Task.Delay(100);

                    // Takes the first record for this taxpayer, period and form; null means one
                    // must be created.
                    var fp = await DatabaseContext.dbImsMain.FirstOrDefaultAsync(s =>
                        s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == ReturnForm);

                    // If required supply record is found, initialize local variables and display message on UI
                    IMSSUPModel ds;

                    if (fp != null)
                    {
                        ds = fp;
                        ImsId = ds.ImsId;

                        ProgressPanel.dbLastAction =
                            $"IMS Supplier View Loaded for {ReturnForm} - {FilingPeriod}";
                    }
                    // If required supply record is not found, create new, input defaults, initialize local varibles and display message on UI          
                    else
                    {
                        // The new record is added and saved before ImsId is read, so any key the
                        // store generates is already on the entity.
                        ds = DatabaseContext.dbImsMain.Create();
                        ds.ClientId = TaxPayerID;
                        ds.FilingPeriod = FilingPeriod;
                        ds.FormName = ReturnForm;
                        ds.GSTIN = GSTIN;
                        DatabaseContext.dbImsMain.Add(ds);
                        await DatabaseContext.SaveChangesAsync();

                        ImsId = ds.ImsId;

                        ProgressPanel.dbLastAction =
                            $"IMS Supplier View Loaded for {ReturnForm} - {FilingPeriod}";
                    }

                    // GSTIN is overwritten on found and new records alike; it is persisted on the
                    // next save of this context.
                    ds.GSTIN = this.GSTIN;
                    DataSource = ds;

                    // Set progress flag visible
                    InProgress = true;


                    // Clear all SFDataGrid Groupings and Expand only certain group
                    try
                    {
                        // Groups by ImsAction with groups collapsed, then expands only the last
                        // group; with three groups, index 2 is expanded. With no groups the index
                        // is -1, that throws, and the empty catch keeps the grouping.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.AutoExpandGroups = false;
                        sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] is Syncfusion.Data.Group groupb2binv)
                        {
                            sfb2binv.ExpandGroup(groupb2binv);
                        }
                    }
                    catch
                    {
                    }

                    // Same grouping steps for the next grid; each grid has its own try so one
                    // failure doesn't stop the rest.
                    try
                    {
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.AutoExpandGroups = false;
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] is Syncfusion.Data.Group groupb2bainv)
                        {
                            sfb2bainv.ExpandGroup(groupb2bainv);
                        }
                    }
                    catch
                    {
                    }

                    // Same ImsAction grouping and last-group expansion for this grid.
                    try
                    {
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.AutoExpandGroups = false;
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] is Syncfusion.Data.Group groupcdninv)
                        {
                            sfcdninv.ExpandGroup(groupcdninv);
                        }
                    }
                    catch
                    {
                    }

                    // Same pattern, with its own try so an empty view doesn't affect the other
                    // grids.
                    try
                    {
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.AutoExpandGroups = false;
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] is Syncfusion.Data.Group groupcdnainv)
                        {
                            sfcdnainv.ExpandGroup(groupcdnainv);
                        }
                    }
                    catch
                    {
                    }

                    // Same grouping steps as the grids above.
                    try
                    {
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        sfEcomB2bainv.ShowGroupDropArea = true;
                        sfEcomB2bainv.AutoExpandGroups = false;
                        sfEcomB2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 1] is Syncfusion.Data.Group groupEcomB2bainv)
                        {
                            sfEcomB2bainv.ExpandGroup(groupEcomB2bainv);
                        }
                    }
                    catch
                    {
                    }

                    // Same grouping steps as the grids above.
                    try
                    {
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                        sfEcomB2binv.ShowGroupDropArea = true;
                        sfEcomB2binv.AutoExpandGroups = false;
                        sfEcomB2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 1] is Syncfusion.Data.Group groupEcomB2binv)
                        {
                            sfEcomB2binv.ExpandGroup(groupEcomB2binv);
                        }
                    }
                    catch
                    {
                    }

                    // Same grouping steps as the grids above.
                    try
                    {
                        sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2bainv.ShowGroupDropArea = true;
                        sfEcomUrp2bainv.AutoExpandGroups = false;
                        sfEcomUrp2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 1] is Syncfusion.Data.Group groupEcomUrp2bainv)
                        {
                            sfEcomUrp2bainv.ExpandGroup(groupEcomUrp2bainv);
                        }
                    }
                    catch
                    {
                    }

                    // Same grouping steps, for the last of the eight grids.
                    try
                    {
                        sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2binv.ShowGroupDropArea = true;
                        sfEcomUrp2binv.AutoExpandGroups = false;
                        sfEcomUrp2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ImsAction" });

                        if (sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 1] is Syncfusion.Data.Group groupEcomUrp2binv)
                        {
                            sfEcomUrp2binv.ExpandGroup(groupEcomUrp2binv);
                        }
                    }
                    catch
                    {
                    }

                    // Every schedule tab header is set back to black before the schedules are
                    // marked below.
                    try
                    {
                        TabB2BOrB2BA.Foreground = Brushes.Black;
                        TabB2B.Foreground = Brushes.Black;
                        TabB2BA.Foreground = Brushes.Black;
                        TabCDNROrCDNRA.Foreground = Brushes.Black;
                        TabCDNR.Foreground = Brushes.Black;
                        TabCDNRA.Foreground = Brushes.Black;
                        TabEcomOrEcomA.Foreground = Brushes.Black;
                        TabEcom.Foreground = Brushes.Black;
                        tabEcomB2b.Foreground = Brushes.Black;
                        TabEcomA.Foreground = Brushes.Black;
                        tabEcomB2ba.Foreground = Brushes.Black;
                    }
                    catch (Exception exc1) { Logger.Error(exc1); }

                    // Call common code
                    LoadTradeNameForDataSource(this);

                    // Mark vertical TabItem if data is present
                    MarkSchedulesWithData(DataSource);
                }

                // Show total number of records in all grids
                NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
            }
            catch (Exception exc)
            {
                // DB errors from the lookup, the insert or the save land here; the grouping
                // failures above never reach it.
                Logger.DBError(exc, ProgressPanel);
            }

            // Set progress visibilty to stop
            InProgress = false;

            // Raised on every path after the guard, including after an error, so listeners always
            // hear the load finished.
            LoadDataCompleted?.Invoke(this, null);
        }

    }
}
