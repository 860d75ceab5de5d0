/*
 * Fetches the credit reversal and re-claimed ledger for a chosen date range, shows it in a
 * Syncfusion grid, and offers print preview and Excel export of the same rows. The load button
 * handler checks both dates, calls the ledger API through GetCreditReversalAndReclaimedLedger,
 * parses the JSON into a list and stores it in CreditReversalAndReclaimedLedgerData, which the
 * grid and the export both read. Print preview builds a page header template at run time from
 * report header text, escaping each value before it goes into the XAML. Export fills a fixed Excel
 * template cell by cell, starting at row 6, and saves it where the user chooses.
 */
using Syncfusion.Data;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// Interaction logic for CreditReversalAndReclaimedLedger.xaml
    /// </summary>
    public partial class CreditReversalAndReclaimedLedger : ApiUCBase
    {
        #region DependencyProperty

        /// <summary>
        /// Registered without metadata, so the value starts as null until a load succeeds; the grid
        /// in the XAML reads its rows from here.
        /// </summary>
        public static readonly DependencyProperty CreditReversalAndReclaimedLedgerDataProperty = DependencyProperty.Register(
             nameof(CreditReversalAndReclaimedLedgerData), typeof(List<CreditRevAndReclaimedLedgerItem>), typeof(CreditReversalAndReclaimedLedger));

        public List<CreditRevAndReclaimedLedgerItem> CreditReversalAndReclaimedLedgerData
        {
            get { return (List<CreditRevAndReclaimedLedgerItem>)GetValue(CreditReversalAndReclaimedLedgerDataProperty); }
            set { SetValue(CreditReversalAndReclaimedLedgerDataProperty, value); }
        }
        /// <summary>
        /// With no metadata the default is default(DateTime), which the load handler treats as "no
        /// date entered".
        /// </summary>
        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register(
                  nameof(FromDate), typeof(DateTime), typeof(CreditReversalAndReclaimedLedger));
        public DateTime FromDate
        {
            get
            {
                return (DateTime)GetValue(FromDateProperty);
            }
            set
            {
                SetValue(FromDateProperty, value);
            }
        }
        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register(
                  nameof(ToDate), typeof(DateTime), typeof(CreditReversalAndReclaimedLedger));
        public DateTime ToDate
        {
            get
            {
                return (DateTime)GetValue(ToDateProperty);
            }
            set
            {
                SetValue(ToDateProperty, value);
            }
        }

        #endregion DependencyProperty
        /// <summary>
        /// Sets up bindings, the API session and the calendar limits before the control is used.
        /// </summary>
        public CreditReversalAndReclaimedLedger()
        {
            InitializeComponent();
            try
            {
                // Any exception from license registration is swallowed, so the control still
                // builds if this call fails.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // Making the control itself the data context lets the XAML bind to FromDate, ToDate
            // and the ledger data directly.
            CreditReversalAndReclaimedLedgerLayout.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            // Both pickers block every day from 1 Jan 1990 to 31 Aug 2023, so only later dates can
            // be picked there.
            dtStartDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 8, 31)));
            dtEndDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 8, 31)));
        }

        #region Methods
        /// <summary>
        /// Loads the ledger for the selected range and replaces the grid data with the result.
        /// </summary>
        private async void CreditReversalAndReclaimedLedger_Click(object sender, RoutedEventArgs e)
        {
            // A fresh progress model on each click clears the status text left by the previous
            // run.
            ProgressPanel = new ProgressControlModel();
            // An unset picker leaves its date at default(DateTime), so the request is skipped and
            // only a message is shown.
            if (FromDate == default || ToDate == default)
            {
                ProgressPanel.apiLastAction = "Please enter correct date";
                return;
            }

            // Stays null when the call fails, so a failed load clears the grid rather than keeping
            // old rows.
            List<CreditRevAndReclaimedLedgerItem> lstCreditRevAndReclaimedLedger = null;
            ProgressPanel.inProgress = true;
            var response = await GetCreditReversalAndReclaimedLedger(GstSession, FromDate, ToDate);
            if (response.IsSuccess)
            {
                lstCreditRevAndReclaimedLedger = new List<CreditRevAndReclaimedLedgerItem>();
                LedgerTools.ExtractCreditRevAndReclaimedLedgerFromJson(response.RespObj, lstCreditRevAndReclaimedLedger);
            }
            // Assigned on both paths, success or failure, before the progress flag is turned off.
            CreditReversalAndReclaimedLedgerData = lstCreditRevAndReclaimedLedger;
            ProgressPanel.inProgress = false;
            // TxnOutcome is shown whether the call worked or not, giving the user the API's own
            // result text.
            ProgressPanel.apiLastAction = response.TxnOutcome;
        }
        /// <summary>
        /// Passes the dates as day-month-year text; for example 5 Sep 2023 is sent as "05-09-2023".
        /// </summary>
        public async Task<TxnRespWithObj<EvviTo.JsonModels.CreditReversalAndReclaimedDetailsJson>> GetCreditReversalAndReclaimedLedger(APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            return await LedgerAPI.GetCreditReversalAndReclaimedLedgerAsync(ApiSession, FromDate.ToString("dd-MM-yyyy"), ToDate.ToString("dd-MM-yyyy"));
        }
        /// <summary>
        /// Print preview entry point for the grid's context menu; sender must be a MenuItem inside
        /// a ContextMenu whose PlacementTarget is an SfDataGrid.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The short awaited delay hands control back to the UI message loop before the
                // grid is looked up.
                await Task.Delay(10);
                SfDataGrid sfGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                CallOnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs
                {
                    ReportHeading = string.Format("Electronic Credit Reversal and Re-claimed Statement from {0} To {1}", FromDate.ToString("dd-MMM-yyyy"), ToDate.ToString("dd-MMM-yyyy")),
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName
                }); ;
            }
            catch { }
        }
        /// <summary>
        /// Static so other code can open the same styled preview with its own header details; a
        /// null e previews the grid with print settings only and no header.
        /// </summary>
        public static async void CallOnPreviewSheetClick(object sender, ReportHeaderDetailsEventArgs e)
        {
            await Task.Delay(10);
            SfDataGrid sfGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
            // Landscape with every column scaled onto one page; column widths are not stretched to
            // fill the page.
            sfGrid.PrintSettings.AllowColumnWidthFitToPrintPage = false;
            sfGrid.PrintSettings.AllowPrintByDrawing = true;
            sfGrid.PrintSettings.AllowPrintStyles = true;
            sfGrid.PrintSettings.CanPrintStackedHeaders = true;
            sfGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
            sfGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
            sfGrid.PrintSettings.PrintPageFooterHeight = 0.5;
            sfGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
            if (e != null)
            {
                // 100 units of header height gives room for the heading line plus the three label
                // rows of the template below.
                sfGrid.PrintSettings.PrintPageHeaderHeight = 100;
                ParserContext psc = null;
                String dataTemplateString = string.Empty;
                // string.Format fills {0} to {3} with the escaped heading, GSTIN, legal name and
                // trade name, so any literal brace added to this template must be doubled or
                // Format will throw.
                dataTemplateString = string.Format(@"<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""100""/><ColumnDefinition Width=""Auto""/></Grid.ColumnDefinitions>
<Grid.RowDefinitions><RowDefinition Height=""Auto""/> <RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/></Grid.RowDefinitions>
<TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2"" Text=""{0}""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/>
<TextBlock Grid.Row=""1"" Grid.Column=""0"" Text=""GSTIN: ""   FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>
<TextBlock Grid.Row=""1"" Grid.Column=""1"" Text=""{1}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>
<TextBlock Grid.Row=""2"" Grid.Column=""0"" Text=""Legal Name :"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>
<TextBlock Grid.Row=""2"" Grid.Column=""1"" Text=""{2}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>
<TextBlock Grid.Row=""3"" Grid.Column=""0"" Text=""Trade Name""  FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>
<TextBlock Grid.Row=""3"" Grid.Column=""1"" Text=""{3}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock></Grid></DataTemplate>", EscapeXamlAttribute(e.ReportHeading), EscapeXamlAttribute(e.GSTIN), EscapeXamlAttribute(e.TaxpayerName), EscapeXamlAttribute(e.TradeName));
                MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(dataTemplateString));

                // The default namespace maps to the WPF presentation schema so the unprefixed
                // DataTemplate, Grid and TextBlock elements resolve when parsed.
                psc = new ParserContext();
                psc.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                psc.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                // XamlReader.Load builds a live DataTemplate object from the text; a value that
                // breaks the XAML would make this throw, which is why every value is escaped
                // first.
                DataTemplate dataTemplate = (DataTemplate)XamlReader.Load(stream, psc);
                sfGrid.PrintSettings.PrintPageHeaderTemplate = dataTemplate;
            }
            sfGrid.ShowPrintPreview();
        }

        /// <summary>
        /// Makes a value fit inside a XAML attribute: null or empty comes back unchanged,
        /// SecurityElement.Escape turns &lt;, &gt;, &amp;, " and ' into entities, and a leading "{"
        /// gets a "{}" prefix so the text is not read as a markup extension. For example
        /// "{A&amp;B}" becomes "{}{A&amp;amp;B}".
        /// </summary>
        private static string EscapeXamlAttribute(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            string escaped = SecurityElement.Escape(value);
            return escaped.StartsWith("{") ? "{}" + escaped : escaped;
        }


        /// <summary>
        /// Writes the current grid data into a copy of a template workbook; nothing is written if
        /// the user cancels the dialog.
        /// </summary>
        public async void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            // All status texts are cleared first so only this export's messages show.
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialog.RestoreDirectory = true;
                // The suggested file name starts with the GSTIN, and the .xlsx filter limits the
                // dialog to that type.
                SaveDialog.FileName = string.Format("{0}-Electronic Credit Reversal and Re-claimed Statement", GSTIN);
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication excelApp = excelEngine.Excel;
                    // A relative path, so the template is looked up under the process's current
                    // working directory; the template supplies the header layout and the rows
                    // above row 6.
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Open(@"Templates\Electronic Credit Reversal and Re-claimed Statement.xlsx");
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];
                    // Header cells: GSTIN in B2, legal and trade names in F2 and F3, period start
                    // and end in N2 and P2.
                    xlWorkSheet.Range["B2"].Text = GSTIN;
                    xlWorkSheet.Range["F2"].Text = TaxPayerName;
                    xlWorkSheet.Range["F3"].Text = TradeName;

                    xlWorkSheet.Range["N2"].Text = FromDate.ToString("dd-MMM-yyyy");
                    xlWorkSheet.Range["P2"].Text = ToDate.ToString("dd-MMM-yyyy");

                    ProgressPanel.progressText = "Exporting Electronic Credit Reversal and Re-claimed Statement...";
                    // The delay lets the new progress text show before the row loop starts.
                    await Task.Delay(20);
                    // With no loaded data the file is still saved, holding only the header cells.
                    if (CreditReversalAndReclaimedLedgerData != null && CreditReversalAndReclaimedLedgerData.Count > 0)
                    {
                        // Data starts at row 6 and moves down one row per item, so the third item
                        // lands in row 8.
                        int rowId = 6;
                        foreach (var item in CreditReversalAndReclaimedLedgerData)
                        {
                            // SNo goes in through Value2 so Excel keeps it as a value, while the
                            // other columns are written as text.
                            xlWorkSheet.Range["A" + rowId.ToString()].Value2 = item.SNo;
                            xlWorkSheet.Range["B" + rowId.ToString()].Text = item?.TransactionDate ?? "";
                            xlWorkSheet.Range["C" + rowId.ToString()].Text = item?.ReferenceNo ?? "";
                            xlWorkSheet.Range["D" + rowId.ToString()].Text = item?.ReturnPeriod ?? "";
                            xlWorkSheet.Range["E" + rowId.ToString()].Text = item?.Description ?? "";
                            // The amount columns F to U are written as text, so each is aligned
                            // right by hand to read like numbers.
                            xlWorkSheet.Range["F" + rowId.ToString()].Text = item?.Itc4AOf5Igst ?? "";
                            xlWorkSheet.Range["F" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["G" + rowId.ToString()].Text = item?.Itc4AOf5Cgst ?? "";
                            xlWorkSheet.Range["G" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["H" + rowId.ToString()].Text = item?.Itc4AOf5Sgst ?? "";
                            xlWorkSheet.Range["H" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + rowId.ToString()].Text = item?.Itc4AOf5Cess ?? "";
                            xlWorkSheet.Range["I" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["J" + rowId.ToString()].Text = item?.Itc4BOf2Igst ?? "";
                            xlWorkSheet.Range["J" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["K" + rowId.ToString()].Text = item?.Itc4BOf2Cgst ?? "";
                            xlWorkSheet.Range["K" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + rowId.ToString()].Text = item?.Itc4BOf2Sgst ?? "";
                            xlWorkSheet.Range["L" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + rowId.ToString()].Text = item?.Itc4BOf2Cess ?? "";
                            xlWorkSheet.Range["M" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + rowId.ToString()].Text = item?.Itc4DOf1Igst ?? "";
                            xlWorkSheet.Range["N" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + rowId.ToString()].Text = item?.Itc4DOf1Cgst ?? "";
                            xlWorkSheet.Range["O" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + rowId.ToString()].Text = item?.Itc4DOf1Sgst ?? "";
                            xlWorkSheet.Range["P" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["Q" + rowId.ToString()].Text = item?.Itc4DOf1Cess ?? "";
                            xlWorkSheet.Range["Q" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["R" + rowId.ToString()].Text = item?.ItcBalanceIgst ?? "";
                            xlWorkSheet.Range["R" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["S" + rowId.ToString()].Text = item?.ItcBalanceCgst ?? "";
                            xlWorkSheet.Range["S" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["T" + rowId.ToString()].Text = item?.ItcBalanceSgst ?? "";
                            xlWorkSheet.Range["T" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["U" + rowId.ToString()].Text = item?.ItcBalanceCess ?? "";
                            xlWorkSheet.Range["U" + rowId.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            rowId += 1;
                        }
                    }
                    ProgressPanel.progressText = "Saving Excel...";
                    await Task.Delay(10);
                    // Saves to the chosen path, then closes the workbook.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog, template loading or saving is shown in a message box,
                // and the progress flag below is still reset.
                MessageBox.Show("Export to Excel failed: " + ex.Message);
            }

            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// For the grid's own Excel export: header cells get a sky blue fill with black text, and
        /// Handled marks the style as applied.
        /// </summary>
        private void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            if (e.CellType == ExportCellType.HeaderCell)
            {
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.Black);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rows whose item Description contains "Balance", matched with case, get a blue-grey fill
        /// with white text; entries with no NodeEntry, or that are not record rows, keep their
        /// style.
        /// </summary>
        private static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            if (e.NodeEntry == null)
            {
                return;
            }
            if (e.NodeEntry is RecordEntry && ((e.NodeEntry as RecordEntry).Data as CreditRevAndReclaimedLedgerItem)?.Description?.Contains("Balance") == true)
            {
                e.Range.CellStyle.ColorIndex = ExcelKnownColors.Blue_grey;
                e.Range.CellStyle.Font.Color = ExcelKnownColors.White;
            }
        }
        #endregion Methods
    }
}
