using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls
{
    /// <summary>
    /// The box WpfPopupManager shows in its overlay window: the content drawn by
    /// WpfPopupTemplateSelector, with a close button that closes the overlay.
    /// </summary>
    public partial class WpfPopup : ContentControl
    {
        public WpfPopup()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this)?.Close();
        }
    }
}
