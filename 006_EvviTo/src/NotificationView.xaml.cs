using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The notification popup (NotificationViewModel): message, link and Close.
    /// </summary>
    public partial class NotificationView : UserControl
    {
        public NotificationView()
        {
            InitializeComponent();
        }
    }
}
