/*
 * WPF UserControl shell: constructing it just builds the element tree declared in XAML.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR3BView : UserControl
    {
        public GSTR3BView()
        {
            InitializeComponent();
        }
    }
}
