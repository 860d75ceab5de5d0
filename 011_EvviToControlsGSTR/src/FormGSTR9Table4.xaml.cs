/*
 * Holds a table 4 data object for the GSTR-9 form in a user control and tells subscribers when a
 * text field changes so they can recompute totals. The control does no arithmetic itself; it only
 * forwards each change through its event.
 */
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table4.xaml
    /// </summary>
    public partial class FormGSTR9Table4 : UserControl
    {
        public Table4DetailsOfAdvInOutDuringFyTaxPayable Table4_DetailsOfAdvInOutDuringFyTaxPayable
        {
            get { return (Table4DetailsOfAdvInOutDuringFyTaxPayable)GetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty); }
            set { SetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty, value); }
        }

        /// <summary>
        /// The default is null, so the getter returns null until a value is assigned or bound.
        /// </summary>
        private static readonly DependencyProperty Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty =
            DependencyProperty.Register("Table4_DetailsOfAdvInOutDuringFyTaxPayable", typeof(Table4DetailsOfAdvInOutDuringFyTaxPayable), typeof(FormGSTR9Table4), new PropertyMetadata(null));

        public event EventHandler CalculateTotalForTable4;
        public FormGSTR9Table4()
        {
            InitializeComponent();
            try
            {
                // Any failure to register the license is swallowed, so the control still
                // constructs.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
        }
        private void CalculateTotalTable4(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Sender and arguments are both passed as null, so handlers must not read them.
            CalculateTotalForTable4?.Invoke(null, null);
        }
    }
}
