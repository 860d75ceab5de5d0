/*
 * UserControl code-behind; its single constructor only loads the paired XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class ITC04View : UserControl
    {
        public ITC04View()
        {
            InitializeComponent();
        }
    }
}
