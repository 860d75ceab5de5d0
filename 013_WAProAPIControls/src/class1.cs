/*
 * Defines two data classes that report property changes and a static helper class that opens modal
 * WPF windows for WhatsApp login, chat-number selection and message sending. Each setter compares
 * the new value with the old one and raises PropertyChanged only on a real change. The subscriber
 * list is updated without locks. GetNumbersFromWhatsAppChats chains the helpers: it checks the
 * connection through APIMethods, shows the login dialog if needed, then shows the chat picker.
 * Each window helper blocks in ShowDialog and then reads its result back from the control it
 * hosted.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WAProAPI;

namespace WAProAPI.Controls
{
    /// <summary>
    /// The key is a public static field, so any caller can read or replace it at run time.
    /// </summary>
    public static class SFLicense
    {
        public static string SFLicenseKey = "YOUR-SYNCFUSION-LICENSE-KEY";
    }
    /// <summary>
    /// Extends ChatDtls with a selection flag and the last received message, so a bound grid row
    /// updates when either one changes.
    /// </summary>
    public class ChatDetails : ChatDtls, System.ComponentModel.INotifyPropertyChanged
    {
        private byte _IsSelected;
        private string _LastMessageReceived;

        /// <summary>
        /// Uses a byte flag rather than a bool. Assigning the current value again raises no event,
        /// so repeated writes do not refresh bindings.
        /// </summary>
        public byte IsSelected
        {
            get
            {
                return _IsSelected;
            }

            set
            {
                if (_IsSelected == value)
                    return;

                _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string LastMessageReceived
        {
            get
            {
                return _LastMessageReceived;
            }

            set
            {
                // The comparison is ordinal. Null against null counts as equal and raises nothing,
                // while null against an empty string counts as a change.
                if (string.Equals(_LastMessageReceived, value, StringComparison.Ordinal))
                    return;

                _LastMessageReceived = value;
                OnPropertyChanged("LastMessageReceived");
            }
        }

        /// <summary>
        /// The attribute keeps the subscriber delegates out of the binary-serialized state of the
        /// object.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// The add accessor works without locks. It reads the current delegate, combines the new
        /// handler into a fresh delegate and publishes it with CompareExchange. If another thread
        /// swapped the field in the meantime, CompareExchange returns that newer delegate, which
        /// differs from the snapshot, so the loop rebuilds from it. No concurrent subscription is
        /// lost.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler eventHandler = _PropertyChanged;
                do
                {
                    propertyChanged = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(propertyChanged, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChanged);
                }
                while ((object)eventHandler != propertyChanged);
            }
            // The remove accessor runs the same retry loop with Delegate.Remove. Removing a
            // handler that was never added leaves the list unchanged, so the exchange succeeds and
            // nothing happens.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler eventHandler = _PropertyChanged;
                do
                {
                    propertyChanged = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(propertyChanged, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChanged);
                }
                while ((object)eventHandler != propertyChanged);
            }
        }

        /// <summary>
        /// Copies the field into a local before the null check. A concurrent unsubscribe that
        /// empties the list between the check and the call therefore cannot make the invocation hit
        /// null. The method is virtual, so derived classes can intercept every notification.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = _PropertyChanged;
            if (ReferenceEquals(handler, null))
                return;

            handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    /// <summary>
    /// Holds the outcome of processing one message for a phone number: success and attachment
    /// flags, file type and name, a status code and error texts. Each field notifies on change.
    /// </summary>
    public class MessageProcessingDetail : System.ComponentModel.INotifyPropertyChanged
    {
        private System.DateTime _ProcessingDateTime;
        private string _PhoneNo;
        private byte _IsSuccess;
        private byte _IsAttachment;
        private string _MimeType;
        private string _FileName;
        private string _StatusCode;
        private string _Error;
        private string _ErrorMessage;

        public System.DateTime ProcessingDateTime
        {
            get
            {
                return _ProcessingDateTime;
            }

            set
            {
                // DateTime equality compares ticks only, so two values with the same ticks but a
                // different Kind count as equal and raise no event.
                if (System.Collections.Generic.EqualityComparer<System.DateTime>.Default.Equals(_ProcessingDateTime, value))
                    return;

                _ProcessingDateTime = value;
                OnPropertyChanged("ProcessingDateTime");
            }
        }

        public string PhoneNo
        {
            get
            {
                return _PhoneNo;
            }

            set
            {
                if (string.Equals(_PhoneNo, value, StringComparison.Ordinal))
                    return;

                _PhoneNo = value;
                OnPropertyChanged("PhoneNo");
            }
        }

        public byte IsSuccess
        {
            get
            {
                return _IsSuccess;
            }

            set
            {
                if (_IsSuccess == value)
                    return;

                _IsSuccess = value;
                OnPropertyChanged("IsSuccess");
            }
        }

        public byte IsAttachment
        {
            get
            {
                return _IsAttachment;
            }

            set
            {
                if (_IsAttachment == value)
                    return;

                _IsAttachment = value;
                OnPropertyChanged("IsAttachment");
            }
        }

        public string MimeType
        {
            get
            {
                return _MimeType;
            }

            set
            {
                if (string.Equals(_MimeType, value, StringComparison.Ordinal))
                    return;

                _MimeType = value;
                OnPropertyChanged("MimeType");
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }

            set
            {
                if (string.Equals(_FileName, value, StringComparison.Ordinal))
                    return;

                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        public string StatusCode
        {
            get
            {
                return _StatusCode;
            }

            set
            {
                if (string.Equals(_StatusCode, value, StringComparison.Ordinal))
                    return;

                _StatusCode = value;
                OnPropertyChanged("StatusCode");
            }
        }

        public string Error
        {
            get
            {
                return _Error;
            }

            set
            {
                if (string.Equals(_Error, value, StringComparison.Ordinal))
                    return;

                _Error = value;
                OnPropertyChanged("Error");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }

            set
            {
                if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                    return;

                _ErrorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Uses the same lock-free subscription scheme as ChatDetails.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler eventHandler = _PropertyChanged;
                do
                {
                    propertyChanged = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(propertyChanged, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChanged);
                }
                while ((object)eventHandler != propertyChanged);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler eventHandler = _PropertyChanged;
                do
                {
                    propertyChanged = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(propertyChanged, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChanged);
                }
                while ((object)eventHandler != propertyChanged);
            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = _PropertyChanged;
            if (ReferenceEquals(handler, null))
                return;

            handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Static entry points that host the library controls in modal windows and return what the user
    /// produced.
    /// </summary>
    public class Shared
    {

        /// <summary>
        /// An empty BaseURL is handed to the login control as is. The return value is read only
        /// after the dialog closes, so it reflects the state the control reached, even if the user
        /// just closed the window.
        /// </summary>
        public static bool ShowWhatsAppLoginWindow(string BaseURL = "")
        {
            // A fixed-size tool window centred on the screen; ShowActivated gives it focus when it
            // opens.
            Window LoginWinow = new Window
            {
                Width = 420,
                Height = 550,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowActivated = true
            };
            LoginWinow.Content = new WAProLogin() { WhatsAppBaseURL = BaseURL };
            LoginWinow.ShowDialog();
            // Content still holds the login control after ShowDialog returns, so casting it back
            // yields the connection flag it set.
            return ((WAProLogin)LoginWinow.Content).IsConnectedToWhatsApp;
        }
        public static async Task<TxnRespWithConnectionState> IsWhatsAppConnected(string BaseURL = "")
        {
            // Only a non-empty URL overwrites the static APIMethods.BaseURL. That override then
            // persists for every later API call, and an empty argument keeps whatever an earlier
            // call set.
            if (!String.IsNullOrEmpty(BaseURL)) WAProAPI.APIMethods.BaseURL = BaseURL;
            TxnRespWithConnectionState ConnectionstatusResponse = new TxnRespWithConnectionState();
            ConnectionstatusResponse = await WAProAPI.APIMethods.GetConnectionStateAsync();
            return ConnectionstatusResponse;
        }
        /// <summary>
        /// Private helper that shows the chat list in a modal window and returns the numbers the
        /// control collected in SelectedNumbers after the window closes.
        /// </summary>
        static List<string> ShowChatDetailsControl(string BaseURL = "")
        {
            Window LoginWinow = new Window
            {
                Width = 650,
                Height = 580,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowActivated = true
            };
            LoginWinow.Content = new ChatDetailsControl(true) { WhatsAppBaseURL = BaseURL };
            LoginWinow.ShowDialog();
            return ((ChatDetailsControl)LoginWinow.Content).SelectedNumbers;
        }
        /// <summary>
        /// Case trace: if already connected, the chat picker opens at once. If not connected, the
        /// login dialog opens, and the picker follows only when that dialog reports a connection.
        /// Otherwise the method returns null. When it is awaited from the UI thread, the
        /// continuation resumes there, which the modal windows need.
        /// </summary>
        public static async Task<List<string>> GetNumbersFromWhatsAppChats(string BaseURL = "")
        {
            // The same BaseURL is passed along, so the connection check also sets the shared API
            // URL before any window opens.
            TxnRespWithConnectionState ConnectionstatusResponse = await IsWhatsAppConnected(BaseURL);
            if (ConnectionstatusResponse.connected)
            {
                return ShowChatDetailsControl(BaseURL);
            }
            else
            {
                if (ShowWhatsAppLoginWindow(BaseURL))
                    return ShowChatDetailsControl(BaseURL);
            }
            return null;
        }

        /// <summary>
        /// Opens the send-message control prefilled with the URL and the phone numbers string,
        /// which is passed through unchanged. The window starts maximized, so Width and Height
        /// matter only when it is restored.
        /// </summary>
        public static async Task ShowSendMsgControl(string BaseURL = "", string MobileNos = "")
        {
            Window LoginWinow = new Window
            {
                Width = 630,
                Height = 550,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.ToolWindow,
                WindowState = WindowState.Maximized,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowActivated = true,
                Content = new SendWAProMessage() { WhatsAppBaseURL = BaseURL, MobileNos = MobileNos }
            };
            // Blocks until the window closes. The method awaits nothing, so the returned task is
            // already complete by the time the caller receives it.
            LoginWinow.ShowDialog();

        }
    }

}
