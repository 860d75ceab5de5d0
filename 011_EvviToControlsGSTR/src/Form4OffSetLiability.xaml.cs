/*
 * Code-behind for a WPF user control that exposes one dependency property holding a GSTR-4 tax
 * payable summary. It registers the Syncfusion license on construction and otherwise leaves
 * display to its markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr4Return.Gstr4Summary;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Form4OffSetLiability.xaml
    /// </summary>
    public partial class Form4OffSetLiability : UserControl
    {
        public Form4OffSetLiability()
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
        /// The literal name must stay equal to the CLR property name below, since the wrapper reads
        /// and writes through this field.
        /// </summary>
        public static readonly DependencyProperty OffsetLiabilityProperty = DependencyProperty.Register("OffsetLiability", typeof(TaxPayableSummary), typeof(Form4OffSetLiability), new PropertyMetadata(default(TaxPayableSummary)));

        public TaxPayableSummary OffsetLiability
        {
            get { return (TaxPayableSummary)GetValue(OffsetLiabilityProperty); }
            set { SetValue(OffsetLiabilityProperty, value); }
        }
    }
}
