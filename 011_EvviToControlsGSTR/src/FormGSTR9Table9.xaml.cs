/*
 * Holds a Table9DetailsOfTaxPaid value as a bindable dependency property and registers the
 * Syncfusion license when constructed; unlike the Table 8 control, it raises no recalculation
 * event.
 */
#region

using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table9.xaml
    /// </summary>
    public partial class FormGSTR9Table9 : UserControl
    {


        #region Table9_DetailsOfTaxPaidProperty

        /// <summary>
        /// The default is null, so the getter's cast returns null until a value is bound or
        /// assigned.
        /// </summary>
        private static readonly DependencyProperty Table9_DetailsOfTaxPaidProperty =
            DependencyProperty.Register("Table9_DetailsOfTaxPaid", typeof (Table9DetailsOfTaxPaid),
                typeof (FormGSTR9Table9), new PropertyMetadata(null));

        public Table9DetailsOfTaxPaid Table9_DetailsOfTaxPaid
        {
            get { return (Table9DetailsOfTaxPaid) GetValue(Table9_DetailsOfTaxPaidProperty); }
            set { SetValue(Table9_DetailsOfTaxPaidProperty, value); }
        }

        #endregion




        public FormGSTR9Table9()
        {
            InitializeComponent();
            try
            {
                // Registration runs after InitializeComponent, and any exception it throws is
                // caught and ignored.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
        }
    }
}
