/*
 * UserControl code-behind whose only work is loading its XAML during construction.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR4AView : UserControl
    {
        public GSTR4AView()
        {
            InitializeComponent();
        }
    }
}
