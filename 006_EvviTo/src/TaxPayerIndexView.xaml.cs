using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The taxpayer index pane (TaxPayerIndexViewModel).
    /// </summary>
    public partial class TaxPayerIndexView : UserControl
    {
        public TaxPayerIndexView()
        {
            InitializeComponent();
        }
    }
}
