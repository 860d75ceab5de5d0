using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9CNewTable16.xaml, written as FormGSTR9CNewTable11 is.
    /// </summary>
    public partial class FormGSTR9CNewTable16 : UserControl
    {
        public FormGSTR9CNewTable16()
        {
            InitializeComponent();
        }

        private static readonly DependencyProperty Table16_TaxPayableOnUnReconciledDifferenceInItcProperty = DependencyProperty.Register(nameof(Table16_TaxPayableOnUnReconciledDifferenceInItc), typeof(Table16TaxPayableOnUnReconciledDifferenceInItc), typeof(FormGSTR9CNewTable16), new PropertyMetadata(default(Table16TaxPayableOnUnReconciledDifferenceInItc)));

        public Table16TaxPayableOnUnReconciledDifferenceInItc Table16_TaxPayableOnUnReconciledDifferenceInItc
        {
            get { return (Table16TaxPayableOnUnReconciledDifferenceInItc)GetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty); }
            set { SetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty, value); }
        }
    }
}
