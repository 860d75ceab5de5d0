/*
 * Code-behind for the taxpayer deletion log view; it only loads XAML.
 */
using System.Windows.Controls;

namespace EvviTo
{    
    public partial class TaxPayerDeletionLogView : UserControl
    {
        public TaxPayerDeletionLogView()
        {
            InitializeComponent();
        }
    }
}
