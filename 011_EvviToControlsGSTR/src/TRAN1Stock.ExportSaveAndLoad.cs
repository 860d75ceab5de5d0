/*
 * Part of the TRAN1Stock control that handles its grids and its database work. The context-menu
 * handlers find the SfDataGrid the menu was opened on and print-preview it or export its view to
 * an Excel or PDF file the user picks. The paste handler grows the grid's collection so pasted
 * rows have items to land in. LoadTran1Data finds or creates the TRAN1 record for TaxPayerID and
 * FY, makes it DataSource and pads its child collections with blank rows. SaveTran1Data awaits
 * RemoveBlankRows before saving the context, and both database methods share DatabaseContext,
 * InProgress and ProgressPanel.
 */
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using EvviTo.Core;
using static EvviTo.Core.TRAN1;
using System.Runtime.CompilerServices;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for TRAN1Stock.xaml
    /// </summary>
    public partial class TRAN1Stock : ApiUCBase
    {
        /// <summary>
        /// Print-preview handler. The ten-millisecond delay returns control to the dispatcher
        /// before the grid is configured and the preview window opens. Any exception, including a
        /// failed cast, is swallowed and nothing is shown.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                // The grid is found through MenuItem, then its parent ContextMenu, then
                // PlacementTarget. If the item is nested elsewhere or the target is not an
                // SfDataGrid, a null is dereferenced and the empty catch ends the handler
                // silently.
                var grid = (((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget as SfDataGrid);
                grid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                grid.PrintSettings.AllowPrintByDrawing = true;
                grid.PrintSettings.AllowPrintStyles = true;
                grid.PrintSettings.CanPrintStackedHeaders = true;
                grid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                // Landscape orientation together with this scale option prints every column on a
                // single page width, shrinking the content rather than spilling columns onto extra
                // pages.
                grid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
                grid.PrintSettings.PrintPageFooterHeight = 0.5;
                grid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                grid.PrintSettings.PrintPageHeaderHeight = 30;
                grid.ShowPrintPreview();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Exports the grid's current view to an .xlsx workbook. Detail views are expanded first so
        /// nested rows are present in the view that is exported. Failures, including a failed save,
        /// are swallowed with no message, so the success box appears only when every step worked.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var grid = (((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget as SfDataGrid);
                grid.ExpandAllDetailsView();
                ExcelExportingOptions excelOptions = new ExcelExportingOptions();
                excelOptions.ExcelVersion = ExcelVersion.Excel2007;
                excelOptions.ExportMode = ExportMode.Default;
                excelOptions.ExportStackedHeaders = true;
                excelOptions.ExportMergedCells = true;
                excelOptions.ExportAllPages = true;
                excelOptions.AllowOutlining = true;

                // This is the Windows Forms dialog, so its result is a
                // System.Windows.Forms.DialogResult. Only Cancel stops the export; any other
                // result goes on to export and save.
                SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.Filter = "Excel Files (*.xlsx)|*.xlsx";
                if (saveDlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                // The export is built only after a file name is chosen. The first workbook of the
                // returned engine holds the grid, and the Excel 2007 version matches the .xlsx
                // filter.
                var excelEngine = grid.ExportToExcel(grid.View, excelOptions);
                var workBook = excelEngine.Excel.Workbooks[0];
                string fileName = saveDlg.FileName;
                workBook.SaveAs(fileName);
                System.Windows.MessageBox.Show("Export to Excel Successful");
            }
            catch
            {

            }                        
        }

        /// <summary>
        /// Exports the grid to a landscape PDF. The document and its first page are created before
        /// the dialog, so a cancel simply drops them unsaved. Errors are swallowed like in the
        /// Excel export.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var grid = (((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget as SfDataGrid);
                grid.ExpandAllDetailsView();
                grid.AllowResizingColumns = true;
                PdfExportingOptions pdfExportingOptions = new PdfExportingOptions();
                pdfExportingOptions.AutoColumnWidth = true;
                pdfExportingOptions.ExportDetailsView = true;
                pdfExportingOptions.ExportAllDetails = true;
                pdfExportingOptions.AutoRowHeight = true;
                pdfExportingOptions.RepeatHeaders = true;
                pdfExportingOptions.FitAllColumnsInOnePage = true;
                pdfExportingOptions.ExportAllPages = true;
                pdfExportingOptions.ExportStackedHeaders = true;

                PdfDocument pdf = new PdfDocument();

                //Set properties.
                pdf.PageSettings.Orientation = PdfPageOrientation.Landscape;

                //Add a page.
                PdfPage page = pdf.Pages.Add();
               
                //Save the document
                SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.Filter = "PDF Files (*.pdf)|*.pdf";
                if (saveDlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                // The grid's view becomes a PdfGrid using the options above, including all detail
                // views and repeated headers on each page.
                var grids = grid.ExportToPdfGrid(grid.View, pdfExportingOptions);

                // Paginate with FitPage lets the grid continue onto new pages once the first page
                // is full instead of being cut off.
                PdfGridLayoutFormat pdfGridLayoutFormatHeader = new PdfGridLayoutFormat
                {
                    Layout = PdfLayoutType.Paginate,
                    Break = PdfLayoutBreakType.FitPage
                };


                // PointF() is (0,0), so drawing starts at the top-left of the page's drawable
                // area.
                grids.Draw(page, new PointF(), pdfGridLayoutFormatHeader);
                pdf.Save(saveDlg.FileName);
                System.Windows.MessageBox.Show("Export to PDF Successful");
            }
            catch
            {
                    
            }

        }
        
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try //rowsCount must always be set to 1 less than rows intended to copy bcz of extra indexing counting in this loop
            {
                // Example: clipboard text "a\nb\nc\n" splits into four pieces, so three rows are
                // added; "a\nb" with no trailing newline splits into two, so only one row is
                // added.
                var _rowsCount = Regex.Split(System.Windows.Clipboard.GetText(), "\n").Count() - 1;

                SfDataGrid? grid = (SfDataGrid)sender;
                dynamic? collection = grid.ItemsSource;
                // New items copy the type of the current row, so a paste with no current item
                // throws here and no rows are added.
                var type = grid.CurrentItem.GetType();
                for (int i = 0; i < _rowsCount; i++)
                {
                    // Activator.CreateInstance needs a parameterless constructor on the row type.
                    // The item is added through dynamic dispatch, so ItemsSource must expose an
                    // Add method at run time.
                    var entity = Activator.CreateInstance(type);
                    collection.Add(entity);
                }
            }
            catch
            { 
            }     
        }
        
        /// <summary>
        /// Any validated row marks the form as changed, whatever was edited.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {            
            IsFormDataChanged = true;
        }
        /// <summary>
        /// async void, so callers cannot await the save or see its exceptions. RemoveBlankRows is
        /// awaited first so that whatever it changes goes into the same SaveChangesAsync call.
        /// </summary>
        public async void SaveTran1Data()
        {
            try
            {
                Logger.Debug("Entered SaveTran1Data");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                await RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = $"Local: TRAN-1  Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveTran1Data");
            }
            catch (Exception ex)
            {
                // Errors are passed with ProgressPanel so the failure can be shown on the same
                // panel that showed the progress text.
                Logger.DBError(ex, ProgressPanel);
            }
            finally
            {
                // The busy state is cleared even when the save fails; save errors are reported
                // through Logger.DBError.
                InProgress = false;
            }
        }
        /// <summary>
        /// async void loader for the record of the current TaxPayerID and FY. It does nothing
        /// without a context or with an empty FY.
        /// </summary>
        public async void LoadTran1Data()
        {
            try
            {
                // This return comes before InProgress is set, so it leaves the busy state as it
                // was.
                if (DatabaseContext == null || string.IsNullOrEmpty(FY))
                    return;

                Logger.Debug("Entered LoadTran1Data");

                ProgressPanel.progressText = "Loading...";
                InProgress = true;

                // FirstOrDefaultAsync takes the first matching row; if more than one record shares
                // the taxpayer and year, the others are ignored.
                var content = await DatabaseContext.dbTran1.Where(s => s.ClientId == TaxPayerID && s.FinancialYear == FY).FirstOrDefaultAsync();
                if (content != null)
                {
                    Tran1ID = content.Tran1Id;
                    ProgressPanel.dbLastAction = $"Tran1 Loaded for {FY}";
                }
                else
                {
                    // With no stored record, a new one is created through the set, added and saved
                    // at once. Tran1ID is read only after SaveChangesAsync, when Entity Framework
                    // has written back any store-generated key.
                    content = DatabaseContext.dbTran1.Create();
                    content.ClientId = TaxPayerID;
                    content.FinancialYear = FY;
                    content.GSTIN = GSTIN;

                    DatabaseContext.dbTran1.Add(content);
                    await DatabaseContext.SaveChangesAsync();
                    Tran1ID = content.Tran1Id;
                }

                // GSTIN is written on loaded records too, so a tracked record whose stored GSTIN
                // differs is changed and the next save stores the current value.
                content.GSTIN = GSTIN;

                // DataSource must be set before AddBlankRows, which reads and pads its
                // collections.
                DataSource = content;

                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Outside the try, so the busy flag clears after both success and a caught error.
            InProgress = false;
        }

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Forwards the selection change with the original sender and arguments; with no
            // subscribers the null-conditional call does nothing.
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Pads each of the fifteen child collections of DataSource with blank rows for editing. A
        /// null collection is first replaced with a new one, and an empty one gets ten blanks. A
        /// collection that already has rows gets one blank. An exception in any block silently
        /// skips every block after it.
        /// </summary>
        private static void AddBlankRows(TRAN1Stock tran1stock)
        {
            try
            {
                int blankCount;
                if (tran1stock.DataSource.CenvatCredits == null)
                {
                    tran1stock.DataSource.CenvatCredits = new();
                    blankCount = 10;
                }
                else
                {
                    // Example: with 3 stored credits one blank is added, giving 4 rows; with 0
                    // stored, ten are added, giving 10.
                    blankCount = tran1stock.DataSource.CenvatCredits.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _cenvatCredit = new CenvatCredit();
                    // Each blank row carries the parent's Tran1Id so it belongs to the loaded
                    // record if it is kept.
                    _cenvatCredit.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.CenvatCredits.Add(_cenvatCredit);
                }

                // The same null, empty or non-empty rule is applied to each collection in turn;
                // blankCount is reassigned every time, so no count carries over from the block
                // before.
                if (tran1stock.DataSource.StatutoryDetails == null)
                {
                    tran1stock.DataSource.StatutoryDetails = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.StatutoryDetails.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _statutoryDetail = new StatutoryDetail();
                    _statutoryDetail.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.StatutoryDetails.Add(_statutoryDetail);
                }

                if (tran1stock.DataSource.TaxCredits == null)
                {
                    tran1stock.DataSource.TaxCredits = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.TaxCredits.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _taxCredit = new TaxCredit();
                    _taxCredit.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.TaxCredits.Add(_taxCredit);
                }

                if (tran1stock.DataSource.CapitalGoods == null)
                {
                    tran1stock.DataSource.CapitalGoods = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.CapitalGoods.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _cg = new CapitalGood();
                    _cg.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.CapitalGoods.Add(_cg);
                }

                if (tran1stock.DataSource.UnavailedInputTaxCredits == null)
                {
                    tran1stock.DataSource.UnavailedInputTaxCredits = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.UnavailedInputTaxCredits.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _cg = new UnavailedInputTaxCredit();
                    _cg.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.UnavailedInputTaxCredits.Add(_cg);
                }

                // DutyAndTax holds DutiesAndTaxes elements and EligibleDutyandTax holds
                // EligibleDutiesandTaxes elements; each is padded separately.
                if (tran1stock.DataSource.DutyAndTax == null)
                {
                    tran1stock.DataSource.DutyAndTax = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.DutyAndTax.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _dt = new DutiesAndTaxes();
                    _dt.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.DutyAndTax.Add(_dt);
                }
                if (tran1stock.DataSource.EligibleDutyandTax == null)
                {
                    tran1stock.DataSource.EligibleDutyandTax = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.EligibleDutyandTax.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _dt = new EligibleDutiesandTaxes();
                    _dt.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.EligibleDutyandTax.Add(_dt);
                }

                if (tran1stock.DataSource.VATTaxPaids == null)
                {
                    tran1stock.DataSource.VATTaxPaids = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.VATTaxPaids.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _vtp = new VATTaxPaid();
                    _vtp.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.VATTaxPaids.Add(_vtp);
                }

                if (tran1stock.DataSource.GoodStocks == null)
                {
                    tran1stock.DataSource.GoodStocks = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.GoodStocks.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _gs = new GoodStock();
                    _gs.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.GoodStocks.Add(_gs);
                }

                if (tran1stock.DataSource.CenvatCreditTransfers == null)
                {
                    tran1stock.DataSource.CenvatCreditTransfers = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.CenvatCreditTransfers.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _ct = new CenvatCreditTransfer();
                    _ct.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.CenvatCreditTransfers.Add(_ct);
                }

                // Job-worker rows take the same padding and the same Tran1Id link as the other
                // collections.
                if (tran1stock.DataSource.JobWorkers == null)
                {
                    tran1stock.DataSource.JobWorkers = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.JobWorkers.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _goodsWorkers = new JobWorker();
                    _goodsWorkers.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.JobWorkers.Add(_goodsWorkers);
                }

                // GoodHeldAsAgents and GoodHeldByAgents are distinct collections with distinct
                // element types, so each gets its own blank rows.
                if (tran1stock.DataSource.GoodHeldAsAgents == null)
                {
                    tran1stock.DataSource.GoodHeldAsAgents = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.GoodHeldAsAgents.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _goodsAgents = new GoodHeldAsAgent();
                    _goodsAgents.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.GoodHeldAsAgents.Add(_goodsAgents);
                }

                if (tran1stock.DataSource.GoodHeldByAgents == null)
                {
                    tran1stock.DataSource.GoodHeldByAgents = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.GoodHeldByAgents.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _goodsAgents = new GoodHeldByAgent();
                    _goodsAgents.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.GoodHeldByAgents.Add(_goodsAgents);
                }

                // CreditAvail holds CreditAvailed elements; the padding rule is unchanged.
                if (tran1stock.DataSource.CreditAvail == null)
                {
                    tran1stock.DataSource.CreditAvail = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.CreditAvail.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _creditAvail = new CreditAvailed();
                    _creditAvail.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.CreditAvail.Add(_creditAvail);
                }

                // Last collection padded; reaching it means no earlier block threw.
                if (tran1stock.DataSource.ApprovalGoodSents == null)
                {
                    tran1stock.DataSource.ApprovalGoodSents = new();
                    blankCount = 10;
                }
                else
                {
                    blankCount = tran1stock.DataSource.ApprovalGoodSents.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < blankCount; i++)
                {
                    var _sent4Approval = new ApprovalGoodSent();
                    _sent4Approval.Tran1Id = tran1stock.DataSource.Tran1Id;
                    tran1stock.DataSource.ApprovalGoodSents.Add(_sent4Approval);
                }
            }
            catch
            {
            }
        }
    }
}
