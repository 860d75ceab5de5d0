/*
 * Displays a Table15OtherInfoDemandsAndRefunds object through one dependency property;
 * construction loads the XAML layout and then registers the Syncfusion license.
 */
using System.Windows.Controls;
using System.Windows;
using static EvviTo.Core.Gstr9;
using Syncfusion.Licensing;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table15.xaml
    /// </summary>
    public partial class FormGSTR9Table15 : UserControl
    {
        #region Constructors
        public FormGSTR9Table15()
        {
            InitializeComponent();
            try
            {
                // Any exception thrown here is ignored, so construction completes even if
                // registration fails.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
        }
        #endregion Constructors

        #region Public Properties

        public Table15OtherInfoDemandsAndRefunds Table15_OtherInfoDemandsAndRefunds
        {
            get { return (Table15OtherInfoDemandsAndRefunds)GetValue(Table15_OtherInfoDemandsAndRefundsProperty); }
            set { SetValue(Table15_OtherInfoDemandsAndRefundsProperty, value); }
        }

        /// <summary>
        /// The null default means the property reads null until a caller or binding supplies a
        /// Table15OtherInfoDemandsAndRefunds instance.
        /// </summary>
        private static readonly DependencyProperty Table15_OtherInfoDemandsAndRefundsProperty =
            DependencyProperty.Register("Table15_OtherInfoDemandsAndRefunds", typeof(Table15OtherInfoDemandsAndRefunds), typeof(FormGSTR9Table15), new PropertyMetadata(null));

        #endregion Public Properties
    }
}
