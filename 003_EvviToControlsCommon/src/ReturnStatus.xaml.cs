/*
 * Shows the status of filed returns for a FromDate to ToDate range, kept as strings and bound to
 * the control's own layout. The constructor hides the sfReturnStatus grid and creates
 * ProgressPanel. The button handler switches progress on and raises the tunnelling
 * PreviewRetStatusEvent; it fetches nothing itself and never fills returnStatus.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// Interaction logic for ReturnStatus.xaml
    /// </summary>
    public partial class ReturnStatus : ApiUCBase
    {
        public static readonly DependencyProperty FromDateProperty =
            DependencyProperty.Register("FromDate", typeof(string), typeof(ReturnStatus), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ToDateProperty =
            DependencyProperty.Register("ToDate", typeof(string), typeof(ReturnStatus), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to null, so nothing is bound until a list is assigned from outside this class.
        /// </summary>
        public static readonly DependencyProperty returnStatusProperty =
            DependencyProperty.Register("returnStatus", typeof(List<ViewReturnItem>), typeof(ReturnStatus), new PropertyMetadata(null));

        /// <summary>
        /// A tunnelling event travels from the root of the element tree down to this control, so
        /// ancestors receive it before the control does.
        /// </summary>
        public static readonly RoutedEvent PreviewRetStatusEvent =
                    EventManager.RegisterRoutedEvent("PreviewRetStatusEvent", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(ReturnStatus));

        #region Constructor
        public ReturnStatus()
        {
            InitializeComponent();

            try
            {
                // Registering Syncfusion license
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // Initializing data context
            this.ReturnStatusRootLayout.DataContext = this;

            // Initializing GSTSession
            this.GstSession = new GSTSession(this, true, true);

            // The grid starts collapsed when the control is created.
            this.sfReturnStatus.Visibility = Visibility.Collapsed;

            // Creating the model here means ReturnStatus_Click can write to it from the first
            // click.
            ProgressPanel = new ProgressControlModel();
        }
        #endregion

        #region Properties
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

        public List<ViewReturnItem> returnStatus
        {
            get { return (List<ViewReturnItem>)GetValue(returnStatusProperty); }
            set { SetValue(returnStatusProperty, value); }
        }
        #endregion

        #region Event Handlers
        private async void ReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            ProgressPanel.inProgress = true;
            // Progress is switched on before the event is raised, and this method does not switch
            // it off.
            this.RaiseEvent(new RoutedEventArgs(PreviewRetStatusEvent));

            // The short await hands control back to the dispatcher after the event has been
            // raised.
            await Task.Delay(10);
        }

        public void TrackARN_Click(object sender, RoutedEventArgs e) { }
        #endregion
    }
}
