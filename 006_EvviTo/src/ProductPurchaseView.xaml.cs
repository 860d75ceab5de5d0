using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Purchase and renewal (ProductPurchaseViewModel).
    /// </summary>
    public partial class ProductPurchaseView : UserControl
    {
        public ProductPurchaseView()
        {
            InitializeComponent();
        }
    }
}
