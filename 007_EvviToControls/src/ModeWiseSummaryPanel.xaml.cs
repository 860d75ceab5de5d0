/*
 * Builds the panel from its XAML, then registers the Syncfusion license key from SFLicense,
 * ignoring any exception so the panel is still created if registration fails.
 */
#pragma warning disable 1591

namespace EvviTo.Controls {
    /// <summary>
    /// Interaction logic for ModeWiseSummaryPanel.xaml
    /// </summary>
    public partial class ModeWiseSummaryPanel : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        public ModeWiseSummaryPanel()
        {
            this.InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch
            {

            }
        }
    }
}
