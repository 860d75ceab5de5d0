/*
 * WPF UserControl whose constructor loads its XAML markup and nothing more.
 */
using System.Windows.Controls;

namespace EvviTo
{
    public partial class LedgerView : UserControl
    {
        public LedgerView()
        {
            InitializeComponent();
        }
    }
}
