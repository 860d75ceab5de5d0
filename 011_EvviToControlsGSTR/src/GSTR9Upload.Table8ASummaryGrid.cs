/*
 * Reloads the Table 8A summary grid when its refresh button is clicked, awaiting
 * LoadTable8ASummary and passing any exception to Logger.DBError along with the progress panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;

using EvviTo.Controls.Common;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Because this handler is async void, an exception it lets escape cannot be awaited by a
        /// caller, so the catch below must handle it.
        /// </summary>
        private async void btnRefresh8ASummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               await LoadTable8ASummary();
            }
            catch (Exception tcx)
            {
                Logger.DBError(tcx, this.ProgressPanel);
            }
        }


        private void sf8ASummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {

        }
    }
}
