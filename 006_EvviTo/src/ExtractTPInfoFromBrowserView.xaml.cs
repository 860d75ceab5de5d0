using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts the GST portal browser (Portal) for ExtractTPInfoFromBrowserViewModel: the taxpayer details read from the portal.
    /// </summary>
    public partial class ExtractTPInfoFromBrowserView : UserControl
    {
        public ExtractTPInfoFromBrowserView()
        {
            InitializeComponent();
        }
    }
}
