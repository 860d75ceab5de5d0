/*
 * Code-behind for a WPF user control that holds an auditor recommendation on additional liability
 * in a dependency property for its markup to use. Construction loads the markup, then registers
 * the Syncfusion license and ignores any failure.
 */
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewAdditionalLiability.xaml
    /// </summary>
    public partial class FormGSTR9CNewAdditionalLiability : UserControl
    {
        public FormGSTR9CNewAdditionalLiability()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Other code reads and writes this value only through the public wrapper below, which
        /// calls GetValue and SetValue.
        /// </summary>
        private static readonly DependencyProperty AuditorRecomOnAdditionalLiabilityProperty = DependencyProperty.Register("AuditorRecomOnAdditionalLiability", typeof(AuditorRecommendationOnAdditionalLiability), typeof(FormGSTR9CNewAdditionalLiability), new PropertyMetadata(default(AuditorRecommendationOnAdditionalLiability)));

        public AuditorRecommendationOnAdditionalLiability AuditorRecomOnAdditionalLiability
        {
            get { return (AuditorRecommendationOnAdditionalLiability)GetValue(AuditorRecomOnAdditionalLiabilityProperty); }
            set { SetValue(AuditorRecomOnAdditionalLiabilityProperty, value); }
        }
    }
}
