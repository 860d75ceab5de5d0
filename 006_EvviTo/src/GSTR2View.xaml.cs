/*
 * Code-behind for a WPF user control; the constructor loads the layout declared in the matching
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for GSTR2View.xaml
    /// </summary>
    public partial class GSTR2View : UserControl
    {
        public GSTR2View()
        {
            // Must run first in the constructor so the XAML-declared controls exist before any
            // code uses them.
            InitializeComponent();
        }

        private void btnUploadData_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
