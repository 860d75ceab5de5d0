/*
 * Thin WPF UserControl whose constructor just loads its XAML markup via InitializeComponent.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class IMSSupplierDashboardView : UserControl
    {
        public IMSSupplierDashboardView()
        {
            InitializeComponent();
        }
    }
}
