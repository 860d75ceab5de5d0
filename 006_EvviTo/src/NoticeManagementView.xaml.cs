/*
 * Code-behind for a WPF UserControl; InitializeComponent builds its XAML-declared content on
 * construction.
 */
using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class NoticeManagementView : UserControl
    {
        public NoticeManagementView()
        {
            InitializeComponent();
        }
    }
}
