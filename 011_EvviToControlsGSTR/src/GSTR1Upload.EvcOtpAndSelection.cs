/*
 * Requests an EVC OTP for the R1 return, optionally polls for the forwarded OTP, and runs the
 * GSTIN validation steps, alongside simple selection handlers. btnGetEVCOTP_Click sends the OTP
 * request. When the session allows auto OTP auth with email forwarding, it restarts a countdown of
 * 300 on timOTP. OTPTimerTick decrements SecondsElapsed on each Elapsed event and, at multiples of
 * the session's fetch interval, queues CheckForOTPonCloud on the Dispatcher. CheckForOTPonCloud
 * stops the timer once a six-character OTP is present; otherwise it clears OTPFetchInProgress so a
 * later tick can retry.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls;
using Shared = EvviTo.Core.Shared;
using System.Xml.Schema;
using EvviTo.Controls.Common;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Forwards the event unchanged to any MonthChanged subscribers; nothing else happens here.
        /// </summary>
        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MonthChanged != null)
                MonthChanged(sender, e);

            return;
        }

        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            return;
        }

        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            // The request needs the authorised person's PAN in SignID, so nothing is sent and
            // InProgress is not touched when it is empty.
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
                return;
            }
            InProgress = true;
            TxnRespWithRefAck sentRes;
            try
            {
                // If the call throws, the error is logged to the progress panel and the busy flag
                // is reset before leaving, since there is no response to inspect.
                sentRes = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R1", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (sentRes.IsSuccess) { 
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;

                if (_Session.EnableAutoOTPAuth  && _Session.IsOTPEmailForwarded)
                {
                    // The transaction ID used for polling is TxnID from its eleventh character on,
                    // so TxnID must have at least ten characters here.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is detached before it is attached and the countdown restarts, so a
                    // repeated request leaves one subscription and a full five-minute window. The
                    // fetch flag and the OTP of an earlier request are cleared, so the polls fetch
                    // the new OTP.
                    timOTP.Elapsed -= new System.Timers.ElapsedEventHandler(OTPTimerTick);
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += new System.Timers.ElapsedEventHandler(OTPTimerTick);
                    timOTP.Start();
                }
            }
            else
            {
                ProgressPanel.apiLastAction =  "Failed : Response - " + sentRes.TxnOutcome ;
            }
            InProgress = false;
        }

        private void OTPTimerTick(object sender, EventArgs e)
        {
            // With the counter starting at 300 and an interval of 15, fetches fire at 285, 270 and
            // so on down to 0; the first tick gives 299, which does not divide evenly.
            SecondsElapsed--;
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // The positive-interval check keeps the modulo from dividing by zero, and
            // OTPFetchInProgress stops a second fetch from starting while one is still pending.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
            {
                OTPFetchInProgress = true;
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
            string email;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                email = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                email = null;
            }
            // Success is either a six-character reply or an EVCOTP that already holds six
            // characters; in the second case the stored value is kept. OTPFetchInProgress stays
            // set on success, so no further fetch is queued.
            if ((!string.IsNullOrEmpty(email) && email.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                if (!string.IsNullOrEmpty(email) && email.Length == 6)
                    EVCOTP = email;
            }
            else
            {
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(email))
                {
                    RespErrPl errorResponse = null;
                    try
                    {
                        // A reply of any other length is read as an error payload; if it is not
                        // valid JSON, errorResponse stays null and the message shows an empty code
                        // and text.
                        errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<RespErrPl>(email);
                    }
                    catch (Newtonsoft.Json.JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + System.Environment.NewLine
                    + errorResponse?.error?.error_cd + ":" + errorResponse?.error?.message;
                }else{
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }
          
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        
        async void btnValidateGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Proceeds only when the license check returns true, LicenseYear is non-empty and
            // LicenseYear does not contain "Demo".
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            if (LicenseVersion != true || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }
            // Each step is awaited in turn, so validation starts only after both saves finish.
            await SaveGSTR1Data();
            await SaveReturnStatusData();
            await ValidateGSTIN();
        }
    }
}
