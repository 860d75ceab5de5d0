/*
 * Presents a Table10PrevYearTranDeclaredInCurrentFY object, stored in a dependency property, and
 * turns text edits into a CalculateTotalForTable10 event so its owner can recompute totals.
 */
using Syncfusion.Licensing;
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for FormGSTR9Table10.xaml
    /// </summary>
    public partial class FormGSTR9Table10 : UserControl
    {
        #region Constructors
        public FormGSTR9Table10()
        {
            InitializeComponent();
            try
            {
                // Any exception from license registration is discarded, so the control is still
                // created.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
        }
        #endregion Constructors

        #region Public Properties
        public Table10PrevYearTranDeclaredInCurrentFY Table10_PrevYearTranDeclaredInCurrentFY
        {
            get { return (Table10PrevYearTranDeclaredInCurrentFY)GetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty); }
            set { SetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty, value); }
        }

        /// <summary>
        /// The default is null, so the property reads null until a caller or binding assigns a
        /// table object.
        /// </summary>
        private static readonly DependencyProperty Table10_PrevYearTranDeclaredInCurrentFYProperty =
            DependencyProperty.Register("Table10_PrevYearTranDeclaredInCurrentFY", typeof(Table10PrevYearTranDeclaredInCurrentFY), typeof(FormGSTR9Table10), new PropertyMetadata(null));

        public event EventHandler CalculateTotalForTable10;
        #endregion Public Properties

        #region Function
        private void CalculateTotalTable10(object sender, TextChangedEventArgs e)
        {
            // Handles TextChanged and passes null as both sender and arguments, so subscribers get
            // no source or change details; with no subscriber nothing happens.
            CalculateTotalForTable10?.Invoke(null, null);
        }
        #endregion
    }
}
