/*
 * Requests an EVC OTP for the signer and, when the session allows auto OTP from forwarded email,
 * starts a countdown timer that polls a cloud service for the forwarded OTP. The click handler
 * resets the shared state (SecondsElapsed, OTPFetchInProgress, EVCOTP) and starts the timer.
 * OTPTimerTick counts down and periodically queues CheckForOTPonCloud on the UI dispatcher. A
 * six-character reply stops the timer and is stored in EVCOTP. A second handler opens the template
 * download page in Explorer.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using System;
using System.IO.Compression;
using System.Timers;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload: ApiUCBase
    {
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            TxnRespWithRefAck resp;
            try
            {
                resp = await AuthAPI.GetEVCOTPAsync(GstSession, this.GSTIN, "R4X", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (resp.IsSuccess) //Response is OK
            {
                ProgressPanel.apiLastAction = "EVC OTP Receive Succesfully";
                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // Drops the first ten characters of the session TxnID; Substring throws if
                    // TxnID is shorter than ten characters.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // Removing before adding keeps exactly one subscription, so repeated clicks do
                    // not make each tick run the handler more than once.
                    timOTP.Elapsed -= new ElapsedEventHandler(OTPTimerTick);
                    // 300 ticks for the countdown, which OTPTimerTick decrements once per tick.
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += new ElapsedEventHandler(OTPTimerTick);
                    timOTP.Start();
                }
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed";
            }
            InProgress = false;
        }

        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;
            // The tick still runs on to the poll check after stopping, and 0 % 15 is 0, so one
            // last query can fire at zero.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // With TryFetchOTPEverySeconds at 15, queries fire at 285, 270 and so on down to 0,
            // and are skipped while an earlier query is pending. The > 0 check avoids a modulo by
            // zero.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
            {
                OTPFetchInProgress = true;
                // The Elapsed event is raised off the UI thread, so the query is queued on the
                // dispatcher, where it can touch UI-bound properties.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    CheckForOTPonCloud();
                }));
            }
        }

        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            FetchOTPAttempt++;
            string respOtp = null;
            try
            {
                respOtp = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                // A call that throws is handled like an empty reply, so the next poll tries again.
                Logger.Error(ex);
            }
            // Also counts as success if EVCOTP already holds six characters, even when this reply
            // is empty.
            if ((!string.IsNullOrEmpty(respOtp) && respOtp.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                if (!string.IsNullOrEmpty(respOtp) && respOtp.Length == 6)
                    EVCOTP = respOtp;
            }
            else
            {
                // The flag is cleared only on failure, so polling resumes. After a success it
                // stays set and no further queries start.
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(respOtp))
                {
                    RespErrPl response = null;
                    try
                    {
                        // A reply that is not an OTP is read as an error payload. If parsing
                        // fails, response stays null and the status shows an empty code and
                        // message.
                        response = JsonConvert.DeserializeObject<RespErrPl>(respOtp);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt + Environment.NewLine + response?.error?.error_cd + ":" + response?.error?.message;
                }
                else
                {
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }

            }
            ProgressPanel.inProgress = false;
            InProgress = false;
        }

        private void btnDownloadTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered btnDownloadTemplate_Click");             
                // Opens the download page through the shell. Any failure to start the process is
                // only logged.
                System.Diagnostics.Process.Start("explorer.exe", "https://www.gst.gov.in/download/gstr4x");
                Logger.Debug("Exited btnDownloadTemplate_Click");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
