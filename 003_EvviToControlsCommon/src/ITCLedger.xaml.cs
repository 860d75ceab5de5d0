/*
 * Loads a GST ledger for a chosen date range into a Syncfusion data grid and lets the user
 * print-preview it or export it to Excel. The click handler reads the FromDate and ToDate
 * dependency properties and fetches the ledger through LedgerAPI with the GSTSession built in the
 * constructor. It converts the JSON response into LedgerDisplayModel rows and assigns them to
 * ITCLedgerData, which the layout binds to. The print and export handlers work from whatever rows
 * sfITCLedger currently shows, so they reflect the most recent fetch.
 */
using Microsoft.Win32;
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
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.Common
{
    public partial class ITCLedger : ApiUCBase
    {
        /// <summary>
        /// Starts as null, so the grid stays empty until a fetch succeeds.
        /// </summary>
        public static readonly DependencyProperty ITCLedgerDataProperty =
            DependencyProperty.Register("ITCLedgerData",
                                        typeof(List<LedgerDisplayModel>), typeof(ITCLedger),
                                        new PropertyMetadata(null));
        /// <summary>
        /// Left at default(DateTime) until a date is picked, and ITCLedger_Click treats that
        /// default as "no date chosen".
        /// </summary>
        public static readonly DependencyProperty FromDateProperty =
            DependencyProperty.Register("FromDate",
                                        typeof(DateTime), typeof(ITCLedger),
                                        new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty ToDateProperty =
          DependencyProperty.Register("ToDate",
                                      typeof(DateTime), typeof(ITCLedger),
                                      new PropertyMetadata(default(DateTime)));
        public string decSummary;

        public string Gstin { get; set; }

        public ITCLedger()
        {
            InitializeComponent();
            // Any failure while registering the license is ignored, so the control still
            // constructs.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // Makes XAML bindings on the layout resolve against this control's ITCLedgerData,
            // FromDate and ToDate.
            ITCLedgerLayout.DataContext = this;
            // Built once per control and handed to every ledger request made by the click handler.
            GstSession = new GSTSession(this, true, true);
        }

        public List<LedgerDisplayModel> ITCLedgerData
        {
            get { return (List<LedgerDisplayModel>)GetValue(ITCLedgerDataProperty); }
            set { SetValue(ITCLedgerDataProperty, value); }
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

        public async void ITCLedger_Click(object sender, RoutedEventArgs e)
        {
            // A fresh progress model per click replaces the previous request's message and busy
            // flag.
            ProgressPanel = new ProgressControlModel();

            // If either date is unset, only a message is shown and ITCLedgerData keeps its earlier
            // rows.
            if (FromDate == default || ToDate==default)
            {
                ProgressPanel.apiLastAction = "Please enter correct date";
                return;
            }

            List<LedgerDisplayModel> ITCLedger = null;

            ProgressPanel.inProgress = true;

            var response = await GetITCLedgerDetails(GstSession, FromDate, ToDate);

            // On failure the list stays null, so the assignment below clears the grid instead of
            // leaving the previous range's rows in view.
            if (response.IsSuccess)
            {
                ITCLedger = new List<LedgerDisplayModel>();
                LedgerTools.ExtractITCLedgerDetailFromJson(response.RespObj, ITCLedger);
            }
            ITCLedgerData = ITCLedger;
            ProgressPanel.inProgress = false;
            // The API's outcome text is shown for both success and failure.
            ProgressPanel.apiLastAction = response.TxnOutcome;
        }
        private void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            // Only header cells are restyled, and marking the event handled keeps the style set
            // here; all other cells export with default styling.
            if (e.CellType == ExportCellType.HeaderCell)
            {
                //Here we are exporting HeaderCell with BackGroundColor
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.Black);
                e.Handled = true;
            }
        }
        static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            // Cells with no grid node are skipped.
            if (e.NodeEntry == null)
                return;

            else if (e.NodeEntry is RecordEntry && ((e.NodeEntry as RecordEntry).Data as LedgerDisplayModel)?.TxnType == "Closing Balance")
            {
                // Reached only for record rows whose model's TxnType is exactly "Closing Balance"
                // (case-sensitive); data that is not a LedgerDisplayModel gives null and is not
                // highlighted.
                e.Range.CellStyle.ColorIndex = ExcelKnownColors.Blue_grey;
                e.Range.CellStyle.Font.Color = ExcelKnownColors.White;
            }
        }
        /// <summary>
        /// Formats both dates as two-digit day, two-digit month and four-digit year joined by
        /// hyphens before calling the ITC ledger endpoint.
        /// </summary>
        public async Task<TxnRespWithObj<ITCLedgerDetailJson>> GetITCLedgerDetails(APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            return await LedgerAPI.GetITCLedgerAsync(
                        ApiSession,
                        FromDate.ToString("dd-MM-yyyy"),
                        ToDate.ToString("dd-MM-yyyy"));
        }
        /// <summary>
        /// Uses the same day-month-year date text as the ITC ledger request, but calls the credit
        /// reversal and reclaimed ledger endpoint.
        /// </summary>
        public async Task<TxnRespWithObj<CreditReversalAndReclaimedDetailsJson>> GetCreditReversalAndReclaimDetails(APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            return await LedgerAPI.GetCreditReversalAndReclaimedLedgerAsync(
                        ApiSession,
                        FromDate.ToString("dd-MM-yyyy"),
                        ToDate.ToString("dd-MM-yyyy"));
        }
        /// <summary>
        /// Passes the strings through unchanged, so callers must already supply the day-month-year
        /// form that the DateTime overload produces.
        /// </summary>
        public async Task<TxnRespWithObj<ITCLedgerDetailJson>> GetITCLedgerDetails(APISession ApiSession, string FromDate, string ToDate)
        {
            return await LedgerAPI.GetITCLedgerAsync(
                        ApiSession,
                        FromDate,
                        ToDate);
        }
        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            // Any failure while building settings or parsing the header is swallowed, and the
            // preview simply does not appear.
            try
            {
                var contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                // Fits all columns onto one landscape page, and the header height of 100 leaves
                // room for the four-row title template built below.
                sfITCLedger.PrintSettings = new PrintSettings
                {
                    PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage,
                    PrintPageOrientation = PrintOrientation.Landscape,
                    PrintPageFooterHeight = 0.5,
                    CanPrintStackedHeaders = true,
                    PrintPageMargin = new Thickness(0.25),
                    
                    PrintPageHeaderHeight=100

                };
                //Header Template
                //------------------------------------------------------
                ParserContext XamlParserContext = null;


                var xamlHeaderTemplate = string.Empty;

                // Dates use the month-abbreviation format here. GSTIN, TaxPayerName and TradeName
                // pass through SecurityElement.Escape so that ampersands, angle brackets or quotes
                // in them cannot break the markup.
                xamlHeaderTemplate = @"<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""100""/><ColumnDefinition Width=""Auto""/></Grid.ColumnDefinitions><Grid.RowDefinitions><RowDefinition Height=""Auto""/> <RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/></Grid.RowDefinitions><TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2"" Text=""ITC Ledger Details From :" + FromDate.ToString("dd-MMM-yyyy") + "  To :" + ToDate.ToString("dd-MMM-yyyy") + @"""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/><TextBlock Grid.Row=""1"" Grid.Column=""0"" Text=""GSTIN: "" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""1"" Grid.Column=""1"" Text=""" + SecurityElement.Escape(GSTIN) +@""" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""0"" Text=""Legal Name :"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""1"" Text=""" + SecurityElement.Escape(TaxPayerName) +@""" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""0"" Text=""Trade Name""  FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""1"" Text=""" + SecurityElement.Escape(TradeName) + @""" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock></Grid></DataTemplate>";


                var stream = new MemoryStream(Encoding.ASCII.GetBytes(xamlHeaderTemplate));
                // The template text declares no xmlns, so the parser context supplies the WPF
                // presentation namespace as default and the x prefix; without them XamlReader
                // cannot resolve DataTemplate.
                XamlParserContext = new ParserContext();
                XamlParserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                XamlParserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");

                var HeaderTemplate = (DataTemplate)XamlReader.Load(stream, XamlParserContext);

                sfITCLedger.PrintSettings.PrintPageHeaderTemplate = HeaderTemplate;
                // The grid's print pipeline is handed to CustomPrintManager, built over the same
                // grid, before the preview opens.
                sfITCLedger.PrintSettings.PrintManagerBase = new CustomPrintManager(sfITCLedger);
                //Shows the print preview
                sfITCLedger.ShowPrintPreview();
            }
            catch { }

        }
        public void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            // Without the grid there is nothing to export.
            if (sfITCLedger == null)
                return;

            // Exports every page with the header and closing-balance handlers, then sets an
            // autofilter over the first worksheet's used range. Any exception is reported in a
            // message box rather than thrown.
            try
            {

                //Here  we are exporting with options.
                ExcelExportingOptions options = new ExcelExportingOptions()
                {
                    ExportAllPages = true,
                    ExportingEventHandler = ExportingHandler,
                    CellsExportingEventHandler = CellExportingHandler,
                    ExcelVersion = ExcelVersion.Excel2010


                };
                //Here we are exporting the datagrid to an Excel workbook.
                var excelEngine = sfITCLedger.ExportToExcel(sfITCLedger.View, options);
                //WorkBook instance holds the Excel Workbook to be exported.
                IWorkbook workBook = excelEngine.Excel.Workbooks[0];
                //apply autofilter 
                workBook.Worksheets[0].AutoFilters.FilterRange = workBook.Worksheets[0].UsedRange;


                //Initialize SaveFileDialog for save the workbook
                SaveFileDialog sfd = new SaveFileDialog
                {
                    FilterIndex = 2,
                    Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx"
                };
                // FilterIndex 2 preselects the .xlsx entry, so that is the default format unless
                // the user switches.
                sfd.FileName = "ITCLedgerDetail";
                //Save the Excel file
                if (sfd.ShowDialog() == true)
                {
                    //Write the excel to the stream and save it
                    using (Stream stream = sfd.OpenFile())
                    {

                        // FilterIndex is 1-based, so 1 means the .xls entry and saves in 97-2003
                        // format; anything else saves in 2010 format.
                        if (sfd.FilterIndex == 1)
                            workBook.Version = ExcelVersion.Excel97to2003;
                        else
                            workBook.Version = ExcelVersion.Excel2010;
                        // Saving inside the using block closes the stream before the optional
                        // prompt launches the file with its associated application.
                        workBook.SaveAs(stream);
                    }


                    //Message box confirmation ,whether want to view the generated excel file
                    if (MessageBox.Show("Do you want to view the workbook?", "Workbook has been created",
                        MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        //Launching the Excel file using the default Application.[MS Excel Or Free ExcelViewer]
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }

                }


            }

            catch (Exception ex) { MessageBox.Show("Export to Excel failed: " + ex.Message); }
        }

    }
}
