/*
 * Shows a Table14DifferentialTaxPaid object held in a single dependency property; the constructor
 * builds the XAML tree first and then registers the Syncfusion license.
 */
using System.Windows.Controls;
using System.Windows;
using static EvviTo.Core.Gstr9;
using Syncfusion.Licensing;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table14.xaml
    /// </summary>
    public partial class FormGSTR9Table14 : UserControl
    {
        #region Constructors
        public FormGSTR9Table14()
        {
            InitializeComponent();
            try
            {
                // Registration failures are swallowed by the empty catch, so the control still
                // loads.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
        }
        #endregion Constructors

        #region Public Properties

        public Table14DifferentialTaxPaid Table14_DifferentialTaxPaid
        {
            get { return (Table14DifferentialTaxPaid)GetValue(Table14_DifferentialTaxPaidProperty); }
            set { SetValue(Table14_DifferentialTaxPaidProperty, value); }
        }

        /// <summary>
        /// Registered with a null default, so bindings see null until a Table14DifferentialTaxPaid
        /// instance is set.
        /// </summary>
        private static readonly DependencyProperty Table14_DifferentialTaxPaidProperty =
            DependencyProperty.Register("Table14_DifferentialTaxPaid", typeof(Table14DifferentialTaxPaid), typeof(FormGSTR9Table14), new PropertyMetadata(null));

        #endregion Public Properties
    }
}
