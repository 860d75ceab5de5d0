/*
 * Code-behind for a WPF user control that holds a Table 12 net ITC reconciliation model in a
 * dependency property. It relays text edits as a CalculateTotalTable12 event, letting the owner
 * recompute the table total.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable12.xaml
    /// </summary>
    public partial class FormGSTR9CNewTable12 : UserControl
    {
        public FormGSTR9CNewTable12()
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
        /// Matches the TextChanged handler signature. Each call raises the event with a null sender
        /// and null arguments, so a handler recomputes from the model rather than from the edited
        /// box.
        /// </summary>
        private void CalculateTotalForTable12(object sender, TextChangedEventArgs e)
        {
            CalculateTotalTable12?.Invoke(null, null);
        }

        public event EventHandler CalculateTotalTable12;

        private static readonly DependencyProperty Table12_ReconciliationOfNetItcProperty = DependencyProperty.Register(nameof(Table12_ReconciliationOfNetItc), typeof(Table12ReconciliationOfNetItc), typeof(FormGSTR9CNewTable12), new PropertyMetadata(default(Table12ReconciliationOfNetItc)));

        public Table12ReconciliationOfNetItc Table12_ReconciliationOfNetItc
        {
            get { return (Table12ReconciliationOfNetItc)GetValue(Table12_ReconciliationOfNetItcProperty); }
            set { SetValue(Table12_ReconciliationOfNetItcProperty, value); }
        }
    }
}
