/*
 * WPF UserControl whose constructor loads its XAML markup and adds no behavior.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR9CNewView : UserControl
    {
        public GSTR9CNewView()
        {
            InitializeComponent();
        }
    }
}
