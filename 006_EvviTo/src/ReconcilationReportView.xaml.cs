using System.Windows.Controls;
namespace EvviTo
{
    /// <summary>
    /// Interaction logic for ReconcilationReportView.xaml
    /// </summary>
    public partial class ReconcilationReportView : UserControl
    {
        public ReconcilationReportView()
        {
            InitializeComponent();
        }
    }
}
