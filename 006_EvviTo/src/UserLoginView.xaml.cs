/*
 * Code-behind for the login view; it builds the XAML controls and then puts keyboard focus in the
 * password box.
 */
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using System.ComponentModel.Composition;


namespace EvviTo
{
    /// <summary>
    /// Interaction logic for UserLoginView.xaml
    /// </summary>
    
        public partial class UserLoginView : UserControl
    {
        public UserLoginView()
        {
            InitializeComponent();
            // txtPassword exists only after InitializeComponent, so this call must come after it.
            this.txtPassword.Focus();
        }
    }
}
