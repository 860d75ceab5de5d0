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
            // Caliburn.Micro binds cboYear, cboMonth, cboSelectForm and the other controls by
            // x:Name, so keep those names.
            InitializeComponent();
        }
    }
}
