/*
 * Shows a QR code fetched from the API and keeps it fresh until the API reports a connection, then
 * closes the hosting window. The constructor fetches a first code synchronously. Once the control
 * is loaded, two System.Timers timers run on pool threads: one refreshes the code every five
 * seconds and the other polls the connection state. Both send UI changes through the Dispatcher,
 * and IsConnectedToWhatsApp is the shared flag that stops both loops. A reply saying the remote
 * server cannot be reached reveals a restart button, and a successful restart starts both timers
 * again.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using WAProAPI;
using Syncfusion.Licensing;
using System.Threading;
using System.Windows.Threading;
using System.Timers;

namespace WAProAPI.Controls
{
    /// <summary>
    /// Interaction logic for WAProLogin.xaml
    /// </summary>
    public partial class WAProLogin : UserControl
    {
        #region Props
        /// <summary>
        /// A plain flag, not a dependency property. Either polling handler sets it from a timer
        /// thread once a connection is seen, and both read it to stop rescheduling.
        /// </summary>
        public bool IsConnectedToWhatsApp { get; set; }

        /// <summary>
        /// Copied into APIMethods.BaseURL whenever it is set, and only when it is not empty.
        /// </summary>
        public static readonly DependencyProperty WhatsAppBaseURLProperty =
           DependencyProperty.Register("WhatsAppBaseURL", typeof(string), typeof(WAProLogin), new PropertyMetadata("", OnWhatsAppBaseURLChanged));

        private static void OnWhatsAppBaseURLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var url = e.NewValue as string;
            if (!String.IsNullOrEmpty(url))
            {
                APIMethods.BaseURL = url;
            }
        }
        public string WhatsAppBaseURL
        {
            get
            {
                return (string)this.GetValue(WhatsAppBaseURLProperty);
            }
            set
            {
                this.SetValue(WhatsAppBaseURLProperty, value);
            }
        }

        /// <summary>
        /// Busy flag, set around the restart call.
        /// </summary>
        static readonly DependencyProperty InProgressProperty =
          DependencyProperty.Register("InProgress", typeof(bool), typeof(WAProLogin), new PropertyMetadata(false));
        bool InProgress
        {
            get
            {
                return (bool)this.GetValue(InProgressProperty);
            }
            set
            {
                this.SetValue(InProgressProperty, value);
            }
        }

        /// <summary>
        /// Holds the constructor's error text, the restart progress message and the restart result.
        /// </summary>
        static readonly DependencyProperty ProgressMsgTextProperty =
            DependencyProperty.Register("ProgressMsgText", typeof(string), typeof(WAProLogin), new PropertyMetadata(""));
        string ProgressMsgText
        {
            get
            {
                return (string)this.GetValue(ProgressMsgTextProperty);
            }
            set
            {
                this.SetValue(ProgressMsgTextProperty, value);
            }
        }

        /// <summary>
        /// Set by the constructor and by each successful refresh; the refresh path assigns it on
        /// the dispatcher thread.
        /// </summary>
        static readonly DependencyProperty QRCodeImageProperty =
            DependencyProperty.Register("QRCodeImage", typeof(ImageSource), typeof(WAProLogin), new PropertyMetadata(null));
        ImageSource QRCodeImage
        {
            get
            {
                return (ImageSource)this.GetValue(QRCodeImageProperty);
            }
            set
            {
                this.SetValue(QRCodeImageProperty, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Created in UserControl_Loaded as a one-shot timer that its own handler starts again.
        /// </summary>
        System.Timers.Timer timerCheckConnection = null;
        /// <summary>
        /// Auto-reset timer that RefreshQRCode stops while a request is in flight.
        /// </summary>
        System.Timers.Timer timerRefreshQRCode;
        const double msInSecond = 1000;
        double dblInterval;
        const double DefaultRefreshQRcodeInSeconds = 5;

        public WAProLogin()
        {
            try
            {
                try
                {
                    // License failures are ignored so the control still initializes.
                    SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
                }
                catch
                {

                }
                InitializeComponent();
                if (!String.IsNullOrEmpty(WhatsAppBaseURL))
                {
                    APIMethods.BaseURL = WhatsAppBaseURL;
                }
                LayoutRoot.DataContext = this;
                var txnResp = APIMethods.GetQRCode();

                 // The response from this second call is the one inspected below.
                 txnResp = APIMethods.GetQRCode();
                

                // Without a code, the error is inspected instead. An unreachable server reveals
                // the restart button, and in either case the error and message are shown, with
                // nulls printed as empty.
                if (txnResp.success && txnResp.QRCode != null)
                {
                    QRCodeImage = byteArrayToImage(txnResp.QRCode);
                }
                else
                {


                    // The "code : error : message" string is built only to search for the
                    // unreachable-server text.
                    if ($"{txnResp.data.statusCode} : {txnResp.data.error} : {txnResp.data.message}".Contains("Unable to connect to the remote server"))
                    {
                        btnRestartService.Visibility = Visibility.Visible;
                    };
                    ProgressMsgText = $"Error : {txnResp.data.error??""} : {txnResp.data.message??""}";

                }

            }
            catch (Exception ex)
            {
                // Any failure, including one from the API calls, is shown as text instead of
                // escaping the constructor.
                ProgressMsgText = ex.Message;
            }


        }

        #endregion

        #region PageHSP

        #region ByteArray to Image
        
        /// <summary>
        /// Decodes image bytes through BitmapImage. A null array makes MemoryStream throw, which is
        /// caught. On any failure the message goes to PrgMsg and the same unfinished bitmap is
        /// still returned, so callers never receive null.
        /// </summary>
        public ImageSource byteArrayToImage(byte[] byteArrayIn)
        {
            BitmapImage bmImage = new BitmapImage();
            try
            {

                bmImage.BeginInit();
                bmImage.StreamSource = new MemoryStream(byteArrayIn);
                bmImage.EndInit();

                return bmImage;
            }

            catch (Exception ex)
            {
                PrgMsg.MsgText = $"Error : {ex.Message}";


            }

            return bmImage;

        }
        #endregion
        
        #endregion

        #region Event Handlers
        async private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Entering progress also clears PrgMsg's old message.
                PrgMsg.InProgress = true;

                var txnResp = await APIMethods.GetQRCodeAsync();
                if (txnResp.success && txnResp.QRCode != null)
                {
                    // Assigns the image element directly rather than QRCodeImage, and shows the
                    // scan instructions only when a code arrived.
                    imgQRCode.Source = byteArrayToImage(txnResp.QRCode);
                    docInstruction.Visibility = Visibility.Visible;
                }
                else
                {
                    PrgMsg.MsgText = $"{txnResp.data.statusCode} : {txnResp.data.error} : {txnResp.data.message}";
                    // Instructions are hidden whenever no code came back.
                    docInstruction.Visibility = Visibility.Collapsed;
                }

            }

            catch (Exception ex)
            {
                PrgMsg.MsgText = $"Error : {ex.Message}";

            }
            finally
            {
                // Runs after success, error and exception alike, so the panel does not stay busy.
                PrgMsg.InProgress = false;
            }


        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Interval: 5 s × 1000 = 5000 ms between refreshes.
                dblInterval = DefaultRefreshQRcodeInSeconds;
                dblInterval *= msInSecond;
                timerRefreshQRCode = new System.Timers.Timer(dblInterval);
                timerRefreshQRCode.AutoReset = true;
                timerRefreshQRCode.Elapsed += RefreshQRCode;
                timerRefreshQRCode.Start();
                // A one-shot 200 ms timer. CheckConnectionState starts it again after each check,
                // so checks never overlap and each begins about 200 ms after the previous one
                // ends.
                timerCheckConnection = new System.Timers.Timer(200);
                timerCheckConnection.AutoReset = false;
                timerCheckConnection.Elapsed += CheckConnectionState;
                timerCheckConnection.Start();
            }
            catch (Exception ex)
            {

                ProgressMsgText = ex.Message;
            }
        }

        async private void btnRestartService_Click(object sender, RoutedEventArgs e)
        {
            // The busy flag wraps the whole restart call.
            InProgress = true;
            try
            {
                ProgressMsgText = "Wait...Restarting WhatsAPP Service...";
                var resp = await APIMethods.RestartWhatsAppServiceAsync(false,"", "WAPro-API");
               
                    ProgressMsgText = resp;
                    // Only the exact text "Service Restarted" restarts polling and hides the
                    // button; any other reply simply stays on screen.
                    if (resp == "Service Restarted")
                    {
                        timerCheckConnection.Start();
                        timerRefreshQRCode.Start();
                        btnRestartService.Visibility = Visibility.Collapsed;

                    }
                
            
            }
            catch (Exception ex)
            {
                ProgressMsgText = ex.Message;

            }
            // Sits after the try/catch, so it runs whether the restart call succeeded or threw.
            InProgress = false;
        }

        #region backGroundThreads
        void CheckConnectionState(object sender, ElapsedEventArgs e)
        {
            // With a 200 ms timer, a tick can still arrive after connecting. This check
            // turns it into a no-op.
            if (IsConnectedToWhatsApp)
            {
                return;
            }
            try
            {

                // Blocks the pool thread until the async call finishes. The one-shot timer is not
                // running meanwhile, so no second check starts.
                var y = APIMethods.GetConnectionStateAsync().GetAwaiter().GetResult();

                if (y.success && y.connected)
                {
                    // Both timers stop before the flag is set. The window is closed through Invoke
                    // because this code runs on a timer thread.
                    timerRefreshQRCode.Stop();
                    timerCheckConnection.Stop();
                    IsConnectedToWhatsApp = true;
                    this.Dispatcher.Invoke(() =>
                    {
                        ((this).Parent as Window).Close();
                    });

                }
                else
                {
                    // The same unreachable-server test as the refresh path; a null Error skips it.
                    if (y.Error != null && $"{y.Error.statusCode} : {y.Error.error} : {y.Error.message}".Contains("Unable to connect to the remote server"))
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            btnRestartService.Visibility = Visibility.Visible;
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Reached on every path except the early return, including right after connecting. The
            // next tick then ends at the guard without rescheduling.
            timerCheckConnection.Start();

        }
        /// <summary>
        /// Touches a UI element, so it must run on the dispatcher thread.
        /// </summary>
        void AssignQRCode(object sender, ElapsedEventArgs e)
        {
            imgQRCode.Source = QRCodeImage;
        }

        /// <summary>
        /// Stops both polling loops when the control leaves the tree. The timers are created only
        /// in UserControl_Loaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            timerCheckConnection.Stop();
            timerRefreshQRCode.Stop();
        }
        /// <summary>
        /// Stops its own timer first so a slow call cannot overlap the next tick. The timer is
        /// restarted after each reply, except an unreachable-server or "Connected" reply.
        /// </summary>
        async void RefreshQRCode(object sender, ElapsedEventArgs e)
        {
            string errMessage = ""; try
            {

                timerRefreshQRCode.Stop();

                TxnRespWithQRCode txnResp = new TxnRespWithQRCode();
                txnResp = await APIMethods.GetQRCodeAsync();
                if (txnResp.success && txnResp.QRCode != null)
                {
                    // The BitmapImage is created and assigned inside Invoke, on the UI thread. The
                    // timer restarts only after the image is set.
                    this.Dispatcher.Invoke(() =>
                    {
                        QRCodeImage = byteArrayToImage(txnResp.QRCode);

                        timerRefreshQRCode.Start();

                    });

                }
                else
                {
                    errMessage = $"{txnResp.data.statusCode} : {txnResp.data.error} : {txnResp.data.message}";
                    if (errMessage.Contains("Unable to connect to the remote server"))
                    {
                        this.Dispatcher.Invoke(() =>
                        {

                            btnRestartService.Visibility = Visibility.Visible;

                        });
                        // Leaves the refresh timer stopped; only a successful restart starts it
                        // again.
                        return;
                    }
                    else if (errMessage.Contains("Connected"))
                    {
                        // Error text containing "Connected" ends the flow like a successful
                        // connection check: the flag is set, connection polling stops and the
                        // window closes. This timer is left stopped.
                        IsConnectedToWhatsApp = true;
                        timerCheckConnection.Stop();
                        this.Dispatcher.Invoke(() =>
                        {
                            (this.Parent as Window).Close();
                        });
                    }
                    else
                    {
                        // Any other error retries on the next interval.
                        timerRefreshQRCode.Start();
                    }

                }

            }
            catch (Exception ex)
            {
                errMessage = ex.Message;
                // An exception retries only while no connection has been seen, so a late failure
                // does not revive polling.
                if (!IsConnectedToWhatsApp)
                {
                    timerRefreshQRCode.Start();
                }

            }
        }
        #endregion

      
    }
}
