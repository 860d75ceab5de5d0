using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Licence registration (RegistrationViewModel): the TPCRN, location and site key, and the activation form.
    /// </summary>
    public partial class RegistrationView : UserControl
    {
        public RegistrationView()
        {
            InitializeComponent();
        }
    }
}
