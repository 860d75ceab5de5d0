using System.Windows.Controls;

namespace EvviTo
{
    /// <summary>
    /// Free licence registration (RegisterFreeLicenseViewModel): the user's details, the OTP and the outcome of the registration calls.
    /// </summary>
    public partial class RegisterFreeLicenseView : UserControl
    {
        public RegisterFreeLicenseView()
        {
            InitializeComponent();
        }
    }
}
