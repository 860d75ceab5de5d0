// Stand-in for Notifications.Wpf: NotificationManager.Show(content, areaName, expirationTime, onClick),
// NotificationContent {Title, Message, Type} and NotificationType. 006 calls it from background threads to show
// a toast; this one shows a small topmost window at the bottom right of the work area that closes after the
// expiration time, and runs onClick (then closes) when clicked.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Notifications.Wpf
{
    public enum NotificationType
    {
        Information,
        Success,
        Warning,
        Error,
    }

    public class NotificationContent
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public NotificationType Type { get; set; }
    }

    public class NotificationManager
    {
        private readonly Dispatcher dispatcher;

        public NotificationManager(Dispatcher dispatcher = null)
        {
            this.dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        /// <summary>Shows the content as a toast; areaName "" means the screen's corner.</summary>
        public void Show(object content, string areaName = "", TimeSpan? expirationTime = null, Action onClick = null, Action onClose = null)
        {
            if (!dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action(() => Show(content, areaName, expirationTime, onClick, onClose)));
                return;
            }

            // areaName is never read and every toast goes to the corner of the work area, whereas
            // Notifications.Wpf puts a toast with a non-empty areaName into the NotificationArea
            // of that name.
            var text = new StackPanel { Margin = new Thickness(12) };
            if (content is NotificationContent notification)
            {
                text.Children.Add(new TextBlock { Text = notification.Title, FontWeight = FontWeights.Bold, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap });
                text.Children.Add(new TextBlock { Text = notification.Message, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 0) });
            }
            else
                text.Children.Add(new ContentControl { Content = content });

            var toast = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Width = 350,
                SizeToContent = SizeToContent.Height,
                Background = Background(content is NotificationContent n ? n.Type : NotificationType.Information),
                Content = text,
            };
            var closed = false;
            toast.Closed += (s, e) => { closed = true; onClose?.Invoke(); };
            toast.MouseLeftButtonUp += (s, e) =>
            {
                onClick?.Invoke();
                if (!closed)
                    toast.Close();
            };
            toast.Loaded += (s, e) =>
            {
                // Each call opens its own window at this same spot, so toasts shown together cover
                // one another, whereas the library stacks them in one overlay.
                var area = SystemParameters.WorkArea;
                toast.Left = area.Right - toast.ActualWidth - 8;
                toast.Top = area.Bottom - toast.ActualHeight - 8;
            };
            var timer = new DispatcherTimer { Interval = expirationTime ?? TimeSpan.FromSeconds(5) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                if (!closed)
                    toast.Close();
            };
            toast.Show();
            timer.Start();
        }

        private static Brush Background(NotificationType type)
        {
            switch (type)
            {
                case NotificationType.Success: return new SolidColorBrush(Color.FromRgb(0x2E, 0x7D, 0x32));
                case NotificationType.Warning: return new SolidColorBrush(Color.FromRgb(0xEF, 0x6C, 0x00));
                case NotificationType.Error: return new SolidColorBrush(Color.FromRgb(0xC6, 0x28, 0x28));
                default: return new SolidColorBrush(Color.FromRgb(0x15, 0x65, 0xC0));
            }
        }
    }
}
