/*
 * Exports the SfDataGrid behind a context menu to an .xlsx file the user chooses, and asks the IMS
 * API for the processing status of an upload by its reference ID. The status request builds a
 * fresh IMSReturnStatus from the reply and appends a readable name to the status code when the
 * shared list has one. When the reply carries an error report, it marks those errors in the data
 * source. When no response object comes back, it resets the tab colours. Exceptions in both
 * methods are logged, not rethrown.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;
using EvviTo.JsonModels;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {

        #region Events
        private async void ExportToExcel(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is reached from the clicked MenuItem through its ContextMenu's
                // PlacementTarget, so the handler must sit on a context-menu item placed on an
                // SfDataGrid; otherwise the cast throws and the error is logged.
                var grid = (SfDataGrid)(((System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent).PlacementTarget);

                grid.ExpandAllDetailsView();
                ExcelExportingOptions excelOptions = new ExcelExportingOptions();
                excelOptions.ExcelVersion = ExcelVersion.Excel2007;
                excelOptions.ExportMode = ExportMode.Value;
                excelOptions.ExportStackedHeaders = true;
                excelOptions.ExportMergedCells = true;
                excelOptions.ExportAllPages = true;
                excelOptions.AllowOutlining = true;

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // Cancelling returns before any export is built.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                var excelEngine = grid.ExportToExcel(grid.View, excelOptions);
                // Only the engine's first workbook is saved.
                var workBook = excelEngine.Excel.Workbooks[0];
                workBook.SaveAs(sfd.FileName);
                System.Windows.MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        #region EDIT
        #endregion
        #region Api Call
        private async Task<TxnRespWithObj<IMSReturnStatus>> GetReturnSatus(APISession ApiSession, string GSTIN, IMSReturnStatus RetStatus)
        {
            // If an exception is thrown below, this default is returned unchanged: IsSuccess true,
            // an empty outcome and no RespObj.
            var txtresp = new TxnRespWithObj<IMSReturnStatus>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                var status = new IMSReturnStatus();
                status.ClientId = TaxPayerID;
                status.GSTIN = RetStatus.GSTIN;
                status.FilingPeriod = RetStatus.FilingPeriod;
                status.RefID = RetStatus.RefID;
                // TransID comes from the session's current transaction, not from RetStatus.TransID
                // shown in the progress text.
                status.TransID = GstSession.TxnID;
                var response = await IMSAPI.GetIMSRequestStatusAsync<IMSReturnStatusJson>(ApiSession, GSTIN, RetStatus.RefID, LogUploadDownloadJson);

                // A null response or response object leaves the code empty.
                string ststusCode = response?.RespObj?.status_cd ?? "";

                // A code "X" whose list entry is named "Y" becomes "X-Y"; a code with no entry
                // stays bare.
                var strStatus = (from x in SharedLists.StatusCodeList where x.Code == ststusCode select x.Name).FirstOrDefault();
                if (strStatus != null) ststusCode = ststusCode + "-" + strStatus;
                status.StatusCode = ststusCode;
                status.Remark = response.TxnOutcome;
                if (response.RespObj != null)
                {
                    status.ProcessedCount = response.RespObj.proc_cnt;
                    status.TransTypCode = response.RespObj.transTypCd;
                    if (response.RespObj.error_report != null)
                    {
                        MarkErrorInDataSource(response.RespObj);
                    }
                }
                else
                {
                    SetDefaultTabColor();
                }
                // The success flag and outcome mirror the API response, while RespObj carries the
                // rebuilt status.
                txtresp.IsSuccess = response.IsSuccess;
                txtresp.RespObj = status;
                txtresp.TxnOutcome = response.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return txtresp;
        }
        #endregion
        #region Sub

        #endregion
    }
}
