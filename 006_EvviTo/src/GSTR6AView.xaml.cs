/*
 * WPF UserControl whose visual content is defined only in its XAML markup.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR6AView : UserControl
    {
        public GSTR6AView()
        {
            InitializeComponent();
        }
    }
}
