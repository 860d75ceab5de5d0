using EvviTo.API;
using System;
using System.Windows;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// This class has all handlers for GSTR1A upload
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Loaded handler; nothing here is awaited, so the loads start in the written order on the
        /// calling thread.
        /// </summary>
        private async void Load(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each Begin event is raised before its load so listeners can prepare first.
                LoadDataBegin?.Invoke(this, null);
                LoadGSTR1AData();
                LoadReturnStatusDataBegin?.Invoke(this, null);
                LoadReturnStatusData();
                // load token details only for corporate
                if (IsCorporateVersion)
                    LoadTokenDetailsData();
            }
            catch (Exception ex)
            {
                // Failures are logged, not shown, so the screen still opens.
                Logger.Error(ex);
            }
        }
    }
}
