using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR1AView : UserControl
    {
        /// <summary>
        /// Hosts GSTR1AUpload; this view only wraps it.
        /// </summary>
        public GSTR1AView()
        {
            InitializeComponent();
        }
    }
}
