using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The settings pane (AppSettingViewModel).
    /// </summary>
    public partial class AppSettingView : UserControl
    {
        public AppSettingView()
        {
            InitializeComponent();
        }
    }
}
