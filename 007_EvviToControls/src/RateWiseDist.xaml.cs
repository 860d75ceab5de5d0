/*
 * Builds the chart from XAML, registers the Syncfusion license ignoring any failure, then runs
 * Animate3D on DoughnutChart; that must follow InitializeComponent, since the animation's end
 * values are the chart's Rotation and Tilt as loaded there.
 */
#pragma warning disable 1591

namespace EvviTo.Controls {
    /// <summary>
    /// Interaction logic for RateWiseDist.xaml
    /// </summary>
    public partial class RateWiseDist : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Initializes chart for animation.
        /// </summary>
        public RateWiseDist()
        {
            this.InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            EvviTo.Controls.Animation.Animate3D(DoughnutChart);
        }
    }
}
