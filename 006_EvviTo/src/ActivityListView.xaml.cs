using System.Windows.Controls;
namespace EvviTo
{
    /// <summary>
    /// Interaction logic for ActivityListView.xaml
    /// </summary>
    public partial class ActivityListView : UserControl
    {
        public ActivityListView()
        {
            // Caliburn.Micro matches controls by x:Name, so renaming the toggles, date pickers or
            // grid unbinds them.
            InitializeComponent();
        }
    }
}
