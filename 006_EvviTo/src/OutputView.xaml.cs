using System.Windows.Controls;
namespace EvviTo
{
    /// <summary>
    /// Interaction logic for OutputView.xaml
    /// </summary>
    public partial class OutputView : UserControl
    {
        public OutputView()
        {
            // The XAML holds only an empty Grid, so loading it creates no named controls.
            InitializeComponent();
        }
    }
}
