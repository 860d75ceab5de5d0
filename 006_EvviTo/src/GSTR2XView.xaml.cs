/*
 * Code-behind for a WPF UserControl; all of its content comes from its XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR2XView : UserControl
    {
        public GSTR2XView()
        {
            InitializeComponent();
        }
    }
}
