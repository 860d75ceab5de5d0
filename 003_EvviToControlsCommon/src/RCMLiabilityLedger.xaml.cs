/*
 * Loads an RCM liability ledger for a chosen date range through a GST API session, shows it in a
 * Syncfusion grid, and offers print preview and Excel export of it. The load button checks
 * FromDate and ToDate, calls GetRCMLiabilityLedger, turns the JSON reply into a new
 * RCMLiabilityLedgerData list and reports the outcome through ProgressPanel. The grid's context
 * menu drives the other two paths. Print preview builds a page header from a XAML string holding
 * the report heading and taxpayer details. Excel export copies the header fields and every ledger
 * row into a workbook opened from a template file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using Syncfusion.Licensing;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// Interaction logic for RCMLiabilityLedger.xaml
    /// </summary>
    public partial class RCMLiabilityLedger : ApiUCBase
    {
        /// <summary>
        /// Backs RCMLiabilityLedgerData; the default is null, so anything bound to it shows no rows
        /// until a load succeeds.
        /// </summary>
        public static readonly DependencyProperty RCMLiabilityLedgerDataProperty =
              DependencyProperty.Register("RCMLiabilityLedgerData", typeof(List<RCMLiabilityLedgerItem>), typeof(RCMLiabilityLedger), new PropertyMetadata(null));

        /// <summary>
        /// The default(DateTime) default is what the load handler treats as a date that was never
        /// entered.
        /// </summary>
        public static readonly DependencyProperty FromDateProperty =
            DependencyProperty.Register("FromDate", typeof(DateTime), typeof(RCMLiabilityLedger), new PropertyMetadata(default(DateTime)));

        public static readonly DependencyProperty ToDateProperty =
            DependencyProperty.Register("ToDate", typeof(DateTime), typeof(RCMLiabilityLedger), new PropertyMetadata(default(DateTime)));

        #region Constructor
        /// <summary>
        /// Binds the layout to this control, creates the GST session and restricts both date
        /// pickers before the control is used.
        /// </summary>
        public RCMLiabilityLedger()
        {
            InitializeComponent();

            // A failure to register the license is swallowed, so the control is still constructed.
            try
            {
                // Registering Syncfusion license
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // Initializing data context
            this.RCMLiabilityLedgerLayout.DataContext = this;

            // Initializing GSTSession
            this.GstSession = new GSTSession(this, true, true);

            // Blocking out dates up to 31-Aug-2023
            dtStartDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 8, 31)));
            // Both pickers get the same blackout range, so neither end of the period can be picked
            // inside it.
            dtEndDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 8, 31)));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Bindings are notified only when a new list is assigned through the setter; adding items
        /// to the current list raises no change.
        /// </summary>
        public List<RCMLiabilityLedgerItem> RCMLiabilityLedgerData
        {
            get { return (List<RCMLiabilityLedgerItem>)GetValue(RCMLiabilityLedgerDataProperty); }
            set { SetValue(RCMLiabilityLedgerDataProperty, value); }
        }

        public DateTime FromDate
        {
            get { return (DateTime)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }

        public DateTime ToDate
        {
            get { return (DateTime)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }
        #endregion

        #region Event Handlers
        // Load RCM Liability Ledger
        private async void btnRCMLiabilityLedger_Click(object sender, RoutedEventArgs e)
        {
            // A fresh model on each click clears the status text left by the previous load.
            this.ProgressPanel = new ProgressControlModel();
            // new DateTime() equals the properties' default value, so this catches a picker that
            // was left empty.
            if (FromDate == new DateTime() || ToDate == new DateTime())
            {
                this.ProgressPanel.apiLastAction = "Please enter correct date";
                return;
            }
            // The literal is parsed with the current culture and sets the lowest FromDate the load
            // accepts.
            if (FromDate < Convert.ToDateTime("24-Aug-2024"))
            {
                this.ProgressPanel.apiLastAction = "From Date must be >= 24/08/2024";
                return;
            }
            // Stays null when the call fails, so the grid is cleared rather than left showing the
            // previous result.
            List<RCMLiabilityLedgerItem> lstRCMLiabilityLedger = null;
            // Set progress panel properties
            ProgressPanel.inProgress = true;

            var rslt = await GetRCMLiabilityLedger(GstSession, FromDate, ToDate);
            if (rslt.IsSuccess)
            {
                // The empty list is handed to LedgerTools together with the response object and is
                // filled from it.
                lstRCMLiabilityLedger = new List<RCMLiabilityLedgerItem>();
                LedgerTools.ExtractRCMLiabilityLedgerFromJson(rslt.RespObj, lstRCMLiabilityLedger);
            }
            // Assigning a new reference, or null, through the dependency property is what
            // refreshes the bound grid.
            RCMLiabilityLedgerData = lstRCMLiabilityLedger;

            // Update progress panel properties
            ProgressPanel.inProgress = false;
            // TxnOutcome is shown whether the call succeeded or failed.
            ProgressPanel.apiLastAction = rslt.TxnOutcome;
        }

        // Get RCM Liability Ledger
        public async Task<API.TxnRespWithObj<JsonModels.RCMLiabilityLedgerJson>> GetRCMLiabilityLedger(API.APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            // Call GetRCMLiabilityLedger API endpoint
            var rslt = await API.LedgerAPI.GetRCMLiabilityLedgerAsync(ApiSession, FromDate.ToString("dd'/'MM'/'yyyy"), ToDate.ToString("dd'/'MM'/'yyyy"));

            // Return result
            return rslt;
        }

        // Event handler for Preview Sheet
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            // Any exception is swallowed, including a cast failure when the sender is not a menu
            // item of a context menu.
            try
            {
                // The short await hands control back to the dispatcher before the grid is looked
                // up.
                await Task.Delay(10);

                // The cast chain needs the sender to be a MenuItem whose parent is a ContextMenu
                // opened on an SfDataGrid.
                var grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                // Both dates in the heading use the dd-MMM-yyyy format; GSTIN and the two names
                // come from the base class members.
                CallOnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
                {
                    ReportHeading = String.Format("Electronic Credit Reversal and Re-claimed Statement from {0} To {1}", this.FromDate.ToString("dd-MMM-yyyy"), this.ToDate.ToString("dd-MMM-yyyy")),
                    GSTIN = this.GSTIN,
                    TaxpayerName = this.TaxPayerName,
                    TradeName = this.TradeName
                });
            }
            catch
            {

            }
        }

        // Call Preview Sheet
        public async static void CallOnPreviewSheetClick(object sender, ReportHeaderDetailsEventArgs e)
        {
            // The method is static, so it finds the grid from the sender and takes the header text
            // only from e; it has no exception handling of its own.
            await Task.Delay(10);
            // Get SfDataGrid from the sender object's parent.
            var grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

            // Set the print settings of the SfDataGrid
            grid.PrintSettings.AllowColumnWidthFitToPrintPage = false;
            // These settings fit every row and column onto landscape pages and keep the stacked
            // headers and the grid styles in the printout.
            grid.PrintSettings.AllowPrintByDrawing = true;
            grid.PrintSettings.AllowPrintStyles = true;
            grid.PrintSettings.CanPrintStackedHeaders = true;
            grid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
            // FitRowsAndColumns scales the grid to the page width and height, so
            // AllowColumnWidthFitToPrintPage is turned off above.
            grid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitRowsAndColumns;
            grid.PrintSettings.PrintPageFooterHeight = 0.5;
            grid.PrintSettings.PrintPageMargin = new System.Windows.Thickness(0.25);

            // With a null e no header template is built, and the page header keeps its existing
            // height and template.
            if (e is not null)
            {
                // Set the print page header height and template.
                grid.PrintSettings.PrintPageHeaderHeight = 100;

                // Read data template
                var template = string.Empty;

                // Builds a two-column, four-row grid: the heading spans both columns in row 0, and
                // rows 1 to 3 pair a bold label with the GSTIN, legal name and trade name. Each
                // value is escaped first, so a name such as "A & B" is inserted as "A &amp; B" and
                // the XAML still parses.
                template = string.Format("<DataTemplate>" +
                                            "<Grid><Grid.ColumnDefinitions>" +
                                                "<ColumnDefinition Width=\"100\"/>" +
                                                 "<ColumnDefinition Width=\"Auto\"/>" +
                                            "</Grid.ColumnDefinitions>" +
                                             "<Grid.RowDefinitions>" +
                                                "<RowDefinition Height=\"Auto\"/> " +
                                                "<RowDefinition Height=\"Auto\"/>" +
                                                "<RowDefinition Height=\"Auto\"/>" +
                                                "<RowDefinition Height=\"Auto\"/>" +
                                             "</Grid.RowDefinitions>" +
                                                "<TextBlock Grid.Row=\"0\" Grid.Column=\"0\" " +
                                                           "Grid.ColumnSpan=\"2\" " +
                                                           "Text=\"{0}\" " +
                                                           " FontSize=\"18\"" +
                                                            " FontWeight=\"Bold\"  " +
                                                           " HorizontalAlignment=\"Center\"/>" +

                                                  "<TextBlock Grid.Row=\"1\" Grid.Column=\"0\"" +
                                                           " Text=\"GSTIN: \" FontSize=\"14\" " +
                                                            " FontWeight=\"Bold\" " +
                                                           " HorizontalAlignment=\"Left\"></TextBlock>" +
                                                  "<TextBlock Grid.Row=\"1\" Grid.Column=\"1\"" +
                                                           " Text=\"{1}\" FontSize=\"14\" " +
                                                            " FontWeight=\"Bold\" " +
                                                           " HorizontalAlignment=\"Left\"></TextBlock>" +

                                                 "<TextBlock Grid.Row=\"2\" Grid.Column=\"0\"" +
                                                           " Text=\"Legal Name :\" FontSize=\"14\" " +
                                                            " FontWeight=\"Bold\" " +
                                                           " HorizontalAlignment=\"Left\"></TextBlock>" +
                                                  "<TextBlock Grid.Row=\"2\" Grid.Column=\"1\"" +
                                                           " Text=\"{2}\" FontSize=\"14\"" +
                                                            " FontWeight=\"Bold\"  " +
                                                           " HorizontalAlignment=\"Left\"></TextBlock>" +

                                                "<TextBlock Grid.Row=\"3\" Grid.Column=\"0\"" +
                                                          " Text=\"Trade Name\" FontSize=\"14\" " +
                                                           " FontWeight=\"Bold\"  " +
                                                          " HorizontalAlignment=\"Left\"></TextBlock> " +
                                               " <TextBlock Grid.Row=\"3\" Grid.Column=\"1\" " +
                                                          " Text=\"{3}\" FontSize=\"14\"" +
                                                           " FontWeight=\"Bold\"  " +
                                                           " HorizontalAlignment=\"Left\"></TextBlock> " +
                                            "</Grid></DataTemplate>",
                                            System.Security.SecurityElement.Escape(e.ReportHeading),
                                            System.Security.SecurityElement.Escape(e.GSTIN),
                                            System.Security.SecurityElement.Escape(e.TaxpayerName),
                                            System.Security.SecurityElement.Escape(e.TradeName));


                // XamlReader.Load with a ParserContext reads from a stream, so the string is first
                // turned into bytes.
                var memoryStream = new MemoryStream(Encoding.ASCII.GetBytes(template));
                ParserContext context = new ParserContext();
                // The template string declares no namespaces, so the context maps the default
                // namespace to WPF presentation and x to XAML; otherwise Grid and TextBlock would
                // not resolve.
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                // Load returns an object, which the cast turns into the DataTemplate used as the
                // page header.
                var HeaderTemplate = (DataTemplate)XamlReader.Load(memoryStream, context);
                grid.PrintSettings.PrintPageHeaderTemplate = HeaderTemplate;
            }

            // Show the print preview of the SfDataGrid
            grid.ShowPrintPreview();
        }

        // RCM Liability Ledger Export to Excel
        public async void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            // Set progress panel properties
            ProgressPanel.inProgress = true;
            // Clears the status fields so that only export messages show while the workbook is
            // written.
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            #region Export to Excel 

            try
            {
                // A WinForms dialog is used, so its DialogResult is compared with the WinForms
                // enum below.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so the relative template path below still resolves from the working
                // directory.
                SaveDialog.RestoreDirectory = true;
                // The suggested name is the GSTIN followed by a fixed suffix, and the filter
                // supplies the .xlsx extension.
                SaveDialog.FileName = String.Format("{0}-RCM Liability Statement", this.GSTIN);

                // Cancelling skips the export entirely and leaves only the progress reset at the
                // end.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;

                    IWorkbook xlWorkBook;

                    // The template is opened from a path relative to the working directory; if it
                    // is missing the export fails with a message and nothing is saved.
                    xlWorkBook = excelEngine.Excel.Workbooks.Open("Templates\\RCM Liability Statement.xlsx.xlsx");
                    // All data goes to the template's first worksheet.
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                    // These cells fill the header area of the template; the dates use the same
                    // dd-MMM-yyyy format as the print heading.
                    xlWorkSheet.Range["B2"].Text = this.GSTIN;
                    xlWorkSheet.Range["F2"].Text = this.TaxPayerName;
                    xlWorkSheet.Range["F3"].Text = this.TradeName;
                    xlWorkSheet.Range["N2"].Text = FromDate.ToString("dd-MMM-yyyy");
                    xlWorkSheet.Range["P2"].Text = ToDate.ToString("dd-MMM-yyyy");

                    ProgressPanel.progressText = "Exporting RCM Liability/ITC Statement...";
                    // The await lets the UI draw the progress text before the rows are written.
                    await Task.Delay(20);

                    // With a null or empty list the rows are skipped, but a workbook holding only
                    // the header is still saved.
                    if (this.RCMLiabilityLedgerData != null && this.RCMLiabilityLedgerData.Count > 0)
                    {
                        // Data rows start at row 6, and item n, counting from zero, goes to row 6
                        // + n; the third item, for example, lands in row 8.
                        int iRow = 6;
                        foreach (RCMLiabilityLedgerItem LedgerItem in this.RCMLiabilityLedgerData)
                        {
                            // SNo is written as a value through Value2, and the remaining columns
                            // are written as text.
                            xlWorkSheet.Range[String.Format("A{0}", iRow)].Value2 = LedgerItem.SNo;
                            xlWorkSheet.Range[String.Format("B{0}", iRow)].Text = LedgerItem?.TransactionDate ?? "";
                            xlWorkSheet.Range[String.Format("C{0}", iRow)].Text = LedgerItem?.ReferenceNo ?? "";
                            xlWorkSheet.Range[String.Format("D{0}", iRow)].Text = LedgerItem?.ReturnPeriod ?? "";
                            xlWorkSheet.Range[String.Format("E{0}", iRow)].Text = LedgerItem?.Description ?? "";

                            // The amounts are written as text, so right alignment is set on each
                            // cell to line them up the way numbers would be; columns F to S take
                            // fourteen amount fields.
                            xlWorkSheet.Range[String.Format("F{0}", iRow)].Text = LedgerItem?.InwardSup3_1dIgst ?? "";
                            xlWorkSheet.Range[String.Format("F{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("G{0}", iRow)].Text = LedgerItem?.InwardSup3_1dCgst ?? "";
                            xlWorkSheet.Range[String.Format("G{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("H{0}", iRow)].Text = LedgerItem?.InwardSup3_1dSgst ?? "";
                            xlWorkSheet.Range[String.Format("H{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("I{0}", iRow)].Text = LedgerItem?.InwardSup3_1dCess ?? "";
                            xlWorkSheet.Range[String.Format("I{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("J{0}", iRow)].Text = LedgerItem?.Itc4AOf2Igst ?? "";
                            xlWorkSheet.Range[String.Format("J{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("K{0}", iRow)].Text = LedgerItem?.Itc4AOf2Cess ?? "";
                            xlWorkSheet.Range[String.Format("K{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("L{0}", iRow)].Text = LedgerItem?.Itc4AOf3Igst ?? "";
                            xlWorkSheet.Range[String.Format("L{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("M{0}", iRow)].Text = LedgerItem?.Itc4AOf3Cgst ?? "";
                            xlWorkSheet.Range[String.Format("M{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("N{0}", iRow)].Text = LedgerItem?.Itc4AOf3Sgst ?? "";
                            xlWorkSheet.Range[String.Format("N{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("O{0}", iRow)].Text = LedgerItem?.Itc4AOf3Cess ?? "";
                            xlWorkSheet.Range[String.Format("O{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("P{0}", iRow)].Text = LedgerItem?.ClosingBalanceIgst ?? "";
                            xlWorkSheet.Range[String.Format("P{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("Q{0}", iRow)].Text = LedgerItem?.ClosingBalanceCgst ?? "";
                            xlWorkSheet.Range[String.Format("Q{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("R{0}", iRow)].Text = LedgerItem?.ClosingBalanceSgst ?? "";
                            xlWorkSheet.Range[String.Format("R{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range[String.Format("S{0}", iRow)].Text = LedgerItem?.ClosingBalanceCess ?? "";
                            xlWorkSheet.Range[String.Format("S{0}", iRow)].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // Moving to the next row after each item keeps the ledger order of
                            // RCMLiabilityLedgerData in the sheet.
                            iRow++;
                        }
                    }

                    ProgressPanel.progressText = "Saving Excel...";
                    await Task.Delay(10);
                    // Saves to the path chosen in the dialog, not over the template.
                    xlWorkBook.SaveAs(SaveDialog.FileName);

                    // Closing releases the workbook once it has been saved.
                    xlWorkBook.Close();
                }
            }
            catch (Exception ex)
            {
                // Reports a failure from any step inside the try block: showing the dialog,
                // opening the template, filling cells or saving.
                MessageBox.Show("Export to Excel failed: " + ex.Message);
            }

            // Set Progress panel properties
            ProgressPanel.inProgress = false;

            #endregion
        }

        // Exporting Handler for Excel
        void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            // Only header cells are restyled, with a sky-blue background and black text; every
            // other cell type keeps its default export style.
            if (e.CellType == ExportCellType.HeaderCell)
            {
                e.CellStyle.BackGroundBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                e.Handled = true;
            }
        }

        // Cell Exporting Handler for Excel
        static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            // Cells with no node entry are left as they were exported.
            if (e.NodeEntry == null)
            {
                return;
            }

            // Only record rows whose Description contains "Balance" are restyled.
            if (e.NodeEntry is RecordEntry)
            {
                // A row whose data is not an RCMLiabilityLedgerItem, or has a null Description,
                // gives null here, and null == true is false, so the row is not restyled.
                if (((e.NodeEntry as RecordEntry).Data as RCMLiabilityLedgerItem)?.Description?.Contains("Balance") == true)
                {
                    e.Range.CellStyle.ColorIndex = ExcelKnownColors.Blue_grey;
                    e.Range.CellStyle.Font.Color = ExcelKnownColors.White;
                }
            }
        }
        #endregion
    }
}
