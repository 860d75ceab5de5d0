/*
 * Fetches an API transaction summary for a from–to date range through the same GspAPI call as the
 * daily summary, passing "Monthly" as the period kind, and binds the result to the grid through
 * DataSource. Download_Click validates the from date and then the to date before calling, and
 * reports through ProgressPanel and the InProgress flag from ApiUCBase. Export_Click saves the
 * grid view as a workbook whose header is styled by ExportingHandler. Trying to download before
 * both dates are set makes each later date change rerun the download.
 */
using System;
using System.IO;
using EvviTo.API;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.Common
{
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.UI.Xaml.Grid.Converter;
    using System.Windows.Media;

    public partial class GSPMonthlySummaryAPITxn : ApiUCBase
    {
        /// <summary>
        /// Only a successful call writes this property; its initial value is null, and a failed
        /// call keeps the last result.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(GSPApiTxnLog), typeof(GSPMonthlySummaryAPITxn), new PropertyMetadata(null));

        public GSPApiTxnLog DataSource
        {
            get { return (GSPApiTxnLog)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public GSPMonthlySummaryAPITxn():base()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }
            // The control becomes the data context, so the XAML bindings reach DataSource and
            // ProgressPanel directly.
            this.LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            ProgressPanel = new ProgressControlModel();
        }

        /// <summary>
        /// Becomes true when a date is missing at download time and stays true, so afterwards each
        /// date change triggers a download.
        /// </summary>
        private bool DownloadBtnAlreadyClicked = false;


        private async void Download_Click(object sender, RoutedEventArgs e)
        {
            // Missing dates are reported one at a time, from date first, each opening its own
            // picker.
            if (!dpFromDate.SelectedDate.HasValue)
            {
                DownloadBtnAlreadyClicked = true;
                ProgressPanel.apiLastAction = "Error: Select From Date to Download API Txn Log..";
                dpFromDate.IsDropDownOpen = true;
                return;
            }
            if (!dpToDate.SelectedDate.HasValue)
            {
                DownloadBtnAlreadyClicked = true;
                ProgressPanel.apiLastAction = "Error: Select To Date to Download API Txn Log..";
                dpToDate.IsDropDownOpen = true;
                return;
            }
            try
            {
                InProgress = true;
                ProgressPanel.progressText = "Connecting...";
                // The same summary call as the daily view, told to group by month through its last
                // argument; the date order is not checked here.
                var apiOut = await GspAPI.DownLoadDailySummaryAPITxnLogAsync(GstSession, dpFromDate.SelectedDate.Value, dpToDate.SelectedDate.Value, "Monthly");
                ProgressPanel.apiLastAction = apiOut.TxnOutcome;
                // TxnOutcome is shown even on failure, but DataSource changes only on success.
                if (apiOut.IsSuccess) DataSource = apiOut.RespObj;
            }
            catch (Exception ex)
            {
                ProgressPanel.apiLastAction = ex.Message;
            }
            // Reached on both the success path and the exception path, which clears the busy
            // state.
            InProgress = false;
        }

        /// <summary>
        /// Exports what the grid view currently shows to a workbook, saves it where the user
        /// chooses, and offers to open it. Any error is shown in a message box.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            if (sfAPISummaryTransaction == null) return;
            try
            {

                var excelEngine = sfAPISummaryTransaction.ExportToExcel(sfAPISummaryTransaction.View, new ExcelExportingOptions { ExportingEventHandler = ExportingHandler, ExcelVersion = Syncfusion.XlsIO.ExcelVersion.Excel2010 });
                var workBook = excelEngine.Excel.Workbooks[0];
                // The used range of the first sheet gets filter drop-downs, header row included.
                workBook.Worksheets[0].AutoFilters.FilterRange = workBook.Worksheets[0].UsedRange;
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog()
                {
                    FilterIndex = 2,
                    Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx"
                };
                // The default name is built from the from date alone; with no from date selected,
                // Value throws and the catch reports it.
                sfd.FileName = "ApiTxnLog" + dpFromDate.SelectedDate.Value.ToString("ddMMMyy");
                if (sfd.ShowDialog() == true)
                {
                    using (Stream stream = sfd.OpenFile())
                    {
                        // The filter index alone decides the format: 1 saves .xls, anything else
                        // .xlsx.
                        if (sfd.FilterIndex == 1)
                            workBook.Version = Syncfusion.XlsIO.ExcelVersion.Excel97to2003;
                        else
                            workBook.Version = Syncfusion.XlsIO.ExcelVersion.Excel2010;

                        workBook.SaveAs(stream);
                    }

                    //Message box confirmation to view the created workbook.
                    if (MessageBox.Show("Do you want to view the workbook?", "Workbook has been created", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        //Launching the Excel file using the default Application.[MS Excel Or Free ExcelViewer]
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show("Export to Excel failed: " + ex.Message); }
        }

        /// <summary>
        /// Header cells alone get the sky-blue fill and black text, with Handled set so the
        /// exporter uses this style.
        /// </summary>
        void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            if (e.CellType == ExportCellType.HeaderCell)
            {
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.SkyBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.Black);
                e.Handled = true;
            }

        }


        /// <summary>
        /// Any date change blanks the status text; after an attempt with a missing date it also
        /// restarts the download with null arguments, which are unused.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            base.ProgressPanel.apiLastAction = "";
            if (DownloadBtnAlreadyClicked)
            {
                Download_Click(null, null);
            }
        }
    }
}
