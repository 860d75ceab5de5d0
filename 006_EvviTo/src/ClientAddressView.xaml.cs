using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The client's address for the licence (ClientAddressViewModel).
    /// </summary>
    public partial class ClientAddressView : UserControl
    {
        public ClientAddressView()
        {
            InitializeComponent();
        }
    }
}
