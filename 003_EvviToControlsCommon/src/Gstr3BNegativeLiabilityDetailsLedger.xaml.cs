/*
 * Fetches a GSTR-3B negative liability ledger for a chosen date range, shows it in a Syncfusion
 * data grid, and lets the user print-preview it or export it to Excel. The fetch button checks
 * both bound dates and calls the ledger API through the control's GST session. It flattens the
 * JSON reply into ledger items and stores them in a dependency property on the control, which is
 * the layout's data context. The grid's context-menu handlers find the grid through the menu's
 * placement target. They then either build a XAML page header from taxpayer details and open a
 * print preview, or export every row to an .xlsx file the user picks. Two export handlers colour
 * stacked header cells and ledger rows whose description mentions a balance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Licensing;
using Syncfusion.Data;
using MenuItem = System.Windows.Controls.MenuItem;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.Common
{
    public partial class Gstr3BNegativeLiabilityDetailsLedger : ApiUCBase
    {
        public Gstr3BNegativeLiabilityDetailsLedger()
        {
            InitializeComponent();
            try
            {
                // Any exception from licence registration is ignored, so construction continues
                // and the pickers and session below are still set up.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }

            // Bindings inside the layout resolve against this control, so FromDate, ToDate and the
            // ledger list are read from the dependency properties declared below.
            Gstr3BNegativeLiabilityDetailsLayout.DataContext = this;
            // One session is created per control and is passed to every fetch made by the button
            // handler.
            GstSession = new GSTSession(this, true, true);
            // Both pickers black out the same fixed range, so neither the start nor the end date
            // can be picked inside it.
            dtStartDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 08, 31)));
            dtEndDate.BlackoutDates.Add(new CalendarDateRange(new DateTime(1990, 1, 1), new DateTime(2023, 08, 31)));
        }
        #region Dependency property        
        /// <summary>
        /// Holds the items from the last fetch: null before any fetch and after a failed one.
        /// </summary>
        public List<Gstr3BNegativeLiabilityLedgerItem> Gstr3BNegativeLiabilityLedgerData
        {
            get { return (List<Gstr3BNegativeLiabilityLedgerItem>)GetValue(Gstr3BNegativeLiabilityLedgerDataProperty); }
            set { SetValue(Gstr3BNegativeLiabilityLedgerDataProperty, value); }
        }
        public static readonly DependencyProperty Gstr3BNegativeLiabilityLedgerDataProperty = DependencyProperty.Register("Gstr3BNegativeLiabilityLedgerData", typeof(List<Gstr3BNegativeLiabilityLedgerItem>), typeof(Gstr3BNegativeLiabilityDetailsLedger), new PropertyMetadata(null));
        public DateTime FromDate
        {
            get { return (DateTime)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }
        /// <summary>
        /// The empty metadata leaves the default at default(DateTime), which the click handler
        /// treats as "no date picked".
        /// </summary>
        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register("FromDate", typeof(DateTime), typeof(Gstr3BNegativeLiabilityDetailsLedger), new PropertyMetadata());

        public DateTime ToDate
        {
            get { return (DateTime)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }

        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime), typeof(Gstr3BNegativeLiabilityDetailsLedger), new PropertyMetadata());
        #endregion Dependency property

        private async void btnGstr3BNegativeLiabilityLedger_Click(object sender, RoutedEventArgs e)
        {
            // A fresh progress model on each click replaces any message or busy state left by the
            // previous click.
            ProgressPanel = new ProgressControlModel();

            // A date still at default(DateTime) means its picker was never set, so the request is
            // not sent.
            if (FromDate == new DateTime() || ToDate == new DateTime())
            {
                ProgressPanel.apiLastAction = "Please enter correct date";
                return;
            }

            List<Gstr3BNegativeLiabilityLedgerItem> lstGstr3BNegativeLiabilityLedger = null;


            // The busy flag is raised only after validation, so a rejected click never shows
            // progress.
            ProgressPanel.inProgress = true;

            //get negative liability ledger
            var Gstr3BNegativeLiabilityLedger = await GetGstr3BNegativeLiabilityDetailLedger(GstSession, FromDate, ToDate);
            // On failure the list stays null and nothing is parsed from the response object.
            if (Gstr3BNegativeLiabilityLedger.IsSuccess)
            {
                lstGstr3BNegativeLiabilityLedger = new List<Gstr3BNegativeLiabilityLedgerItem>();
                LedgerTools.ExtractGstr3BNegativeLiabilityLedgerFromJson(Gstr3BNegativeLiabilityLedger.RespObj, lstGstr3BNegativeLiabilityLedger);
            }
            // This runs on both paths, so a failed fetch replaces previously shown rows with null
            // rather than leaving stale data.
            Gstr3BNegativeLiabilityLedgerData = lstGstr3BNegativeLiabilityLedger;

            ProgressPanel.inProgress = false;
            // The outcome text from the API reply is shown whether the call succeeded or failed.
            ProgressPanel.apiLastAction = Gstr3BNegativeLiabilityLedger.TxnOutcome;
        }

        /// <summary>
        /// The parameters shadow the FromDate and ToDate properties, so callers can query any
        /// range. Both dates are sent as day-month-year text with a four-digit year.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr3BNegativeLiabilityDetailJson>> GetGstr3BNegativeLiabilityDetailLedger(APISession ApiSession, DateTime FromDate, DateTime ToDate)
        {
            return await LedgerAPI.GetGstr3BNegativeLiabilityDetailsAsync(ApiSession, FromDate.ToString("dd-MM-yyyy"), ToDate.ToString("dd-MM-yyyy"));
        }

        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The short delay returns control to the dispatcher before the preview work
                // starts.
                await Task.Delay(10);
                SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                // The menu item is passed on as sender so the static method can locate the grid
                // itself. The heading formats dates with abbreviated month names.
                CallOnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs
                {
                    ReportHeading = ($"NegativeLiability Details of GSTR-3B Statement from {FromDate.ToString("dd-MMM-yyyy")} To {ToDate.ToString("dd-MMM-yyyy")}"),
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName,
                });
            }
            catch
            { }
        }
        /// <summary>
        /// Static, so it depends only on its arguments. The sender must be a MenuItem whose parent
        /// ContextMenu is placed on an SfDataGrid; otherwise a null reference is dereferenced.
        /// </summary>
        public static async void CallOnPreviewSheetClick(object sender, ReportHeaderDetailsEventArgs e)
        {
            await Task.Delay(10);
            SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
            dataGrid.PrintSettings.AllowColumnWidthFitToPrintPage = false;
            dataGrid.PrintSettings.AllowPrintByDrawing = true;
            dataGrid.PrintSettings.AllowPrintStyles = true;
            dataGrid.PrintSettings.CanPrintStackedHeaders = true;
            // Landscape orientation plus fit-all-columns scaling puts every column across one page
            // width instead of splitting columns over pages.
            dataGrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
            dataGrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
            dataGrid.PrintSettings.PrintPageFooterHeight = 0.5;
            dataGrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
            // With null arguments no header template is set, and the grid prints with its own
            // header settings.
            if (e != null)
            {
                dataGrid.PrintSettings.PrintPageHeaderHeight = 100;


                ParserContext context = null;

                string strHeader = String.Empty;
                // Header values are escaped before they are interpolated into XAML text, so a name
                // containing a quote, ampersand or angle bracket cannot break the parse.
                strHeader = $@"<DataTemplate><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""100""/><ColumnDefinition Width=""Auto""/></Grid.ColumnDefinitions><Grid.RowDefinitions><RowDefinition Height=""Auto""/> <RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/><RowDefinition Height=""Auto""/></Grid.RowDefinitions><TextBlock Grid.Row=""0"" Grid.Column=""0"" Grid.ColumnSpan=""2"" Text=""{System.Security.SecurityElement.Escape(e.ReportHeading)}""  FontSize=""18""  FontWeight=""Bold""   HorizontalAlignment=""Center""/><TextBlock Grid.Row=""1"" Grid.Column=""0"" Text=""GSTIN: "" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""1"" Grid.Column=""1"" Text=""{System.Security.SecurityElement.Escape(e.GSTIN)}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""0"" Text=""Legal Name :"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""2"" Grid.Column=""1"" Text=""{System.Security.SecurityElement.Escape(e.TaxpayerName)}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""0"" Text=""Trade Name""  FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock><TextBlock Grid.Row=""3"" Grid.Column=""1"" Text=""{System.Security.SecurityElement.Escape(e.TradeName)}"" FontSize=""14""  FontWeight=""Bold""  HorizontalAlignment=""Left""></TextBlock></Grid></DataTemplate>";
                // ASCII encoding replaces any non-ASCII character in the heading or names with '?'
                // before parsing.
                var mStream = new MemoryStream(Encoding.ASCII.GetBytes(strHeader));

                // The template text declares no xmlns, so the parser context supplies the default
                // WPF presentation namespace and the x prefix.
                context = new ParserContext();
                context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                // XamlReader.Load throws if the assembled text is not well-formed XAML, and no
                // header is applied in that case.
                DataTemplate template = (DataTemplate)XamlReader.Load(mStream, context);
                dataGrid.PrintSettings.PrintPageHeaderTemplate = template;
            }
            dataGrid.ShowPrintPreview();
        }

        public async void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is found the same way as for print preview, so this handler works for
                // whichever grid opened the menu.
                SfDataGrid dataGrid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;

                // Details views are expanded first so nested rows are present when outlining
                // exports them.
                dataGrid.ExpandAllDetailsView();

                //Initialize the excel exporting options
                ExcelExportingOptions excelExportingOptions = new ExcelExportingOptions();

                //Exporting as .xlsx file
                excelExportingOptions.ExcelVersion = ExcelVersion.Excel2007;

                //Export the cell values
                excelExportingOptions.ExportMode = ExportMode.Value;

                //Gets the value which indicates whether stacked headers need to be exported
                excelExportingOptions.ExportStackedHeaders = true;

                //Gets a value indicating whether merged cell should be exported in the Excel file
                excelExportingOptions.ExportMergedCells = true;

                //Export all the pages at once
                excelExportingOptions.ExportAllPages = true;

                //Export the nested grids at once
                excelExportingOptions.AllowOutlining = true;

                SaveFileDialog saveFileDialogLedger = new SaveFileDialog();
                saveFileDialogLedger.Filter = "Excel Files (*.xlsx)|*.xlsx";

                // Cancelling the dialog returns before anything is exported, so no workbook is
                // created and no message is shown.
                if (saveFileDialogLedger.ShowDialog() == DialogResult.Cancel)
                    return;

                //Exporting
                ExcelEngine excelEngine = dataGrid.ExportToExcel(dataGrid.View, excelExportingOptions);

                //Get the workbook instance
                IWorkbook excelWorkBook = excelEngine.Excel.Workbooks[0];

                //Save the workbook to the selected file
                excelWorkBook.SaveAs(saveFileDialogLedger.FileName);

                // The success message appears only when SaveAs returns; any exception shows a
                // failure message instead.
                MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            { MessageBox.Show("Export to Excel failed: " + ex.Message); }
        }
        /// <summary>
        /// Only stacked header cells are restyled, with a sky-blue background and black text.
        /// Marking them handled tells the exporter this style was applied. Every other cell type
        /// keeps the exporter's default style.
        /// </summary>
        private void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            if (e.CellType == ExportCellType.StackedHeaderCell)
            {
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.Black);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Static, so it can be attached to any grid's exporter. Cells without a node entry are
        /// left with their default style.
        /// </summary>
        private static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            //Apply cell style
            if (e.NodeEntry == null) return;
            // A row is darkened only if its data is a ledger item whose Description contains
            // "Balance", matched case-sensitively. For example, "Closing Balance" matches but
            // "closing balance" does not. A null description gives null, which is not true, so the
            // row is skipped.
            if (e.NodeEntry is RecordEntry && ((e.NodeEntry as RecordEntry).Data as Gstr3BNegativeLiabilityLedgerItem)?.Description?.Contains("Balance") == true)
            {
                e.Range.CellStyle.ColorIndex = ExcelKnownColors.Grey_80_percent;
                e.Range.CellStyle.Font.Color = ExcelKnownColors.White;
            }
        }
    }
}
