using System.Windows.Controls;
using DockingAdapterMVVM;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for DockingAdapterView.xaml
    /// </summary>
    public partial class DockingAdapterView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the DockingAdapter named in the XAML; it must run before
        /// anything reads that field.
        /// </summary>
        public DockingAdapterView()
        {
            InitializeComponent();
        }
    }
}
