/*
 * Fetches a cash ledger for a chosen date range through a ledger API, converts the response into
 * display rows held in CashLedgerData, and offers print preview and Excel export of the
 * sfCashITCBal grid. The constructor makes the control the binding source of its layout and
 * creates the GSTSession that every fetch and the export file name use. The fetch handler needs
 * both date properties set first. It passes the session and dates to GetCashLedger, then replaces
 * CashLedgerData and reports the outcome through ProgressPanel. Export styles header cells and
 * "Balance" rows through two callbacks that the exporting options reference.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.Common
{
    public partial class CashLedger : ApiUCBase
    {
        public CashLedger()
        {
            InitializeComponent();
            // Registration errors are swallowed, so a license problem does not stop the control
            // from being constructed.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
                //ignored
            }
            // Bindings inside CashLedgerLayout resolve against this control, which is how they
            // reach FromDate, ToDate and CashLedgerData.
            CashLedgerLayout.DataContext = this;
            // One session per control instance; it is reused by every fetch and read again by the
            // export handler for the GSTIN in the file name.
            GstSession = new GSTSession(this);
        }

        /// <summary>
        /// Registered under the name CashLedgerData, matching the CLR wrapper below. With no
        /// metadata the value is null until a fetch completes.
        /// </summary>
        public static readonly DependencyProperty CashITCBalProperty =
            DependencyProperty.Register("CashLedgerData", typeof(List<LedgerDisplayModel>), typeof(CashLedger));

        /// <summary>
        /// With no metadata, an unset DateTime property reads as default(DateTime), which
        /// CashITCBal_Click treats as "no date entered".
        /// </summary>
        public static readonly DependencyProperty FromDateProperty =
                 DependencyProperty.Register("FromDate", typeof(DateTime), typeof(CashLedger));

        public static readonly DependencyProperty ToDateProperty =
                       DependencyProperty.Register("ToDate", typeof(DateTime), typeof(CashLedger));



        public List<LedgerDisplayModel> CashLedgerData
        {
            get { return (List<LedgerDisplayModel>)GetValue(CashITCBalProperty); }
            set { SetValue(CashITCBalProperty, value); }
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

        /// <summary>
        /// Each click replaces ProgressPanel with a fresh model, so messages and progress state
        /// from an earlier click do not carry over.
        /// </summary>
        public async void CashITCBal_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel = new ProgressControlModel();
            // If only FromDate has been picked and ToDate is still default, the handler shows the
            // message and returns without calling the API.
            if (this.FromDate == default(DateTime) || this.ToDate == default(DateTime))
            {
                ProgressPanel.apiLastAction = "Please enter correct date";
                return; //do nothing if date filter has no dates 
            }
            // Stays null when the call fails, so the grid's data is cleared rather than keeping
            // the previous range's rows.
            List<LedgerDisplayModel> lstItcCashledger = null;
            ProgressPanel.inProgress = true;
            // In a WPF event handler the code after this await resumes on the UI thread, so
            // setting the dependency property below is done on the thread that owns it.
            var resp = await GetCashLedger(GstSession, this.FromDate, this.ToDate);
            if (resp.IsSuccess)
            {
                lstItcCashledger = new List<LedgerDisplayModel>();
                LedgerTools.ExtractCashLedgerFromJson(resp.RespObj, lstItcCashledger);
            }
            CashLedgerData = lstItcCashledger;
            ProgressPanel.inProgress = false;
            // The transaction outcome text is shown for both successful and failed calls.
            ProgressPanel.apiLastAction = resp.TxnOutcome;
        }

        /// <summary>
        /// Formats each date with the pattern "dd-MM-yyyy", giving a two-digit day, a two-digit
        /// month and a four-digit year joined by dashes, before calling the same API as the string
        /// overload.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithObj<JsonModels.CashLedgerDetailJson>> GetCashLedger(APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            return await LedgerAPI.GetCashLedgerAsync(ApiSession, FromDate.ToString("dd-MM-yyyy"), ToDate.ToString("dd-MM-yyyy"));
        }

        /// <summary>
        /// Passes the strings through unchanged, so callers must already supply them in the
        /// day-month-year form the DateTime overload produces.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithObj<JsonModels.CashLedgerDetailJson>> GetCashLedger(APISession ApiSession, string FromDate, string ToDate)
        {
            return await LedgerAPI.GetCashLedgerAsync(ApiSession, FromDate, ToDate);

        }
        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {


                var _contextMenu = ((MenuItem)sender).Parent as ContextMenu;
                // A new PrintSettings object on each click means settings from an earlier preview
                // never carry over.
                sfCashITCBal.PrintSettings = new PrintSettings();
                sfCashITCBal.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllRowsonOnePage;
                sfCashITCBal.PrintSettings.PrintPageOrientation = PrintOrientation.Portrait;
                sfCashITCBal.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllRowsonOnePage;
                sfCashITCBal.PrintSettings.PrintPageFooterHeight = 0.5;
                sfCashITCBal.PrintSettings.CanPrintStackedHeaders = true;
                sfCashITCBal.PrintSettings.PrintPageMargin = new Thickness(0.25);
                sfCashITCBal.PrintSettings.PrintPageHeaderHeight = 100;
                ParserContext context = null;
                string Xaml = string.Empty;
                // Placeholders {0} to {4} take the two dates (dd-MMM-yyyy), GSTIN, TaxPayerName
                // and TradeName. The three text values are XML-escaped so characters such as & or
                // < in a name do not break parsing. Because the text goes through string.Format,
                // any markup extension added here, such as a Binding, would need its braces
                // doubled.
                Xaml = string.Format("<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"100\"/><ColumnDefinition Width=\"Auto\"/></Grid.ColumnDefinitions><Grid.RowDefinitions><RowDefinition Height=\"Auto\"/> <RowDefinition Height=\"Auto\"/><RowDefinition Height=\"Auto\"/><RowDefinition Height=\"Auto\"/></Grid.RowDefinitions><TextBlock Grid.Row=\"0\" Grid.Column=\"0\" Grid.ColumnSpan=\"2\" Text=\"Cash Ledger Details From :{0}  To :{1}\"  FontSize=\"18\"  FontWeight=\"Bold\"   HorizontalAlignment=\"Center\"/><TextBlock Grid.Row=\"1\" Grid.Column=\"0\" Text=\"GSTIN: \" FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock><TextBlock Grid.Row=\"1\" Grid.Column=\"1\" Text=\"{2}\" FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock><TextBlock Grid.Row=\"2\" Grid.Column=\"0\" Text=\"Legal Name :\" FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock><TextBlock Grid.Row=\"2\" Grid.Column=\"1\" Text=\"{3}\" FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock><TextBlock Grid.Row=\"3\" Grid.Column=\"0\" Text=\"Trade Name\"  FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock><TextBlock Grid.Row=\"3\" Grid.Column=\"1\" Text=\"{4}\" FontSize=\"14\"  FontWeight=\"Bold\"  HorizontalAlignment=\"Left\"></TextBlock></Grid></DataTemplate>", this.FromDate.ToString("dd-MMM-yyyy"), this.ToDate.ToString("dd-MMM-yyyy"), SecurityElement.Escape(GSTIN), SecurityElement.Escape(TaxPayerName), SecurityElement.Escape(TradeName));
                byte[] byteArray = Encoding.ASCII.GetBytes(Xaml);
                MemoryStream stream = new MemoryStream(byteArray);
                context = new ParserContext();
                // Mapping the empty prefix to the WPF presentation namespace lets Grid, TextBlock
                // and DataTemplate in the string resolve without any xmlns attribute of their own.
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                // A parse error here, or any failure in the preview, falls to the catch below and
                // the handler ends without showing anything.
                DataTemplate template = (DataTemplate)XamlReader.Load(stream, context);
                sfCashITCBal.PrintSettings.PrintPageHeaderTemplate = template;
                sfCashITCBal.PrintSettings.AllowPrintByDrawing = false;
                sfCashITCBal.PrintSettings.AllowPrintStyles = true;
                sfCashITCBal.ShowPrintPreview();
            }
            catch
            {
                //ignore
            }
        }
        public void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            if (sfCashITCBal == null)
                return;
            try
            {
                ExcelExportingOptions excelOpt = new ExcelExportingOptions();
                // Includes every page of the grid, not only the page currently shown, when the
                // grid is paged.
                excelOpt.ExportAllPages = true;
                excelOpt.ExportingEventHandler = ExportingHandler;
                excelOpt.CellsExportingEventHandler = CellExportingHandler;
                excelOpt.ExcelVersion = ExcelVersion.Excel2010;
                // Exports from the grid's current View, so the sheet follows whatever sorting or
                // filtering that view applies.
                var engine = sfCashITCBal.ExportToExcel(sfCashITCBal.View, excelOpt);
                var workBook = engine.Excel.Workbooks[0];

                // Applying AutoFilter to the whole used range puts filter dropdowns on the
                // exported header row.
                workBook.Worksheets[0].AutoFilters.FilterRange = workBook.Worksheets[0].UsedRange;

                // FilterIndex is 1-based, so 2 preselects the .xlsx entry.
                Microsoft.Win32.SaveFileDialog SFD = new Microsoft.Win32.SaveFileDialog { FilterIndex = 2, Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx" };
                // Produces names like CashLedger_<GSTIN>_<ddMMyyyy> without an extension, which
                // the dialog adds from the selected filter.
                SFD.FileName = "CashLedger_" + GstSession.ApiLoginDetails.GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy");
                if (SFD.ShowDialog() == true)
                {
                    using (Stream stream = SFD.OpenFile())
                    {
                        // The filter the user finally chose decides the saved format: entry 1
                        // writes the 97-2003 format and anything else writes 2010.
                        if (SFD.FilterIndex == 1)
                            workBook.Version = ExcelVersion.Excel97to2003;
                        else
                            workBook.Version = ExcelVersion.Excel2010;
                        // The using block closes the file before Process.Start below asks another
                        // application to open it.
                        workBook.SaveAs(stream);
                    }
                    //Message box confirmation to view the created workbook.
                    if (MessageBox.Show("Do you want to view the workbook?", "Workbook has been created", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        //Launching the Excel file using the default Application.[MS Excel Or Free ExcelViewer]
                        Process.Start(SFD.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in exporting, choosing the file or saving ends up here and is
                // reported with the exception message.
                MessageBox.Show("Export to Excel failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Header cells get a sky-blue background and black text. Setting Handled tells the
        /// exporter that this handler has supplied the cell's style.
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
        /// Runs once per exported cell, so every cell of a row whose LedgerDisplayModel.Desc
        /// contains "Balance" (case-sensitive) is coloured. Rows with other data or a null Desc
        /// yield null, which is not equal to true, so they are skipped.
        /// </summary>
        private static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            // Cells that have no node entry are left with their default export styling.
            if (e.NodeEntry == null)
                return;
            if (e.NodeEntry is Syncfusion.Data.RecordEntry && ((e.NodeEntry as Syncfusion.Data.RecordEntry).Data as LedgerDisplayModel)?.Desc?.Contains("Balance") == true)
            {
                e.Range.CellStyle.ColorIndex = Syncfusion.XlsIO.ExcelKnownColors.Sky_blue;
                e.Range.CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.Black;
            }

        }

      

    }
}
