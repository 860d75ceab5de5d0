using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts ChallanPMT06 for ChallanPMT06ViewModel; this view only wraps it.
    /// </summary>
    public partial class ChallanPMT06View : UserControl
    {
        public ChallanPMT06View()
        {
            InitializeComponent();
        }
    }
}
