/*
 * WPF UserControl with no logic here beyond loading its XAML at construction.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR9View : UserControl
    {
        public GSTR9View()
        {
            InitializeComponent();
        }
    }
}
