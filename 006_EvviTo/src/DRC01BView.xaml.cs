using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts DRC01B for DRC01BViewModel; this view only wraps it.
    /// </summary>
    public partial class DRC01BView : UserControl
    {
        public DRC01BView()
        {
            InitializeComponent();
        }
    }
}
