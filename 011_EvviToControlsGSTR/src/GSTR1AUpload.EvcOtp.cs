/*
 * Requests an EVC OTP for a GSTR-1A filing and, when the session allows automatic OTP handling
 * from a forwarded email, polls for that OTP. The OTP button starts `timOTP` with a 300-tick
 * countdown. Each tick lowers the count and, on every multiple of `TryFetchOTPEverySeconds`,
 * queues `CheckForOTPonCloud` on the dispatcher. A six-character reply stops the timer and fills
 * `EVCOTP`. `OTPFetchInProgress` keeps polls from overlapping. The validate button checks the
 * licence, then saves data, saves status and validates the GSTIN, one after another.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Copy of `GstSession` that the timer ticks and polls read; it is set only after an OTP
        /// request succeeds.
        /// </summary>
        private GSTSession _Session { get; set; }
        /// <summary>
        /// Set when a poll is queued and cleared only when that poll finds no OTP, so it stays set
        /// after a success.
        /// </summary>
        private bool OTPFetchInProgress = false;
        /// <summary>
        /// Taken from the session `TxnID` from index 10 on, so that ID must have at least 10
        /// characters or `Substring` throws.
        /// </summary>
        private string EvcOTPTxnID = "";
        public IList<string> SchemaErrorList { get; set; }
        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no subscribers, the null-conditional call does nothing.
            MonthChanged?.Invoke(sender, e);
        }

        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            // `SignID` must be present before any call goes out, because the OTP request is made
            // for it.
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
                return;
            }
            InProgress = true;
            TxnRespWithRefAck txnRespWithRefAck;
            try
            {
                txnRespWithRefAck = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R1A", SignID);
            }
            catch (Exception ex)
            {
                // Logs the failure, then clears the busy flag that was set above before returning.
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }

            if (txnRespWithRefAck.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";

                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // Unsubscribing before subscribing again keeps a repeated click from attaching
                    // the handler twice, which would run each tick twice and halve the countdown.
                    timOTP.Elapsed -= OTPTimerTick;
                    // Counted in ticks, not in time; the expiry message assumes 300 of them make
                    // five minutes.
                    SecondsElapsed = 300;
                    // The OTP of an earlier request is no longer valid; left in place, the first
                    // poll would take it as fetched and stop the timer. The flag an earlier
                    // success left set would keep every poll from starting.
                    EVCOTP = "";
                    OTPFetchInProgress = false;
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();
                }
            }
            else
                ProgressPanel.apiLastAction = "Failed : Response - " + txnRespWithRefAck.TxnOutcome;

            InProgress = false;
        }
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;

            // Only an exact match with zero stops the timer, so the count must start as a positive
            // number.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }

            tSpan = TimeSpan.FromSeconds(SecondsElapsed);

            // With 15, counting down from 300 gives a first poll at 285 after 15 ticks, then polls
            // at 270, 255 and so on; a last poll also runs at zero, because 0 % 15 is 0.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed % _Session.TryFetchOTPEverySeconds) == 0)
            {
                OTPFetchInProgress = true;
                // Queues the check on the control's dispatcher, so the progress panel and the OTP
                // field are updated on its thread.
                Dispatcher.BeginInvoke(new Action(() => { CheckForOTPonCloud(); }));
            }

        }
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;

            FetchOTPAttempt++;
            string fwdOTP;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                fwdOTP = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                fwdOTP = null;
            }

            // An OTP already held in `EVCOTP`, for example one entered by hand, also counts as
            // fetched and stops polling.
            if ((!(string.IsNullOrEmpty(fwdOTP)) && (fwdOTP.Length == 6)) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                if (!string.IsNullOrEmpty(fwdOTP) && fwdOTP.Length == 6)
                    EVCOTP = fwdOTP;
            }
            else
            {
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(fwdOTP))
                {
                    RespErrPl rsp = null;
                    try
                    {
                        // A reply that is not six characters is read as an error payload; if it is
                        // not JSON, `rsp` stays null and the message shows only the attempt count
                        // and a colon.
                        rsp = JsonConvert.DeserializeObject<RespErrPl>(fwdOTP);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt + Environment.NewLine + rsp?.error?.error_cd + ":" + rsp?.error?.message;
                }
                else
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
            }

            ProgressPanel.inProgress = false;
            InProgress = false;
        }

        private async void btnValidateGSTIN_Click(object sender, RoutedEventArgs e)
        {
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // The licence check is refreshed for the current year before the test, and demo
            // licences are refused.
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }
            // Each step is awaited before the next, so validation runs only after both saves
            // finish.
            await SaveGSTR1AData();
            await SaveReturnStatusData();
            await ValidateGSTIN();
        }

    }
}
