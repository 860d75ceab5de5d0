using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR2AnnualReconciliationView : UserControl
    {
        /// <summary>
        /// Hosts Gstr2AnnualReconciliation; this view only wraps it.
        /// </summary>
        public GSTR2AnnualReconciliationView()
        {
            InitializeComponent();
        }
    }
}
