using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// The auditor master (AuditorMasterViewModel): the auditors' grid, saved row by row.
    /// </summary>
    public partial class AuditorMasterView : UserControl
    {
        public AuditorMasterView()
        {
            InitializeComponent();
        }
    }
}
