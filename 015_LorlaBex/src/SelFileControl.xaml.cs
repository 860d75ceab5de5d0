/*
 * A file-picker control: Browse_Click opens an open-file dialog and writes the chosen path into
 * FileName, which binds two-way by default so the bound source receives it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace LorlaBex
{
    /// <summary>
    /// Interaction logic for SelFileControl.xaml
    /// </summary>
    public partial class SelFileControl : UserControl
    {
        /// <summary>
        /// Journal keeps the value in navigation journal entries, and the value stays null until a
        /// file is chosen.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = 
            DependencyProperty.Register("FileName", typeof(string), typeof(SelFileControl), 
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | 
                    FrameworkPropertyMetadataOptions.Journal));
        public string FileName
        {
            get
            {
                return (string)GetValue(FileNameProperty);
            }
            set
            {
                SetValue(FileNameProperty, value);
            }
        }

        public SelFileControl()
        {
            InitializeComponent();

            // Registration errors are swallowed so the control still builds.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }; 
            
            LayoutRoot.DataContext = this;
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog( );

            // ShowDialog returns a nullable bool, and only true changes FileName, so cancelling or
            // closing the dialog keeps the previous path.
            if (dlg.ShowDialog(  ) == true)
            {
                FileName = dlg.FileName;
            }  

        }
    }
}
