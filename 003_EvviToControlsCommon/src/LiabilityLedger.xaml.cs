/*
 * Fetches a liability ledger for a range of months through the ledger API, turns the JSON reply
 * into display rows for the Syncfusion grid sfLedgerDetail, and offers print preview and Excel
 * export of that grid. A change to either FY or Month recomputes FilingPeriod from both values.
 * The click handler sends FromDate and ToDate as month-year strings, stores the converted rows in
 * LiabilityLedgerDetail, and reports progress and outcome through ProgressPanel. Print preview
 * builds its page header from XAML text at run time. Export attaches two handlers that colour
 * header cells and rows whose description contains "Balance".
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    public partial class LiabilityLedger : ApiUCBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LiabilityLedger()
        {
            // InitializeComponent creates the named XAML elements, so it must run before
            // LiabilityLedgerLayout is used below.
            InitializeComponent();
            try
            {
                // A failure to register the license is swallowed, so the control is still
                // constructed.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }
            // This is required to databinding to XAML script
            LiabilityLedgerLayout.DataContext = this;
            // The session is created once per control and is used later by the fetch and by the
            // export file name.
            GstSession = new GSTSession(this,true,true);
        }

        /// <summary>
        /// FY Financial Year
        /// </summary>  
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(LiabilityLedger), new PropertyMetadata(String.Empty, FYCallBack));

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// The callback reads both FY and Month from the control, so FilingPeriod always reflects
        /// the current pair, whichever of the two changed. A value still empty is passed on as is.
        /// </summary>
        private static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LiabilityLedger cgstCrtl = (LiabilityLedger)d;
            cgstCrtl.FilingPeriod = Shared.GetReturnFilingPeriod(cgstCrtl.Month, cgstCrtl.FY);
        }

        /// <summary>
        /// Return period month.  
        /// </summary>  
        public static readonly DependencyProperty MonthProperty = DependencyProperty.Register("Month", typeof(string), typeof(LiabilityLedger), new PropertyMetadata(String.Empty, MonthCallBack));

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// This mirrors FYCallBack, so the order in which FY and Month are set does not matter once
        /// both are set.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LiabilityLedger cgstCrtl = (LiabilityLedger)d;
            cgstCrtl.FilingPeriod = Shared.GetReturnFilingPeriod(cgstCrtl.Month, cgstCrtl.FY);
        }

        /// <summary>
        /// Filing Period.
        /// </summary>  
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(string), typeof(LiabilityLedger), new PropertyMetadata(String.Empty));

        /// <summary>
        /// FilingPeriod has no callback. Setting it directly lasts only until the next change to FY
        /// or Month overwrites it.
        /// </summary>
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// From Date.
        /// </summary>  
        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register("FromDate", typeof(DateTime), typeof(LiabilityLedger),
        new PropertyMetadata(default(DateTime)));

        /// <summary>
        /// Only the month and year of this value reach the API, as "MMyyyy". The day and time are
        /// ignored.
        /// </summary>
        public DateTime FromDate
        {
            get { return (DateTime)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }

        /// <summary>
        /// To Date.
        /// </summary>  
        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime), typeof(LiabilityLedger),
        new PropertyMetadata(default(DateTime)));

        public DateTime ToDate
        {
            get { return (DateTime)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }

        /// <summary>
        /// Liability Ledger
        /// </summary>  
        public static readonly DependencyProperty LiabilityLedgerDetailProperty = DependencyProperty.Register("LiabilityLedgerDetail", typeof(List<LedgerDisplayModel>), typeof(LiabilityLedger),
        new PropertyMetadata(null));

        /// <summary>
        /// This stays null until a fetch succeeds, and a failed fetch sets it back to null.
        /// </summary>
        public List<LedgerDisplayModel> LiabilityLedgerDetail
        {
            get { return (List<LedgerDisplayModel>)GetValue(LiabilityLedgerDetailProperty); }
            set { SetValue(LiabilityLedgerDetailProperty, value); }
        }

        /// <summary>
        /// The handler is async void, so an exception thrown by the awaited call is not caught
        /// here. Each click replaces ProgressPanel with a new model before the call starts.
        /// </summary>
        public async void LiabilityLedger_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel = new ProgressControlModel();
            List<LedgerDisplayModel> lstLiabilityLedger = null;
            ProgressPanel.inProgress = true;
            // "MMyyyy" gives a two-digit month followed by a four-digit year. For example, month 4
            // of a year ending in 23 becomes "04" plus the four-digit year.
            var liabilityLedgerResp = await GetLiabilityedgerDetails(GstSession, FromDate.ToString("MMyyyy"),ToDate.ToString("MMyyyy"));
            if (liabilityLedgerResp.IsSuccess)
            {
                lstLiabilityLedger = new List<LedgerDisplayModel>();
                // The extractor appends rows to the list passed in, which is why the list is
                // created just before the call.
                LedgerTools.ExtractLiabilityLedgerDetailFromJson(liabilityLedgerResp.RespObj, lstLiabilityLedger);
            }
            // This assignment runs even on failure, where the list is still null, so rows from an
            // earlier fetch do not stay in the grid.
            LiabilityLedgerDetail = lstLiabilityLedger;
            ProgressPanel.inProgress = false;
            // The outcome is recorded whether the call succeeded or failed.
            ProgressPanel.apiLastAction = liabilityLedgerResp.TxnOutcome;
        }

        /// <summary>
        /// The FromDate and ToDate parameters hide the properties of the same names, so inside this
        /// method they are the already formatted strings. The raw response is returned unchanged.
        /// </summary>
        public async Task<EvviTo.API.TxnRespWithObj<JsonModels.LiabLedgerDetailJson>> GetLiabilityedgerDetails(API.APISession ApiSession, string FromDate, string ToDate)
        {
            var returnLedgerResp = await API.LedgerAPI.GetLiabilityLedgerAsync(ApiSession, FromDate, ToDate);
            return returnLedgerResp;
        }

        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is cast to MenuItem. Any other sender throws, and the catch below
                // absorbs it, so no preview appears.
                MenuItem m = (MenuItem)sender;
                var contextMenu = (ContextMenu)m.Parent;

                // Fresh print settings replace any earlier ones on each preview, so options from a
                // previous run do not carry over.
                sfLedgerDetail.PrintSettings = new PrintSettings();
                sfLedgerDetail.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsInOnePage;
                sfLedgerDetail.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                sfLedgerDetail.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsInOnePage;
                sfLedgerDetail.PrintSettings.PrintPageFooterHeight = 0.5;
                sfLedgerDetail.PrintSettings.CanPrintStackedHeaders = true;
                sfLedgerDetail.PrintSettings.PrintPageMargin = new Thickness(0.25);
                // Space is reserved for the four-row header template built below.
                sfLedgerDetail.PrintSettings.PrintPageHeaderHeight = 100;
                ParserContext context = null;
                string templateString = string.Empty;
                // The header is built as XAML text with GSTIN, TaxPayerName and TradeName escaped
                // and spliced in through string.Format; a brace in the fixed text would break the
                // format.
                templateString = string.Format(@"<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""100""/><ColumnDefinition Width=""Auto""/></Grid.ColumnDefinitions>"
                                             + @"<Grid.RowDefinitions><RowDefinition Height=""Auto""/> <RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/></Grid.RowDefinitions>"
                                             + @"<TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2"" Text=""Liability Ledger Details""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/>"
                                             + @"<TextBlock Grid.Row=""1"" Grid.Column=""0"" Text=""GSTIN: "" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>"
                                             + @"<TextBlock Grid.Row=""1"" Grid.Column=""1"" Text=""{0}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>"
                                             + @"<TextBlock Grid.Row=""2"" Grid.Column=""0"" Text=""Legal Name :"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>"
                                             + @"<TextBlock Grid.Row=""2"" Grid.Column=""1"" Text=""{1}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>"
                                             + @"<TextBlock Grid.Row=""3"" Grid.Column=""0"" Text=""Trade Name""  FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock>"
                                             + @"<TextBlock Grid.Row=""3"" Grid.Column=""1"" Text=""{2}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock></Grid></DataTemplate>",System.Security.SecurityElement.Escape(GSTIN), System.Security.SecurityElement.Escape(TaxPayerName),System.Security.SecurityElement.Escape(TradeName));

                // XamlReader.Load reads from a stream, so the built template text is first turned
                // into bytes.
                MemoryStream templateStream = new MemoryStream(Encoding.ASCII.GetBytes(templateString));
                //Parse the template stored in XAML and get the spacify elements.
                context = new ParserContext();
                // Unprefixed elements such as Grid and TextBlock resolve only because the default
                // namespace is mapped to the WPF presentation namespace. The "x" prefix is mapped
                // as well.
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");

                // Malformed template text throws here, and the empty catch below means no preview
                // is shown.
                DataTemplate temp = (DataTemplate)XamlReader.Load(templateStream, context);
                //Assign the created template to the control.
                sfLedgerDetail.PrintSettings.PrintPageHeaderTemplate = temp;
                sfLedgerDetail.PrintSettings.AllowPrintByDrawing = false;
                sfLedgerDetail.PrintSettings.AllowPrintStyles = true;

                //Print preview with header
                sfLedgerDetail.ShowPrintPreview();
            }
            catch (Exception ex) { }
        }

        public void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            // Without the grid there is nothing to export, so the handler returns before building
            // any options.
            if (sfLedgerDetail == null)
                return;
            try
            {
                ExcelExportingOptions options = new ExcelExportingOptions();
                // All pages are exported, not only the page currently shown.
                options.ExportAllPages = true;
                options.ExportingEventHandler += ExportingHandlr;
                // The two handlers work at different levels. ExportingHandlr styles header cells,
                // and CellExportingHandlr restyles whole record rows after they are written.
                options.CellsExportingEventHandler += CellExportingHandlr;
                options.ExcelVersion = ExcelVersion.Excel2010;
                // Rows come from the grid's current view and go into a new workbook. The first
                // workbook and its first sheet hold the export.
                ExcelEngine engine = sfLedgerDetail.ExportToExcel(sfLedgerDetail.View, options);
                IWorkbook workBook = engine.Excel.Workbooks[0];
                // An auto-filter is placed over the used range of the sheet, covering the headers
                // and all exported rows.
                workBook.Worksheets[0].AutoFilters.FilterRange = workBook.Worksheets[0].UsedRange;
                // FilterIndex is 1-based, so 2 preselects the .xlsx entry.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog { FilterIndex = 2, Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx" };
                // The suggested name joins "LiabilityLedger_", the session GSTIN, "_" and today's
                // date as ddMMyyyy.
                sfd.FileName = "LiabilityLedger_" + GstSession.ApiLoginDetails.GSTIN + '_' + DateTime.Now.ToString("ddMMyyyy");
                if (sfd.ShowDialog() == true)
                {
                    using (Stream stream = sfd.OpenFile())
                    {
                        // The format follows the filter the user left selected: index 1 saves as
                        // .xls, and any other index saves as .xlsx.
                        if (sfd.FilterIndex == 1)
                            workBook.Version = ExcelVersion.Excel97to2003;
                        else
                            workBook.Version = ExcelVersion.Excel2010;
                        // The using block closes the file before the viewer is launched, so the
                        // opening application can read the finished file.
                        workBook.SaveAs(stream);
                    }
                    //Message box confirmation to view the created workbook.
                    if (MessageBox.Show("Do you want to view the workbook?", "Workbook has been created",
                         MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        //Launching the Excel file using the default Application.[MS Excel Or Free ExcelViewer]
                        Process.Start(sfd.FileName);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show("Export to Excel failed: " + ex.Message); }
        }

        /// <summary>
        /// Header cells get a sky-blue background and black text. Setting Handled tells the
        /// exporter to use this style for those cells.
        /// </summary>
        void ExportingHandlr(object sender, GridExcelExportingEventArgs e)
        {
            if (e.CellType == ExportCellType.HeaderCell)
            {
                //Change header cell background
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.Black);

                e.Handled = true;
            }
        }

        /// <summary>
        /// A record row is highlighted yellow with black font when its LedgerDisplayModel.Desc
        /// contains "Balance", matched with case. When Data is not a LedgerDisplayModel or Desc is
        /// null, the ?. chain yields null, the == true test fails, and the row keeps its default
        /// style.
        /// </summary>
        static void CellExportingHandlr(object sender, GridCellExcelExportingEventArgs e)
        {
            if (e.NodeEntry == null)
                return;
            else if (e.NodeEntry is Syncfusion.Data.RecordEntry && ((e.NodeEntry as Syncfusion.Data.RecordEntry).Data as LedgerDisplayModel)?.Desc?.Contains("Balance") == true) // balance row need to alter.
            {
                e.Range.CellStyle.ColorIndex = ExcelKnownColors.Yellow;
                e.Range.CellStyle.Font.Color = ExcelKnownColors.Black;
            }
        }
    }
}
