/*
 * Fetches the latest ITC reversal and RCM closing balances into the bound DataSource as opening
 * balances, saves the ITC reversal opening balance back, recomputes the RCM credit available for
 * claim as text changes, opens advisory documents and merges cells in the summary grid. The Get
 * methods and the save method share the InProgress flag and ProgressPanel.apiLastAction. Each sets
 * InProgress true before its API call and false once the call returns or throws. Button clicks
 * pass blnAuto false, so the outcome appears in the progress panel, while other callers can fetch
 * silently. The four Calculate handlers read the opening balances that the fetches write.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows.Markup;

using EvviTo.Core;
using EvviTo.API;

using Microsoft.Win32;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Security.Principal;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR3BUpload Control 
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {

        private void btnGetItcReversalBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The returned task is not awaited, so the handler returns while the fetch runs,
                // and exceptions after the first await are handled inside GetITCReversalBalance
                // rather than by this catch.
                GetITCReversalBalance(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void SaveITCRecersalOpeningBalance()
        {
            try
            {
                // A Month of "00" skips the save, and returning before InProgress is set leaves
                // the flag untouched.
                if (this.Month == "00")
                    return;

                ProgressPanel.apiLastAction = "";
                InProgress = true;

                JsonModels.Gstr3BSaveOpeningBalanceForCreditReversalAndReclaimedDetailJson jsonOpeningBalance = new JsonModels.Gstr3BSaveOpeningBalanceForCreditReversalAndReclaimedDetailJson();
                // Action "S" is sent with the four opening-balance heads read from DataSource, and
                // a null DataSource or null field posts 0 for that head.
                jsonOpeningBalance.action = "S";
                jsonOpeningBalance.gstin = GSTIN;
                jsonOpeningBalance.opnbal = new JsonModels.Gstr3BBalanceDetail();
                jsonOpeningBalance.opnbal.igst = this.DataSource?.ItcReversalOpeningBalIgst ?? 0;
                jsonOpeningBalance.opnbal.cgst = this.DataSource?.ItcReversalOpeningBalCgst ?? 0;
                jsonOpeningBalance.opnbal.sgst = this.DataSource?.ItcReversalOpeningBalSgst ?? 0;
                jsonOpeningBalance.opnbal.cess = this.DataSource?.ItcReversalOpeningBalCess ?? 0;

                // The signing type, SignID and EVCOTP go with the payload, and the transaction
                // outcome is then copied to the progress panel.
                TxnRespWithRefAck ApiResp = await GSTR3BAPI.SaveOpeningBalanceForCreditReversalAndReclaimedAsync(
                                GstSession, FilingPeriod, jsonOpeningBalance, SignType, SignID, LogUploadDownloadJson, EVCOTP);

                ProgressPanel.apiLastAction = ApiResp.TxnOutcome;

                bool isSuccess = ApiResp.IsSuccess;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // This line is reached after success or a caught exception and clears the busy state
            // set above.
            InProgress = false;
        }

        /// <summary>
        /// Fetches the ITC reversal balance for GSTIN and FilingPeriod and copies its closing
        /// balance into the DataSource opening-balance fields, so those fields hold the latest
        /// closing figures and are the values the save method later posts. When blnAuto is true,
        /// the progress panel is left alone and errors go only to Logger.Error.
        /// </summary>
        private async Task GetITCReversalBalance(bool blnAuto = true)
        {
            try
            {
                if (this.Month == "00" || this.DataSource == null)
                    return;

                // Only user-triggered fetches clear the previous outcome, so an automatic fetch
                // keeps whatever the panel already shows.
                if (!blnAuto)
                    ProgressPanel.apiLastAction = "";

                InProgress = true;

                TxnRespWithObj<JsonModels.Gstr3BGetItcReversalBalanceJson> ApiResp
                            = await GSTR3BAPI.GetITCReversalBalance(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
                if (!blnAuto)
                    ProgressPanel.apiLastAction = ApiResp.TxnOutcome;

                if (ApiResp.IsSuccess && ApiResp.RespObj != null)
                {
                    // Each head falls back to 0 when clsbal or its value is missing, so
                    // clsbal.igst 1200 with no cess sets IGST to 1200 and Cess to 0. A failed call
                    // leaves the existing values as they were.
                    this.DataSource.ItcReversalOpeningBalIgst = ApiResp.RespObj?.clsbal?.igst ?? 0;
                    this.DataSource.ItcReversalOpeningBalCgst = ApiResp.RespObj?.clsbal?.cgst ?? 0;
                    this.DataSource.ItcReversalOpeningBalSgst = ApiResp.RespObj?.clsbal?.sgst ?? 0;
                    this.DataSource.ItcReversalOpeningBalCess = ApiResp.RespObj?.clsbal?.cess ?? 0;
                }
            }
            catch (Exception ex)
            {
                // User-triggered failures are reported through the progress panel, and automatic
                // ones are only logged.
                if (!blnAuto)
                    Logger.DBError(ex, ProgressPanel);
                else
                    Logger.Error(ex);
            }

            InProgress = false;
        }

        private void btnAdvisoryOnReportingITCReversalOpeningBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the advisory document with the system's default handler, and a failure to
                // start it is only logged.
                ProcessStartInfo link = new ProcessStartInfo("https://tutorial.gst.gov.in/downloads/news/itc_pending_ledger.pdf");
                Process.Start(link);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void btnAdvisoryOnRCMOpeningBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessStartInfo link = new ProcessStartInfo("https://www.gst.gov.in/newsandupdates/read/514");
                Process.Start(link);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void btnGetRCMBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Like the ITC reversal button, this starts the fetch without awaiting it, and
                // GetRCMBalance handles its own API errors.
                GetRCMBalance(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Mirrors GetITCReversalBalance for the RCM balance: the returned closing balance becomes
        /// the RCM opening balance, which the Calculate handlers below add to the period's inward
        /// amounts.
        /// </summary>
        private async Task GetRCMBalance(bool blnAuto = true)
        {
            try
            {
                if (this.Month == "00" || this.DataSource == null)
                    return;

                if (!blnAuto)
                    ProgressPanel.apiLastAction = "";

                InProgress = true;

                TxnRespWithObj<JsonModels.Gstr3BGetRCMBalanceJson> ApiResp
                            = await GSTR3BAPI.GetLatestRCMBalance(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
                if (!blnAuto)
                    ProgressPanel.apiLastAction = ApiResp.TxnOutcome;

                if (ApiResp.IsSuccess && ApiResp.RespObj != null)
                {
                    // Missing heads become 0, and a failed call leaves the previous RCM opening
                    // balances in place.
                    this.DataSource.RCMOpeningBalIgst = ApiResp.RespObj?.clsbal?.igst ?? 0;
                    this.DataSource.RCMOpeningBalCgst = ApiResp.RespObj?.clsbal?.cgst ?? 0;
                    this.DataSource.RCMOpeningBalSgst = ApiResp.RespObj?.clsbal?.sgst ?? 0;
                    this.DataSource.RCMOpeningBalCess = ApiResp.RespObj?.clsbal?.cess ?? 0;
                }
            }
            catch (Exception ex)
            {
                if (!blnAuto)
                    Logger.DBError(ex, ProgressPanel);
                else
                    Logger.Error(ex);
            }

            InProgress = false;
        }

        /// <summary>
        /// Runs on each text change and sets the IGST available for claim to the RCM opening
        /// balance plus inward IGST, so 500 opening and 300 inward gives 800. A null term counts as
        /// 0, and nothing is written without a DataSource.
        /// </summary>
        private void CalculateRCMITCAvailableIgstForClaim(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (DataSource != null)
                    DataSource.RCMITCAvailableForClaimIgst = (DataSource?.RCMOpeningBalIgst ?? 0) + (DataSource?.InIGSTAmt ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same sum for CGST: RCMOpeningBalCgst plus InCGSTAmt.
        /// </summary>
        private void CalculateRCMITCAvailableCgstForClaim(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (DataSource != null)
                    DataSource.RCMITCAvailableForClaimCgst = (DataSource?.RCMOpeningBalCgst ?? 0) + (DataSource?.InCGSTAmt ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void CalculateRCMITCAvailableSgstForClaim(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (DataSource != null)
                    DataSource.RCMITCAvailableForClaimSgst = (DataSource?.RCMOpeningBalSgst ?? 0) + (DataSource?.InSGSTAmt ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void CalculateRCMITCAvailableCessForClaim(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Cess pairs the RCM opening cess with InInvCessAmt, unlike the other heads'
                // In…Amt fields.
                if (DataSource != null)
                    DataSource.RCMITCAvailableForClaimCess = (DataSource?.RCMOpeningBalCess ?? 0) + (DataSource?.InInvCessAmt ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        #region Summary
        /// <summary>
        /// Reloads the summary grid, and any error is shown in the progress panel.
        /// </summary>
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Merges cells of the summary grid's first column in pairs of rows, but only while
        /// DownloadDataPresent is true.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent == true)
                {
                    // Index -1 is skipped, leaving those positions unmerged.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                        return;
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {

                            // Covers column 0 from this odd row through the next one, so for row 3
                            // the range is rows 3 to 4. Row 4 then lies inside that merge, which
                            // is why even rows define no range of their own.
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion Summary
}
}
