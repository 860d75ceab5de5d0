using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The GSP API transaction logs (GSPTxnLogViewModel): daily, daily summary and monthly summary.
    /// </summary>
    public partial class GSPTxnLogView : UserControl
    {
        public GSPTxnLogView()
        {
            InitializeComponent();
        }
    }
}
