/*
 * WPF user control; the constructor builds the XAML-declared elements and returns.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR7View : UserControl
    {
        public GSTR7View()
        {
            InitializeComponent();
        }
    }
}
