using System.Windows.Controls;
namespace EvviTo
{
    /// <summary>
    /// Interaction logic for GoodServiceListView.xaml
    /// </summary>
    public partial class GoodServiceListView : UserControl
    {
        public GoodServiceListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A change of tab reloads the code lists; the grids' own selection changes bubble up
        /// through the tab control and are passed over.
        /// </summary>
        private void tabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == tabMain && DataContext is GoodServiceListViewModel vm)
                vm.MainTabSelectionChanged();
        }
    }
}
