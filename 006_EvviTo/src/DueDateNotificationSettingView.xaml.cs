/*
 * Code-behind that only loads its XAML layout; no behaviour is defined here.
 */
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts DueDateNotificationSetting for DueDateNotificationSettingViewModel.
    /// </summary>
    public partial class DueDateNotificationSettingView : UserControl
    {
        public DueDateNotificationSettingView()
        {
            InitializeComponent();
        }
    }
}
