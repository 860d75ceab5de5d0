/*
 * Code-behind for a WPF user control that shows an offset-liability panel model held in a
 * dependency property. It turns text edits into two parameterless events so the host can recompute
 * balance tax payable and net payable. The constructor loads the markup first, then registers the
 * Syncfusion license.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Form3BOffSetLiability.xaml
    /// </summary>
    public partial class Form3BOffSetLiability : UserControl
    {
        public Form3BOffSetLiability()
        {
            InitializeComponent();
            // Any exception from license registration is discarded, so the control still finishes
            // constructing.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }
        }
        public static readonly DependencyProperty OffsetLiabilityProperty = DependencyProperty.Register(
            nameof(OffsetLiability), typeof(Form3BOffsetLiabilityPanelModel),
            typeof(Form3BOffSetLiability), new PropertyMetadata(default(Form3BOffsetLiabilityPanelModel)));

        public Form3BOffsetLiabilityPanelModel OffsetLiability
        {
            get { return (Form3BOffsetLiabilityPanelModel)GetValue(OffsetLiabilityProperty); }
            set { SetValue(OffsetLiabilityProperty, value); }
        }
        /// <summary>
        /// Both events are raised with a null sender and null arguments, so a subscriber cannot
        /// tell which box changed and must reread the model itself.
        /// </summary>
        public event EventHandler GetBalanceTaxPayable;
        public event EventHandler GetNetPayable;
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        private void BalanceTaxPayable(object sender, TextChangedEventArgs e)
        {
            GetBalanceTaxPayable?.Invoke(null, null);
        }
        private void CalculateObneVioPayable(object sender, TextChangedEventArgs e)
        {
            GetNetPayable?.Invoke(null, null);
        }
    }

}
