/*
 * Handles two events of the GSTR3BUpload control: loading the main layout sets a fixed selected
 * tab index, and the grid download button hands off to the main download handler. Each handler's
 * bare catch discards any exception.
 */
#region ============================================================================================ // NAMESPACES
using System.Windows;
using System.Data.Entity;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.API;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using System.Windows.Media.Effects;
using Syncfusion.Windows.Shared;
using System.Security.Cryptography;
using System.ComponentModel.Design;
#endregion ======================================================================================= // NAMESPACES
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region =================================================================== // FORM BASE METHODS
        /// <summary>
        /// Selects the tab shown when the screen is loaded
        /// </summary>
        private async void lyMain_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The value goes to the selectedTabIndex member of this partial class, so the tab
                // is chosen again on every load event.
                selectedTabIndex = 13;
            }
            catch
            {
            }
        }
        #endregion ============================================================= // FORM BASE METHODS
        #region =========================================================== // GRID METHODS
        /// <summary>
        /// Clicked grid download action
        /// </summary>
        private async void btnGridDownLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Forwarding the grid button's own sender and args means the download logic has
                // one code path for both buttons.
                btnDownLoad_Click(sender, e);
            }
            catch
            {
            }
        }
        #endregion
    }
}
