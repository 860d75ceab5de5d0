using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for MenuView.xaml
    /// </summary>
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            // Caliburn.Micro convention binding attaches to the Menu element through its x:Name.
            InitializeComponent();
        }
    }
}
