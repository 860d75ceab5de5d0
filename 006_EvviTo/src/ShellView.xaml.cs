using System.Windows;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : Window
    {
        public ShellView()
        {
            // Caliburn.Micro fills the ContentControl named Docking by its x:Name, so keep that
            // name.
            InitializeComponent();
        }
    }
}
