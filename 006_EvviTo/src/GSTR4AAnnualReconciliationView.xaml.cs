/*
 * WPF user control with no code logic; InitializeComponent loads the paired XAML at construction.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR4AAnnualReconciliationView : UserControl
    {
        public GSTR4AAnnualReconciliationView()
        {
            InitializeComponent();
        }
    }
}
