/*
 * Declares a user control with string FromDate and ToDate dependency properties that default to an
 * empty string. Like CashLedger, it registers the Syncfusion license, makes itself the data
 * context of its root layout and creates a GSTSession in the constructor. Its click handler waits
 * ten milliseconds and returns without sending any request.
 */
using Syncfusion.Licensing;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common.Properties;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    public partial class CashLedgerDetailsAndSummary : ApiUCBase
    {
        /// <summary>
        /// Because the property is typed as string, dates pass through as text. The empty-string
        /// default means an unset value reads "" rather than null.
        /// </summary>
        public static readonly DependencyProperty FromDateProperty =
            DependencyProperty.Register("FromDate", typeof(string), typeof(CashLedgerDetailsAndSummary), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ToDateProperty =
                    DependencyProperty.Register("ToDate", typeof(string), typeof(CashLedgerDetailsAndSummary), new PropertyMetadata(string.Empty));
        public string decSummary;
        public CashLedgerDetailsAndSummary()
        {
            InitializeComponent();
            try
            {
                // Any registration error is swallowed, so construction always continues.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
                //ignored
            }
            CashLedgerDetailsAndSummRootLayout.DataContext = this;
            GstSession = new GSTSession(this);
        }

        public string FromDate
        {
            get { return (string)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }
        public string ToDate
        {
            get { return (string)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }
        private async void CashLedgerDetail_Click(object sender, RoutedEventArgs e)
        {
            await Task.Delay(10);
        }
    }
}
