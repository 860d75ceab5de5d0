/*
 * Hosts a Table5DetailsOfOutSupplyDuringFyNoTaxPayable object in a dependency property and turns
 * each text change it handles into a CalculateTotalForTable5 event, so a subscriber can recompute
 * totals.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table5.xaml
    /// </summary>
    public partial class FormGSTR9Table5 : UserControl
    {
        public FormGSTR9Table5()
        {
            InitializeComponent();
            // Any exception from license registration is swallowed, so construction still
            // completes.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
                // ignored
            }
        }

        public event EventHandler CalculateTotalForTable5;

        #region Table5_DetailsOfOutSupplyDuringFyNoTaxPayable Properties

        /// <summary>
        /// The default is null, so the getter returns null until a value is set or bound.
        /// </summary>
        private static readonly DependencyProperty Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty =
            DependencyProperty.Register("Table5_DetailsOfOutSupplyDuringFyNoTaxPayable", typeof (Table5DetailsOfOutSupplyDuringFyNoTaxPayable),
                typeof (FormGSTR9Table5), new PropertyMetadata(null));

        public Table5DetailsOfOutSupplyDuringFyNoTaxPayable Table5_DetailsOfOutSupplyDuringFyNoTaxPayable
        {
            get
            {
                return
                    (Table5DetailsOfOutSupplyDuringFyNoTaxPayable)
                        GetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty);
            }
            set { SetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty, value); }
        }

        #endregion

        private void CalculateTotalTable5(object sender, TextChangedEventArgs e)
        {
            // Sender and args are both passed as null, so handlers cannot rely on them; with no
            // subscribers nothing happens.
            if (CalculateTotalForTable5 != null) CalculateTotalForTable5(null, null);
        }
    }
}
