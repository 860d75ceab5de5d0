using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Hosts AnnualPurchaseReg for AnnualPurchaseRegisterViewModel; this view only wraps it.
    /// </summary>
    public partial class AnnualPurchaseRegisterView : UserControl
    {
        public AnnualPurchaseRegisterView()
        {
            InitializeComponent();
        }
    }
}
