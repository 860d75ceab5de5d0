/*
 * A code-behind window that only loads its XAML; WpfPopupManager sets its size, owner and content.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace EvviTo.Controls
{
    /// <summary>
    /// Interaction logic for WpfPopupOverlayWindow.xaml
    /// </summary>
    public partial class WpfPopupOverlayWindow : Window
    {
        public WpfPopupOverlayWindow()
        {
              InitializeComponent();
        }
    }
}
