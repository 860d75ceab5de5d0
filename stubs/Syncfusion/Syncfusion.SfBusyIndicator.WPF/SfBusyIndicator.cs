// Stand-in for Syncfusion.Windows.Controls.Notification.SfBusyIndicator: an indeterminate WPF
// ProgressBar shown while IsBusy is true and collapsed otherwise.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Controls.Notification
{
    public class SfBusyIndicator : ProgressBar
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(SfBusyIndicator),
                new PropertyMetadata(true, (d, e) => ((SfBusyIndicator)d).ShowBusy((bool)e.NewValue)));

        public SfBusyIndicator()
        {
            Width = 24;
            Height = 24;
            ShowBusy(IsBusy);
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        private void ShowBusy(bool busy)
        {
            IsIndeterminate = busy;
            Visibility = busy ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
