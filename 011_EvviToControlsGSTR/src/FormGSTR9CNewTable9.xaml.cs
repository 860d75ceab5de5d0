/*
 * A WPF user control that exposes a Table 9 reconciliation object through a dependency property
 * and turns text-change notifications into a CalculateTotalTable9 event, leaving the totalling
 * itself to subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    public partial class FormGSTR9CNewTable9 : UserControl
    {
        /// <summary>
        /// Registered with a null default, so the property reads null until a binding or caller
        /// assigns an object.
        /// </summary>
        private static readonly DependencyProperty Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty = DependencyProperty.Register("Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable", typeof(Table9ReconciliationOfRateWiseLiabilityAndAmtPayable), typeof(FormGSTR9CNewTable9), new PropertyMetadata(null));

        public Table9ReconciliationOfRateWiseLiabilityAndAmtPayable Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable
        {
            get { return (Table9ReconciliationOfRateWiseLiabilityAndAmtPayable)GetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty); }
            set { SetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty, value); }
        }

        public event EventHandler CalculateTotalTable9;

        public FormGSTR9CNewTable9()
        {
            InitializeComponent();

            try
            {
                // Any exception from license registration is swallowed so the control still
                // constructs.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
                // ignored
            }
        }

        private void CalculateTotalForTable9(object sender, TextChangedEventArgs e)
        {
            // Sender and arguments are both null, so handlers cannot tell which text box changed.
            CalculateTotalTable9?.Invoke(null, null);
        }
    }
}
