using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts the GST portal browser (Portal) for EnableApiOnBrowserViewModel: the portal actions to run and their completion events.
    /// </summary>
    public partial class EnableApiOnBrowserView : UserControl
    {
        public EnableApiOnBrowserView()
        {
            InitializeComponent();
        }
    }
}
