/*
 * Lets the user pick a file with the standard open-file dialog and exposes the chosen path as
 * FileName. FileName binds two-way by default, so a bound source receives the selection. The
 * layout root's DataContext is the control itself.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Syncfusion.Licensing;

namespace WAProAPI.Controls
{
    /// <summary>
    /// Interaction logic for SelFileControl.xaml
    /// </summary>
    public partial class SelFileControl : UserControl
    {
        /// <summary>
        /// Defaults to null; the Journal flag lets navigation journaling save and restore the
        /// value.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty =
         DependencyProperty.Register("FileName", typeof(string), typeof(SelFileControl),
         new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                            | FrameworkPropertyMetadataOptions.Journal));

        public string FileName
        {
            get
            {
                return (string)this.GetValue(FileNameProperty);
            }
            set
            {
                this.SetValue(FileNameProperty, value);
            }
        }
        public SelFileControl()
        {
            try
            {
                // License failures are ignored so construction continues.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            InitializeComponent();

            LayoutRoot.DataContext = this;
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            // ShowDialog returns bool?, and only an explicit true updates FileName. Cancelling
            // leaves the previous path.
            if (dlg.ShowDialog() == true)
            {
                FileName = dlg.FileName;
            }
        }
    }
}
