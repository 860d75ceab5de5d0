/*
 * Holds a return period and a liability type as bindable string properties, both empty by default.
 * Like the other ledger controls, its constructor tries to register the license and then creates
 * its GST session.
 */
using System;
using System.Windows;
using EvviTo.API;

namespace EvviTo.Controls.Common
{
    public partial class LiabilityLedgerDetails : ApiUCBase
    {
        public LiabilityLedgerDetails()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }
            // Registration failures are ignored so the session is still created.
            GstSession = new GSTSession(this, true, true);
        }

        public static readonly DependencyProperty ReturnPeriodProperty = DependencyProperty.Register("ReturnPeriod", typeof(string), typeof(LiabilityLedgerDetails), new PropertyMetadata(String.Empty));

        public string ReturnPeriod
        {
            get { return (string)GetValue(ReturnPeriodProperty); }
            set { SetValue(ReturnPeriodProperty, value); }
        }

        public static readonly DependencyProperty LiabilityTypeProperty = DependencyProperty.Register("LiabilityType", typeof(string), typeof(LiabilityLedgerDetails), new PropertyMetadata(String.Empty));

        public string LiabilityType
        {
            get { return (string)GetValue(LiabilityTypeProperty); }
            set { SetValue(LiabilityTypeProperty, value); }
        }
    }
}
