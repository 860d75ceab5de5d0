using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The Navigator pane (ToolboxViewModel).
    /// </summary>
    public partial class ToolboxView : UserControl
    {
        public ToolboxView()
        {
            InitializeComponent();
        }
    }
}
