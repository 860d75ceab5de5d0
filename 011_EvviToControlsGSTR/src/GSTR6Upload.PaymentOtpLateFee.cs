/*
 * Runs the GSTR-6 payment, OTP, late fee, ITC and notice actions of this control: button handlers
 * call async API methods, report through ProgressPanel.apiLastAction and hold InProgress while
 * they work. EVC OTP retrieval is timer-driven. btnGetEVCOTP_Click arms timOTP with a 300-second
 * countdown, OTPTimerTick counts it down and queues CheckForOTPonCloud at each poll interval, and
 * OTPFetchInProgress keeps those fetches from overlapping. The late fee download replaces the
 * stored "Download Data" row for the taxpayer and period before saving.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        private async void btnPayLiability_Click(object sender, RoutedEventArgs e)
        {
            // A null ReturnStatus counts as not filed, so the action goes ahead.
            if (ReturnStatus?.Contains("Return Filed") == true)
            {
                MessageBox.Show("You can not do this action as Return is already Filed.");
                return;
            }
            
            try
            {
                MessageBoxResult msg = MessageBox.Show("Once offset, no modification will be allowed to done in return as it will get freeze. "
                    + Environment.NewLine
                    + "This will now offset liabilities as per the amount in Payment of Tax against liability ids. In case liability balance even after offset liability then TaxPayer needs to check Get Liability again. Do you want to continue?", "Offset Liability", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msg == MessageBoxResult.Yes)
                {
                    // Data is saved before the upload and again after a successful one, each save
                    // wrapped in SaveDataBegin and SaveDataCompleted. On failure, apiLastAction
                    // keeps the outcome set just above.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR6Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                   
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod, true);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    if (txnResp.IsSuccess)
                    {
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    }

                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // The catch does not return, so InProgress is cleared after an exception as well as
            // after success.
            InProgress = false;
        }
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            // An empty SignID stops the request before any API call is made.
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
                return;
            }
            InProgress = true;
            TxnRespWithRefAck txnResp;
            try
            {
                txnResp = await EvviTo.API.AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R6", SignID);
            }
            catch (Exception ex)
            {
                // InProgress is reset here because this early return skips the reset at the end of
                // the method.
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (txnResp.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                _Session = GstSession;
                // With SecondsElapsed at 300 and this 15, a fetch falls due at 285, 270 and so on
                // down to 0. That gives twenty checks, minus any skipped while one is still
                // running.
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // Substring(10) keeps TxnID from its eleventh character on, so TxnID needs at
                    // least 10 characters.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    // Removing the handler before adding it keeps exactly one OTPTimerTick
                    // attached, even after repeated OTP requests.
                    timOTP.Elapsed -= OTPTimerTick;
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();
                }
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed : Response - " + txnResp.TxnOutcome;

            }
            InProgress = false;
        }
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;
            // Stopping the timer does not end this tick, so the modulo check below still runs at 0
            // and makes one last fetch.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = $"Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);

            if (
                _Session.TryFetchOTPEverySeconds > 0
                && !OTPFetchInProgress
                && ((SecondsElapsed % _Session.TryFetchOTPEverySeconds) == 0)
                )
            {
                // The flag is set before queuing, so later ticks don't queue another fetch while
                // this one waits or runs. CheckForOTPonCloud clears it only on failure.
                OTPFetchInProgress = true;

                // BeginInvoke runs the fetch on the Dispatcher, where it updates ProgressPanel and
                // the control's state.
                Dispatcher.BeginInvoke(() => CheckForOTPonCloud());
            }
        }
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            FetchOTPAttempt++;

            string OTPRespJson;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                OTPRespJson = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                OTPRespJson = null;
            }
            // Success means the reply is exactly six characters, or EVCOTP already holds six
            // characters. In the second case EVCOTP is kept and only the timer stops.
            if ((!string.IsNullOrEmpty(OTPRespJson) && OTPRespJson.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = $"OTP Fetched Successfully";
                timOTP.Stop();

                // OTPFetchInProgress is left set on success, so no further fetch starts until a
                // new OTP request clears it.
                if (!string.IsNullOrEmpty(OTPRespJson) && OTPRespJson.Length == 6)
                    EVCOTP = OTPRespJson;
            }
            else
            {
                OTPFetchInProgress = false;
                // A non-empty reply of any other length is read as an error object. If parsing
                // fails, Resp stays null and the message shows only ":" after the attempt count.
                if (!string.IsNullOrEmpty(OTPRespJson))
                {
                    RespErrPl Resp = null;
                    try
                    {
                        Resp = JsonConvert.DeserializeObject<RespErrPl>(OTPRespJson);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = $"Fetch OTP from eMail attempt: {FetchOTPAttempt}{Environment.NewLine}{Resp?.error?.error_cd}:{Resp?.error?.message}";
                }
                else
                {
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }
            ProgressPanel.inProgress = false;
            InProgress = false;

        }


        private async void btnGetLateFee_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                MessageBoxResult msg = MessageBox.Show("This will download the late fee. Do you want to continue?", "Get Late Fee", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msg == MessageBoxResult.No)
                {
                    return;
                }
                ProgressPanel.apiLastAction = "";

                InProgress = true;
                // The download runs even if a return is filed; only the user's answer above can
                // cancel it.
                TxnRespWithObj<EvviTo.Core.Gstr6> DownStatus = await GetGstr6LateFeeDataAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = DownStatus.TxnOutcome;
                if (DownStatus.IsSuccess)
                {
                    // ViewMode is set to "Download Data" before the event fires and the row is
                    // saved, replacing the value set in GetGstr6LateFeeDataAsync.
                    DownStatus.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, DownStatus);

                    DataSource = DownStatus.RespObj;
                    ProgressPanel.apiLastAction = DownStatus.TxnOutcome;
                    if (DownStatus.RespObj != null)
                    {
                        // The stored row for this client, period and "Download Data" view mode is
                        // removed and the new object marked Added. SaveGSTR6Data then leaves one
                        // such row in place of the old one.
                        var delRecord = DatabaseContext.dbGstr6.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (delRecord != null)
                        {
                            DatabaseContext.dbGstr6.Remove(delRecord);
                        }
                        DataSource = DownStatus.RespObj;
                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(this, null);

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds a Gstr6 stamped with period, GSTIN and TaxPayerID, requests the "LATEFEE"
        /// schedule and fills the object through GSTR6Tools.ExtractLateFeeFromJson. On an API
        /// failure, TxnOutcome carries the API's message. On an exception, the result keeps
        /// IsSuccess false and an empty TxnOutcome.
        /// </summary>
        public async Task<TxnRespWithObj<EvviTo.Core.Gstr6>> GetGstr6LateFeeDataAsync(
            APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<EvviTo.Core.Gstr6> allTxnResp = new TxnRespWithObj<EvviTo.Core.Gstr6>()
            {
                IsSuccess = false,
                TxnOutcome = ""
            };

            try
            {
                EvviTo.Core.Gstr6 dsGetGstr6 = new EvviTo.Core.Gstr6();
                dsGetGstr6.FilingPeriod = ReturnPeriod;
                dsGetGstr6.GSTIN = GSTIN;
                dsGetGstr6.ClientId = TaxPayerID;
                dsGetGstr6.ViewMode = "DownLoad Data";
                ProgressPanel.progressText = $"Requesting Late FeeData...";
                var dnou = await GSTR6API.GetGstr6LateFeeScheduleAsync(ApiSession,
                    "LATEFEE", "Get Late Fee",
                        GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                if (dnou.IsSuccess)
                {
                    GSTR6Tools.ExtractLateFeeFromJson(dnou.RespObj, dsGetGstr6);
                    
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr6;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                    allTxnResp.TxnOutcome = dnou.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }

        private async void btnGenerateITC_Click(object sender, RoutedEventArgs e)
        {
            var jGSTR = new EvviTo.API.GenerateITCJson();
            jGSTR.gstin = GSTIN;
            // The payload takes its period from DataSource, while the call below is given
            // FilingPeriod.
            jGSTR.ret_period = DataSource.FilingPeriod;
            
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Communicating with server to Generate ITC (Calculate R6) ...";
            // The short delay lets the progress text render before the server call starts.
            await Task.Delay(100);

            TxnResp OP = new TxnResp() { IsSuccess = false, TxnOutcome = "" };
            var Rp = await GSTR6API.CalculateGstr6ToGenerateITC(GstSession, FilingPeriod, jGSTR, LogUploadDownloadJson);
            // The placeholder response is replaced by the API result; only its TxnOutcome reaches
            // the panel.
            OP = Rp;
            ProgressPanel.apiLastAction = OP.TxnOutcome;
            ProgressPanel.inProgress = false;
        }

        private async void btnSaveCrossITC_Click(object sender, RoutedEventArgs e)
        {
            var jGSTR = new EvviTo.JsonModels.Gstr6SaveCrossItcDetailsJson();
            jGSTR.gstin = GSTIN;
            // The cross-ITC payload carries only GSTIN and the filing period, under the field name
            // fp.
            jGSTR.fp = DataSource.FilingPeriod;
            
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Communicating with server to Generate ITC (Calculate R6) ...";
            await Task.Delay(100);

            TxnResp OP = new TxnResp() { IsSuccess = false, TxnOutcome = "" };
            var Rp = await GSTR6API.SaveCrossITCDetailsAsync(GstSession, FilingPeriod, jGSTR, LogUploadDownloadJson);
            OP = Rp;
            ProgressPanel.apiLastAction = OP.TxnOutcome;
            ProgressPanel.inProgress = false;
        }

        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month code "00" is the All entry, which has no single period to report.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }

                // An empty ReturnAckNo means no ARN exists to quote, so no message is sent.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                var MonthName = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                // FilingPeriod.Substring(2) drops the first two characters, so "042024" becomes
                // "2024" after the month name.
                var msgToSend = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-6 for {MonthName}-{FilingPeriod.Substring(2)} has been filed on {ReturnDate} with ARN {ReturnAckNo} ";
                // Only text is sent; base64data is left empty, and nothing happens if no handler
                // is attached.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs() { base64data = "", WhatsAppMsgText = msgToSend });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
