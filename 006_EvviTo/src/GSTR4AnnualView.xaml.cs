/*
 * WPF UserControl; its constructor calls the generated InitializeComponent to build the XAML
 * layout.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR4AnnualView : UserControl
    {
        public GSTR4AnnualView()
        {
            InitializeComponent();
        }
    }
}
