/*
 * Builds its popup UI in code and runs a three-step flow. On Loaded it asks the portal for an OTP.
 * It then either polls the forwarded-mail OTP on a DispatcherTimer or waits for the user to type
 * it. Finally it exchanges the OTP for an auth token and closes the hosting window. GstSession and
 * the forwarding options must be set before the control loads, because RequestOTP starts on
 * Loaded. The timer and all async continuations run on the UI thread, so fetchInProgress guards
 * against overlapping ticks rather than threads. Closing, unloading and success each stop the
 * timer.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls;

namespace EvviTo
{
    /// <summary>
    /// The popup TPSession shows when a taxpayer's API token has expired: it asks the portal for an
    /// OTP, takes the OTP (fetched from the forwarded e-mail every TryFetchOTPEverySeconds when the
    /// taxpayer forwards OTP mails, or typed in), and gets a new auth token with it. Written from its
    /// caller; GetOTPSuccess and GetAuthTokenSuccess let the session store the app key and token.
    /// </summary>
    public class AutoOTPAndAuth : UserControl
    {
        private static NLogLogger Logger = new NLogLogger(typeof(AutoOTPAndAuth));

        private readonly TextBlock txtStatus = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) };
        /// <summary>
        /// MaxLength 6 matches the six-character reply the fetch step accepts as an OTP.
        /// </summary>
        private readonly TextBox txtOTP = new TextBox { MaxLength = 6, Margin = new Thickness(0, 0, 0, 8) };
        /// <summary>
        /// Enabled only after the OTP request succeeds, and disabled again while a token request is
        /// in flight.
        /// </summary>
        private readonly Button btnAuth = new Button { Content = "Get Auth Token", IsEnabled = false };
        private readonly DispatcherTimer timOTP = new DispatcherTimer();
        /// <summary>
        /// True while a fetch awaits the server; ticks arriving meanwhile return at once.
        /// </summary>
        private bool fetchInProgress;
        /// <summary>
        /// Counts fetch tries for the status text only. It is never reset while the popup lives.
        /// </summary>
        private int fetchAttempt;

        public GSTSession GstSession { get; set; }
        public int TaxPayerID { get; set; }
        public bool IsOTPEmailForwarded { get; set; }
        public int TryFetchOTPEverySeconds { get; set; }

        public event EventHandler GetOTPSuccess;
        public event EventHandler GetAuthTokenSuccess;

        public AutoOTPAndAuth()
        {
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "API Authorization", FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(txtStatus);
            panel.Children.Add(new TextBlock { Text = "OTP" });
            panel.Children.Add(txtOTP);
            panel.Children.Add(btnAuth);
            var btnClose = new Button { Content = "Close", Margin = new Thickness(0, 8, 0, 0) };
            btnClose.Click += (s, e) => ClosePopup();
            panel.Children.Add(btnClose);
            Content = panel;

            // Both methods catch their own exceptions, so these async lambdas don't let errors
            // reach the dispatcher.
            btnAuth.Click += async (s, e) => await GetAuthToken(txtOTP.Text.Trim());
            timOTP.Tick += async (s, e) => await FetchOTP();
            Loaded += async (s, e) => await RequestOTP();
            // Stops polling when the control leaves the visual tree, so no fetches run for a popup
            // that is gone.
            Unloaded += (s, e) => timOTP.Stop();
        }

        private async Task RequestOTP()
        {
            try
            {
                txtStatus.Text = "Requesting OTP from the GST portal...";
                var resp = await AuthAPI.GetOTPAsync(GstSession);
                txtStatus.Text = resp.TxnOutcome;
                // On a failed request the button stays disabled, GetOTPSuccess is not raised and
                // no polling starts; only Close remains useful.
                if (!resp.IsSuccess)
                    return;
                GetOTPSuccess?.Invoke(GstSession, EventArgs.Empty);
                btnAuth.IsEnabled = true;
                // Polling needs both forwarding and a positive interval. Zero or a negative value
                // falls back to manual entry.
                if (IsOTPEmailForwarded && TryFetchOTPEverySeconds > 0)
                {
                    txtStatus.Text = "OTP sent. Fetching it from the forwarded e-mail...";
                    timOTP.Interval = TimeSpan.FromSeconds(TryFetchOTPEverySeconds);
                    timOTP.Start();
                }
                else
                {
                    txtStatus.Text = "OTP sent. Enter the OTP received.";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                txtStatus.Text = ex.Message;
            }
        }

        /// <summary>A six-character answer is the OTP; anything else is an error reply and the polling goes on.</summary>
        private async Task FetchOTP()
        {
            // A DispatcherTimer keeps ticking during an await. Without this flag, a reply slower
            // than the interval would start overlapping fetches.
            if (fetchInProgress)
                return;
            fetchInProgress = true;
            try
            {
                fetchAttempt++;
                string resp = await GspAPI.GetEmailFwdOTPAsync(GstSession);
                // Only the length is tested. A six-character reply is taken as the OTP. An empty
                // reply or a longer error text just updates the attempt count and waits for the
                // next tick, so attempt 3 shows "Fetch OTP from eMail attempt: 3".
                if (!string.IsNullOrEmpty(resp) && resp.Length == 6)
                {
                    // Stopped before the token call so no later tick can submit the OTP a second
                    // time.
                    timOTP.Stop();
                    txtOTP.Text = resp;
                    await GetAuthToken(resp);
                }
                else
                {
                    txtStatus.Text = "Fetch OTP from eMail attempt: " + fetchAttempt;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                txtStatus.Text = ex.Message;
            }
            finally
            {
                fetchInProgress = false;
            }
        }

        private async Task GetAuthToken(string OTP)
        {
            // A blank manual entry makes no server call; the fetch path never gets here with an
            // empty value.
            if (string.IsNullOrEmpty(OTP))
            {
                txtStatus.Text = "Enter the OTP received.";
                return;
            }
            try
            {
                btnAuth.IsEnabled = false;
                txtStatus.Text = "Getting Auth Token...";
                var resp = await AuthAPI.GetAuthTokenAsync(GstSession, OTP);
                txtStatus.Text = resp.TxnOutcome;
                if (resp.IsSuccess)
                {
                    // Also stops polling when the user typed the OTP while the timer was still
                    // running.
                    timOTP.Stop();
                    // Raised before the window closes, with the session as sender.
                    GetAuthTokenSuccess?.Invoke(GstSession, EventArgs.Empty);
                    ClosePopup();
                }
                else
                {
                    // A rejected OTP re-enables the button so the user can correct it and try
                    // again.
                    btnAuth.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                txtStatus.Text = ex.Message;
                btnAuth.IsEnabled = true;
            }
        }

        private void ClosePopup()
        {
            timOTP.Stop();
            // GetWindow returns null when the control is not inside a window. The null-conditional
            // then skips the close.
            Window.GetWindow(this)?.Close();
        }
    }
}
