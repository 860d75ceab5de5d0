/*
 * Keeps the summary current and starts output: the recalculate button and selecting tab index 0
 * both rebuild the summary, while print and Word export share one preview routine.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.Controls.Common;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9AUpload : ApiUCBase
    {

        #region ApiUCBase Methods & Events

        private void btnRecalculateSummary_Click(object sender, RoutedEventArgs e)
        {
            LoadSummary();

        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl _currentTab = (TabControl)sender;
                // Only index 0 reloads, so switching to any other tab leaves the summary as it
                // was.
                if (_currentTab.SelectedIndex == 0)
                {
                    LoadSummary();
                }
            }
            catch (Exception ex)
            {
                // A failed cast or reload is logged, not rethrown, so it stays inside this
                // handler.
                Logger.Error(ex);
            }
        }
        #endregion

        #region Button Events
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PreviewPrintForm(false);
        }

        private void btnExport9AToWord_Click(object sender, RoutedEventArgs e)
        {
            // Differs from printing only in passing true to the shared preview routine.
            PreviewPrintForm(true);
        }

        #endregion
    }
}
