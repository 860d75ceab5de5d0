using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts CMP08Upload for CMP08ViewModel; this view only wraps it.
    /// </summary>
    public partial class CMP08View : UserControl
    {
        public CMP08View()
        {
            InitializeComponent();
        }
    }
}
