/*
 * Code-behind for a WPF user control that keeps a Table 11 model of additional amount payable but
 * not paid in a dependency property. No logic runs beyond construction.
 */
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable11.xaml
    /// </summary>
    public partial class FormGSTR9CNewTable11 : UserControl
    {
        public FormGSTR9CNewTable11()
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
        /// nameof ties the registered name to the wrapper property, so renaming the property keeps
        /// the two in step. The metadata default is default of the model type.
        /// </summary>
        private static readonly DependencyProperty Table11_AdditionalAmtPayableButNotPaidProperty = DependencyProperty.Register(nameof(Table11_AdditionalAmtPayableButNotPaid), typeof(Table11AdditionalAmtPayableButNotPaid), typeof(FormGSTR9CNewTable11), new PropertyMetadata(default(Table11AdditionalAmtPayableButNotPaid)));

        public Table11AdditionalAmtPayableButNotPaid Table11_AdditionalAmtPayableButNotPaid
        {
            get { return (Table11AdditionalAmtPayableButNotPaid)GetValue(Table11_AdditionalAmtPayableButNotPaidProperty); }
            set { SetValue(Table11_AdditionalAmtPayableButNotPaidProperty, value); }
        }
    }
}
