using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The GSTIN master of a taxpayer (GSTINMasterViewModel): import, verify and edit the list.
    /// </summary>
    public partial class GSTINMasterView : UserControl
    {
        public GSTINMasterView()
        {
            InitializeComponent();
        }
    }
}
