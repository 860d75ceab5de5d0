using System.Windows.Controls;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class GSTR1AView : UserControl
    {
        /// <summary>
        /// Hosts GSTR1AUpload; the GSTR-1A screen's work is done by the shared control.
        /// </summary>
        public GSTR1AView()
        {
            InitializeComponent();
        }
    }
}
