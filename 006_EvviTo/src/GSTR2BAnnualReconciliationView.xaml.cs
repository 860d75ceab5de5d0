/*
 * WPF user control whose constructor only loads its paired XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR2BAnnualReconciliationView : UserControl
    {
        public GSTR2BAnnualReconciliationView()
        {
            InitializeComponent();
        }
    }
}
