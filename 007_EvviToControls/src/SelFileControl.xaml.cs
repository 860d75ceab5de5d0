/*
 * A path picker: the Browse button opens either a folder dialog or a file-open dialog depending on
 * SelDirectory, writes the chosen path to FileName and then raises BrowseClick. FileName binds
 * two-way by default, so a path picked here reaches a bound source without Mode=TwoWay.
 */
#pragma warning disable 1591

namespace EvviTo.Controls {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;

    /// <summary>
    /// Interaction logic for SelFileControl.xaml
    /// </summary>
    public partial class SelFileControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(SelFileControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty SelDirectoryProperty = DependencyProperty.Register("SelDirectory", typeof(bool), typeof(SelFileControl), new PropertyMetadata(false));

        public string FileName
        {
            get { return ((string)GetValue(FileNameProperty)); }
            set { SetValue(FileNameProperty, value); }
        }

        public bool SelDirectory
        {
            get { return ((bool)GetValue(SelDirectoryProperty)); }
            set { SetValue(SelDirectoryProperty, value); }
        }

        public SelFileControl()
        {
            InitializeComponent();

            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            // Bindings inside LayoutRoot target this control's own properties rather than the
            // host's DataContext.
            LayoutRoot.DataContext = this;
        }

        public event EventHandler BrowseClick;
        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelDirectory)
            {
                // The folder dialog opens at the current FileName and may create new folders; only
                // OK replaces FileName.
                FolderBrowserDialog Browse = new FolderBrowserDialog { Description = "Select Folder", SelectedPath = this.FileName, ShowNewFolderButton = true };
                if (Browse.ShowDialog() == DialogResult.OK)
                    this.FileName = Browse.SelectedPath;

            }
            else
            {
                Microsoft.Win32.OpenFileDialog Browse = new Microsoft.Win32.OpenFileDialog();
                // ShowDialog returns bool?, so == true skips both a false and a null result.
                if (Browse.ShowDialog() == true)
                    this.FileName = Browse.FileName;

            }
            // Raised even when a dialog was cancelled, so handlers should read FileName rather
            // than assume a new path was chosen.
            if (BrowseClick != null)
            {
                BrowseClick(sender, e);
            }
        }
    }
}
#pragma warning restore 1591
