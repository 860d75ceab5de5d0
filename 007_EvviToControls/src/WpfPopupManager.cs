/*
 * Shows popup content in a single overlay window that covers the work area and is shared by every
 * manager instance. Show first moves onto the manager's dispatcher thread, then wraps the content
 * in a sized WpfPopup and shows it, modally or not. The window can have a WinForms or WPF owner.
 * When the current window closes, a new one replaces it, so the next Show has a window that can
 * open.
 */
using System.Windows;
using System.Windows.Threading;

namespace EvviTo.Controls
{
    /// <summary>
    /// The popup kinds carried by AuthOTPPopupContent.Type.
    /// </summary>
    public enum WpfPopupType
    {
        Information,
        Success,
        Warning,
        Error
    }

    public interface IWpfPopupManager
    {
        void Show(object content, int PopUpHeight, int PopUpWidth,
            bool IsModal = false, System.Action onClick = null, System.Action onClose = null);
    }

    public class WpfPopupManager
    {
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Static, so every manager shares one window, and each new manager replaces it with a
        /// fresh one.
        /// </summary>
        private static WpfPopupOverlayWindow _window;

        public WpfPopupManager(Dispatcher dispatcher = null)
        {
            // Uses the given dispatcher, otherwise the application's, otherwise the calling
            // thread's.
            _dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            CreateWindow();
        }

        /// <summary>
        /// A closed window cannot be shown again, so the one that closes is replaced.
        /// </summary>
        private static void OnWindowClosed(object sender, System.EventArgs e)
        {
            // Only the window currently held triggers a replacement. A window that a later manager
            // already replaced can close without creating another.
            if (ReferenceEquals(_window, sender))
                CreateWindow();
        }

        private static void CreateWindow()
        {
            // SystemParameters.WorkArea is the primary screen's area minus the taskbar, so the
            // overlay covers that area.
            var workArea = SystemParameters.WorkArea;

            _window = new WpfPopupOverlayWindow
            {
                Left = workArea.Left,
                Top = workArea.Top,
                Width = workArea.Width,
                Height = workArea.Height,
            };
            _window.Closed += OnWindowClosed;
        }

        public void Show(object content, int PopUpHeight, int PopUpWidth,
            bool IsModal = false, System.Windows.Forms.Form WFOwnerForm = null, System.Action onClick = null, System.Action onClose = null)
        {
            // Off-thread calls are queued asynchronously and return at once. The caller does not
            // wait, even for a modal popup.
            if (_dispatcher.CheckAccess() == false)
            {
                _dispatcher.BeginInvoke(() =>
                {
                    Show(content, PopUpHeight, PopUpWidth, IsModal, WFOwnerForm, onClick, onClose);
                });
                return;
            }

            if (WFOwnerForm != null)
            {
                // The owner set here stays on the shared window for later calls until the window
                // is replaced.
                var windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(_window);
                windowInteropHelper.Owner = WFOwnerForm.Handle; // WinForms form as owner so the popup stays on top
            }

            // Each call replaces the window's content, so a popup already showing in it is swapped
            // for the new one.
            _window.Content = new WpfPopup
            {
                Content = content,
                Height = PopUpHeight,
                Width = PopUpWidth,
            };
            // ShowDialog blocks until the window closes. A closed window is replaced by a new
            // one, so later calls can show again.
            if (IsModal == true)
            {
                _window.ShowDialog();
            }
            else
            {
                _window.Show();
            }
        }


        /// <summary>
        /// Same flow as the WinForms overload, but it sets a WPF Window as the owner directly.
        /// </summary>
        public void Show(object content, int PopUpHeight, int PopUpWidth,
            bool IsModal = false, Window OwnerWindow = null, System.Action onClick = null, System.Action onClose = null)
        {
            if (_dispatcher.CheckAccess() == false)
            {
                _dispatcher.BeginInvoke(() =>
                {
                    Show(content, PopUpHeight, PopUpWidth, IsModal, OwnerWindow, onClick, onClose);
                });
                return;
            }

            if (OwnerWindow != null)
            {
                // As with the WinForms owner, this owner stays on the shared window until the
                // window is replaced.
                _window.Owner = OwnerWindow;
            }

            _window.Content = new WpfPopup
            {
                Content = content,
                Height = PopUpHeight,
                Width = PopUpWidth,
            };

            if (IsModal == true)
            {
                _window.ShowDialog();
            }
            else
            {
                _window.Show();
            }
        }
    }
}
