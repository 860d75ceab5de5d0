using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Licence activation (RegistrationNewViewModel): user ID, password and location of the online licence.
    /// </summary>
    public partial class RegistrationNewView : UserControl
    {
        public RegistrationNewView()
        {
            InitializeComponent();
        }
    }
}
