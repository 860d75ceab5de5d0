/*
 * Holds a Table6DetailsOfItcAvailedDuringFY object in a dependency property so it can be bound,
 * and turns text-change callbacks into the CalculateTotalForTable6 event so subscribers can
 * recompute totals.
 */
using Syncfusion.Windows.Shared;
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table6.xaml
    /// </summary>
    public partial class FormGSTR9Table6 : UserControl
    {
        /// <summary>
        /// The default value is null, so the property stays null until a host assigns it.
        /// </summary>
        private static readonly DependencyProperty Table6_DetailsOfItcAvailedDuringFYProperty =
      DependencyProperty.Register("Table6_DetailsOfItcAvailedDuringFY", typeof(Table6DetailsOfItcAvailedDuringFY), typeof(FormGSTR9Table6),
      new PropertyMetadata(null));

        public Table6DetailsOfItcAvailedDuringFY Table6_DetailsOfItcAvailedDuringFY
        {
            get { return (Table6DetailsOfItcAvailedDuringFY)GetValue(Table6_DetailsOfItcAvailedDuringFYProperty); }
            set { SetValue(Table6_DetailsOfItcAvailedDuringFYProperty, value); }
        }
        public event EventHandler CalculateTotalForTable6;

        public FormGSTR9Table6()
        {
            this.InitializeComponent();
            try
            {
                // Any exception from license registration is swallowed, so the control is still
                // constructed.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
        }
        private void CalculateTotalTable6(object sender, TextChangedEventArgs e)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (CalculateTotalForTable6 != null)
            {
                // Both sender and arguments are null, so handlers cannot tell which field or
                // control changed.
                CalculateTotalForTable6(null, null);
            }
        }
    }
}
