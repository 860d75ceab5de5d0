/*
 * Code-behind with no logic beyond loading the control's XAML on construction.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR4View : UserControl
    {
        public GSTR4View()
        {
            InitializeComponent();
        }
    }
}
