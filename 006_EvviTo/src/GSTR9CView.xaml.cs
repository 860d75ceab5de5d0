/*
 * Code-behind for a WPF UserControl whose constructor only loads its XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR9CView : UserControl
    {
        public GSTR9CView()
        {
            InitializeComponent();
        }
    }
}
