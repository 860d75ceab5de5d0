/*
 * WPF UserControl code-behind; construction calls InitializeComponent, which builds the element
 * tree from XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class IMSDashboardView : UserControl
    {
        public IMSDashboardView()
        {
            InitializeComponent();
        }
    }
}
