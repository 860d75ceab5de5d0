/*
 * Code-behind for a WPF user control that holds a Table 14 model reconciling ITC declared in
 * GSTR-9 with ITC availed, stored in a dependency property. It forwards text edits as a
 * CalculateTotalTable14 event so the owner can refresh totals.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable14.xaml
    /// </summary>
    public partial class FormGSTR9CNewTable14 : UserControl
    {
        public FormGSTR9CNewTable14()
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
        /// Every text change raises the event once, with a null sender and null arguments. It does
        /// nothing when no handler is attached, and attached handlers run synchronously before this
        /// call returns.
        /// </summary>
        private void CalculateTotalForTable14(object sender, TextChangedEventArgs e)
        {
            CalculateTotalTable14?.Invoke(null, null);
        }

        public event EventHandler CalculateTotalTable14;

        private static readonly DependencyProperty Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty = DependencyProperty.Register(nameof(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail), typeof(Table14ReconciliationOfItcDeclInGstr9WithItcAvail), typeof(FormGSTR9CNewTable14), new PropertyMetadata(default(Table14ReconciliationOfItcDeclInGstr9WithItcAvail)));

        public Table14ReconciliationOfItcDeclInGstr9WithItcAvail Table14_ReconciliationOfItcDeclInGstr9WithItcAvail
        {
            get { return (Table14ReconciliationOfItcDeclInGstr9WithItcAvail)GetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty); }
            set { SetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty, value); }
        }
    }
}
