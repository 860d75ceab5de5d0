/*
 * UserControl code-behind that only calls InitializeComponent to load its XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR9AView : UserControl
    {
        public GSTR9AView()
        {
            InitializeComponent();
        }
    }
}
