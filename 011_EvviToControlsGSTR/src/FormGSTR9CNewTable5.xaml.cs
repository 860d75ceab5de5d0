/*
 * A WPF user control that holds a Table5ReconciliationOfGrossTurnover object in a dependency
 * property and reports text edits through the CalculateTotalTable5 event. When the text-changed
 * handler runs, it raises that event with no sender or arguments, so subscribers must read the
 * table data themselves to recompute totals.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable5.xaml
    /// </summary>
    public partial class FormGSTR9CNewTable5 : UserControl
    {
        public event EventHandler CalculateTotalTable5;
        public FormGSTR9CNewTable5()
        {
            InitializeComponent();
            try
            {
                // Runs on every construction, and any exception it throws is swallowed so the
                // control still loads.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The default is null, so the getter returns null until a caller or binding sets a value.
        /// </summary>
        private static readonly DependencyProperty Table5_ReconciliationOfGrossTurnoverProperty =
            DependencyProperty.Register("Table5_ReconciliationOfGrossTurnover", typeof(Table5ReconciliationOfGrossTurnover), typeof(FormGSTR9CNewTable5),
                new PropertyMetadata(null));

        public Table5ReconciliationOfGrossTurnover Table5_ReconciliationOfGrossTurnover
        {
            get { return (Table5ReconciliationOfGrossTurnover)GetValue(Table5_ReconciliationOfGrossTurnoverProperty); }
            set { SetValue(Table5_ReconciliationOfGrossTurnoverProperty, value); }
        }

        private void CalculateTotalForTable5(object sender, TextChangedEventArgs e)
        {
            CalculateTotalTable5?.Invoke(null, null);
        }
    }
}
