/*
 * Downloads the API transaction log for one chosen date through GspAPI into DataSource, which the
 * XAML binds to, and exports the grid that shows it to an Excel file. Download_Click reports its
 * progress and outcome through ProgressPanel and InProgress, which come from ApiUCBase.
 * Export_Click builds a workbook from the grid view and uses ExportingHandler to style the header.
 * Once a download has been tried without a date, every later date change starts the download
 * again.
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

    public partial class GSPDailyAPITxn : ApiUCBase
    {
        /// <summary>
        /// Starts as null and is replaced only on a successful download, so a failed call leaves
        /// the earlier log on screen.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(GSPApiTxnLog), typeof(GSPDailyAPITxn), new PropertyMetadata(null));

        public GSPApiTxnLog DataSource
        {
            get { return (GSPApiTxnLog)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public GSPDailyAPITxn()
            : base()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }
            // Bindings under LayoutRoot then resolve against this control's own properties.
            this.LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            ProgressPanel = new ProgressControlModel();
        }

        /// <summary>
        /// Set only when a download is tried without a date and never cleared, so from then on
        /// dpDate_SelectedDateChanged downloads on every change.
        /// </summary>
        private bool DownloadBtnAlreadyClicked = false;


        private async void Download_Click(object sender, RoutedEventArgs e)
        {
            // With no date, the picker opens and the attempt is remembered, so picking a date
            // finishes it.
            if (!dpDate.SelectedDate.HasValue)
            {
                DownloadBtnAlreadyClicked = true;
                ProgressPanel.apiLastAction = "Error: Select Date to Download API Txn Log..";
                dpDate.IsDropDownOpen = true;
                return;
            }
            try
            {
                InProgress = true;
                ProgressPanel.progressText = "Connecting...";
                var apiOut = await GspAPI.DownLoadDailyAPITxnLogAsync(GstSession, dpDate.SelectedDate.Value);
                ProgressPanel.apiLastAction = apiOut.TxnOutcome;
                if (apiOut.IsSuccess) DataSource = apiOut.RespObj;
            }
            catch (Exception ex)
            {
                ProgressPanel.apiLastAction = ex.Message;
            }
            // Runs after success and after a caught exception alike, so the busy state is always
            // cleared.
            InProgress = false;
        }

        /// <summary>
        /// Exports the grid view to a workbook, saves it to the chosen file, and offers to open it.
        /// Errors are shown in a message box.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            if (sfDailyAPITransaction == null) return;
            try
            {

                var excelEngine = sfDailyAPITransaction.ExportToExcel(sfDailyAPITransaction.View, new ExcelExportingOptions { ExportingEventHandler = ExportingHandler, ExcelVersion = Syncfusion.XlsIO.ExcelVersion.Excel2010 });
                var workBook = excelEngine.Excel.Workbooks[0];
                // Adds filter drop-downs over every populated cell of the first sheet, header row
                // included.
                workBook.Worksheets[0].AutoFilters.FilterRange = workBook.Worksheets[0].UsedRange;
                // FilterIndex counts from 1, so 2 preselects the .xlsx entry.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog()
                {
                    FilterIndex = 2,
                    Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2010 Files(*.xlsx)|*.xlsx"
                };
                // If no date is selected, Value throws, and the catch below shows that message
                // instead of a dialog.
                sfd.FileName = "ApiTxnLog" + dpDate.SelectedDate.Value.ToString("ddMMMyy");
                if (sfd.ShowDialog() == true)
                {
                    using (Stream stream = sfd.OpenFile())
                    {
                        // The format is chosen by the filter index alone, so index 1 writes .xls
                        // whatever name was typed.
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
        /// Only header cells get the sky-blue fill with black text; Handled is set so the exporter
        /// applies this style, and other cells keep the default.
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
        /// Clears the last message on any change and reruns Download_Click, which ignores its
        /// arguments, if a dateless attempt was made earlier.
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
