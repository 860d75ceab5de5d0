using System.Windows;
using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for ImpExTempView.xaml
    /// </summary>
    public partial class ImpExTempView : UserControl
    {
        public ImpExTempView()
        {
            // The XAML binds its controls to the view model explicitly; the actions name cboYear
            // and cboMonth as parameters, so keep those names.
            InitializeComponent();
        }
    }
}
