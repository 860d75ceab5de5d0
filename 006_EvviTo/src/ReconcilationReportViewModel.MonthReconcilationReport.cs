/*
 * Builds a reconciliation Excel workbook for a single filing period and lets the user save it. A
 * chain of guards runs first: connectivity, company details, a selected period, and GSTR 1 and
 * GSTR 2b data already loaded for that period. Each failed guard shows a message and stops. Only
 * when all pass is IsDownloading set, the workbook built by ExcelReportHelpers and a save dialog
 * shown. RatingViewModel.IsLoading is switched on only while the workbook is being built.
 */
namespace EvviTo
{
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using EvviTo.Core;
    using static EvviTo.Core.SharedModel;
    using EvviTo.Utility;

    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        private async void Generate_ReconcilationReport(string FilingPeriod)
        {
            List<string> FilingPeriodList = new List<string>();
            List<string> FilingPeriodCollection = new List<string>();
            // Guard order matters: a missing period is reported only after the connectivity and
            // company-detail checks have passed.
            if (!utility.CheckInternetData5())
            {
                return;
            }
            if (ApiCommonData.objCompanyDetails == null)
            {
                System.Windows.MessageBox.Show("Company details not available.");
                return;
            }
            if (FilingPeriod == null)
            {
                System.Windows.MessageBox.Show("Please select Filing month ");
                return;
            }
            // Worked example: with ExcelFilesPath "C:\Data" this gives "C:\Data\Reconcilation\",
            // and the later append of "Reconcilation" yields the folder
            // "C:\Data\Reconcilation\Reconcilation".
            string SaveExcelFilePath = string.Concat(ConfigurationService.Instance.StarupSettings.CompanyDetails.ExcelFilesPath, "\\", "Reconcilation\\");
            string strFilingPeriod = FilingPeriod;

            // GSTR 1 rows are matched on FilingPeriod, while GSTR 2b rows are matched on
            // BillingPeriod, both against the same period string.
            bool blnGetGstr1Data = ApiCommonData.objList_Gstr1.Any(x => x.FilingPeriod == strFilingPeriod);
            if (blnGetGstr1Data == false)
            {
                System.Windows.MessageBox.Show($"Please download GSTR 1 data for selected month - {strFilingPeriod} ");
                return;
            }

            bool blnGetgstr2bDataRecon = ApiCommonData_Gstr2b_Dashboard.objList_Gstr2b.Any(x => x.BillingPeriod == strFilingPeriod);
            if (blnGetgstr2bDataRecon == false)
            {
                System.Windows.MessageBox.Show($"Please download GSTR 2b data for selected month - {strFilingPeriod} ");
                return;
            }

            // Set only after every guard passes, so the early returns leave IsDownloading
            // unchanged.
            this.IsDownloading = true;
            try
            {
                FilingPeriodList.Clear();
                // The report helper takes a list, so the single selected period is wrapped as a
                // one-item list.
                FilingPeriodList.Add(FilingPeriod);
                
                FilingPeriodCollection = FilingPeriodList;

                // The engine is disposed when this block ends, after any save has finished writing
                // the workbook.
                using (var _excelEngine = new ExcelEngine())
                {
                    RatingViewModel.IsLoading = true;

                    TrackUserAction("Generate Reconcilation Report, " + strFilingPeriod);
                    IWorkbook workbook = await ExcelReportHelpers.ReconcilationReport9(FilingPeriodList, SaveExcelFilePath, _excelEngine);

                    // Cleared before the dialog opens, so the loading indicator is off while the
                    // user picks a file.
                    RatingViewModel.IsLoading = false;

                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.FileName = "Reconcilation_Report";

                    if (!Directory.Exists(SaveExcelFilePath + "Reconcilation"))
                    {
                        Directory.CreateDirectory(SaveExcelFilePath + "Reconcilation");
                    }

                    sfd.InitialDirectory = SaveExcelFilePath + "Reconcilation";

                    sfd.Filter = "Excel Files|*.xlsx*;";
                    // The file is written and the rating updated only when the user confirms the
                    // dialog; cancelling writes nothing.
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        ExcelReportHelpers.WriteExcel(workbook, sfd.FileName);
                        RatingViewModel.Instance.UpdateRating();
                    }
                }
            }
            catch (Exception ex)
            {
                RatingViewModel.IsLoading = false;
                LogHelper.LogError("Error in Generate Reconcilation Report: " + ex.Message, ex);
                utility.ShowMessage("Something went wrong. Please check the log file.", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            // Reached after success, cancellation or a handled exception, so the downloading flag
            // is always released once it has been set.
            this.IsDownloading = false;
        }

     
    }
}
