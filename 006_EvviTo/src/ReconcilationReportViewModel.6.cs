using EvviTo.API;
using System;
using System.ComponentModel;
using System.Data;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR-1 Export To Excel        
        /// <summary>
        /// Being async void, any exception thrown after the first await is not observed by the
        /// caller and is raised on the UI synchronization context.
        /// </summary>
        public async void AnnualGSTR1DataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            // The timestamp uses "hh", a 12-hour clock with no AM/PM marker, so exports twelve
            // hours apart within the same day share a file name.
            string GSTR3bFileName = "ERR_BK01(Repot_GSTR1CDN_Log_Detailed Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            // The path is built by plain concatenation, so the ExportDownloadPath resource must
            // already end with a directory separator.
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1CDNData(page.GstNo);
            DataTable dtDetail = await Provider.Assessee.GetAnnualGSTR1CDNDetailData(page.GstNo);
            
            // Both the detailed and the summary sheet are written only when the main table has
            // rows; an empty detail table alone does not stop the export.
            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                var SheetNameArrayDetail = new[] { "Detail" };
                // The detail sheet is laid out from an embedded template resource; 16 and 5 are
                // passed through as given to the helper.
                dBHelper.CreateExceworkbook(dtDetail, null, SheetNameArrayDetail, "EvviTo.XlsxTemplate.ErrorReport_BK01_CDN_Report_Detailed.xlsx", 16, 5);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    // Opens the saved workbook with the program associated with .xlsx files.
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1A Export To Excel        
        public async void AnnualGSTR1ADataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK01(Repot_GSTR1ACDN_Log_Detailed Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1ACDNData(page.GstNo);
            DataTable dtDetail = await Provider.Assessee.GetAnnualGSTR1ACDNDetailData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                var SheetNameArrayDetail = new[] { "Detail" };
                dBHelper.CreateExceworkbook(dtDetail, null, SheetNameArrayDetail, "EvviTo.XlsxTemplate.ErrorReport_BK01A_CDN_Report_Detailed.xlsx", 16, 5);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1 Summary Export To Excel        
        public async void AnnualGSTR1SummaryDataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK02(Repot_GSTR1CDN_Log_Summary Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            // The summary export reads the same table as the detailed export and only omits the
            // detail sheet.
            DataTable dt = await Provider.Assessee.GetAnnualGSTR1CDNData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");

            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-1A Summary Export To Excel        
        public async void AnnualGSTR1ASummaryDataExportToExcel()
        {
            string Currentpath = System.Windows.Application.Current.Resources["ExportDownloadPath"].ToString();
            string GSTR3bFileName = "ERR_BK02(Repot_GSTR1ACDN_Log_Summary Report)_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss");
            string ExcelGSTR3bPath = Currentpath + GSTR3bFileName + ".xlsx";

            DataTable dt = await Provider.Assessee.GetAnnualGSTR1ACDNData(page.GstNo);

            if (dt.Rows.Count > 0)
            {
                EvviToDBHelper dBHelper = new EvviToDBHelper();
                dBHelper.CreateExceworkbook(dt);

                if (dBHelper.ExportToExcel(ExcelGSTR3bPath))
                {
                    System.Diagnostics.Process.Start(ExcelGSTR3bPath);
                }
                else
                    TaxProMessageBox.Show("Something went wrong");
            }
            else
            {
                NoDataMessage();
            }
        }
        #endregion

        #region GSTR-3B Advance Report Export To Excel


        #endregion

    }
}
