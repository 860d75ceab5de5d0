/*
 * Holds a Table8OtherItcRelatedInfo value as a bindable dependency property and passes text edits
 * on as a CalculateTotalForTable8 event, so a subscriber can recompute totals.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    ///     Interaction logic for FormGSTR9Table8.xaml
    /// </summary>
    public partial class FormGSTR9Table8 : UserControl
    {

        #region Table8_OtherItcRelatedInfoProperty

        /// <summary>
        /// Registered under the same name as the CLR wrapper below, with a null default, so the
        /// property reads null until a binding or caller sets it.
        /// </summary>
        private static readonly DependencyProperty Table8_OtherItcRelatedInfoProperty =
            DependencyProperty.Register("Table8_OtherItcRelatedInfo", typeof (Table8OtherItcRelatedInfo),
                typeof (FormGSTR9Table8), new PropertyMetadata(null));

        public Table8OtherItcRelatedInfo Table8_OtherItcRelatedInfo
        {
            get { return (Table8OtherItcRelatedInfo) GetValue(Table8_OtherItcRelatedInfoProperty); }
            set { SetValue(Table8_OtherItcRelatedInfoProperty, value); }
        }

        #endregion
        

        public FormGSTR9Table8()
        {
            InitializeComponent();
            try
            {
                // Any exception from license registration is caught and ignored, so the control
                // still finishes constructing.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
        }

        private void CalculateTotalTable8(object sender, TextChangedEventArgs e)
        {
            // Raised with a null sender and null args, so subscribers cannot rely on either; the
            // ?. skips the call when nothing has subscribed.
            CalculateTotalForTable8?.Invoke(null, null);
        }
        public event EventHandler CalculateTotalForTable8;
    }
}
