/*
 * Thin UserControl code-behind; construction loads the markup and does nothing else.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR6View : UserControl
    {
        public GSTR6View()
        {
            InitializeComponent();
        }
    }
}
