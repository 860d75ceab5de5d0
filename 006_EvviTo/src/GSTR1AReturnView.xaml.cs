using System.Windows;
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for GSTR1AReturnView.xaml
    /// </summary>
    public partial class GSTR1AReturnView : UserControl
    {
        /// <summary>
        /// Code-behind only builds the XAML; the GSTR1A control inside it does the screen work.
        /// </summary>
        public GSTR1AReturnView()
        {
            InitializeComponent();
        }
    }
}
