// The code-behind of GSTR1View.xaml (GSTR1View.xaml.cs holds the view model, GSTR1ViewModel).
using System.Windows.Controls;

namespace EvviTo
{
    public partial class GSTR1View : UserControl
    {
        /// <summary>
        /// Hosts GSTR1Upload; this view only wraps it.
        /// </summary>
        public GSTR1View()
        {
            InitializeComponent();
        }
    }
}
