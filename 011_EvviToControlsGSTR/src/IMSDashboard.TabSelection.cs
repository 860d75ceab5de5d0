/*
 * Reloads the summary each time the main tab control switches to its second tab, logging any error
 * instead of letting it escape the handler.
 */
using System;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // If sender is not a TabControl, the cast gives null and the resulting exception
                // is logged.
                int index = (sender as TabControl).SelectedIndex;
                if (index == 1)
                {
                    // Incremented before LoadSummary, so that call sees the new count.
                    SummaryLoadCallNo++;
                    LoadSummary();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
