/*
 * A WPF user control that keeps a Table7ReconciliationOfTaxableTurnover object in a dependency
 * property and raises CalculateTotalTable7 whenever a bound text box changes. The event carries a
 * null sender and null arguments, so a handler cannot tell which field changed and must recompute
 * from the whole table.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9C;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable7.xaml
    /// </summary>
    public partial class FormGSTR9CNewTable7 : UserControl
    {
        public event EventHandler CalculateTotalTable7;
        public FormGSTR9CNewTable7()
        {
            InitializeComponent();
            try
            {
                // Runs each time a control is built; any exception it throws is swallowed so
                // construction finishes.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
        }

        private static readonly DependencyProperty Table7_ReconciliationOfTaxableTurnoverProperty =
            DependencyProperty.Register("Table7_ReconciliationOfTaxableTurnover", typeof(Table7ReconciliationOfTaxableTurnover), typeof(FormGSTR9CNewTable7),
                new PropertyMetadata(null));

        public Table7ReconciliationOfTaxableTurnover Table7_ReconciliationOfTaxableTurnover
        {
            get { return (Table7ReconciliationOfTaxableTurnover)GetValue(Table7_ReconciliationOfTaxableTurnoverProperty); }
            set { SetValue(Table7_ReconciliationOfTaxableTurnoverProperty, value); }
        }

        private void CalculateTotalForTable7(object sender, TextChangedEventArgs e)
        {
            // Does nothing when no handler is subscribed.
            CalculateTotalTable7?.Invoke(null, null);
        }
    }
}
