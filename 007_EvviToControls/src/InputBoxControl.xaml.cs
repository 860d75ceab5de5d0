using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls
{
    /// <summary>
    /// The prompt Shared.ShowInputBox / ShowPasswordBox hosts in its window: a title, a label and
    /// either a text box or a password box. OK keeps what was typed, Cancel clears it; both close
    /// the hosting window.
    /// </summary>
    public partial class InputBoxControl : UserControl
    {
        public InputBoxControl(string Title, string InputLabelText, Visibility PasswordBoxVisibility, Visibility InputBoxVisibility)
        {
            InitializeComponent();
            txtTitle.Text = Title;
            txtInputLabel.Text = InputLabelText;
            this.PasswordBoxVisibility = PasswordBoxVisibility;
            this.InputBoxVisibility = InputBoxVisibility;
            txtPassword.Visibility = PasswordBoxVisibility;
            txtInput.Visibility = InputBoxVisibility;
            UserInput = "";
            UserPassword = "";
            Loaded += (s, e) =>
            {
                if (InputBoxVisibility == Visibility.Visible) txtInput.Focus(); else txtPassword.Focus();
            };
        }

        public Visibility PasswordBoxVisibility { get; private set; }

        public Visibility InputBoxVisibility { get; private set; }

        public string UserInput { get; private set; }

        public string UserPassword { get; private set; }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            UserInput = txtInput.Text;
            UserPassword = txtPassword.Password;
            Window.GetWindow(this)?.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            UserInput = "";
            UserPassword = "";
            Window.GetWindow(this)?.Close();
        }
    }
}
