/*
 * Fills the B2B reconciliation result grids lazily as the user switches tabs. When the main tab
 * changes, a progress panel is shown and the UI gets a brief pause to redraw. The grid for the
 * selected tab is then bound to its collection: matched, mismatched, not in saved data, or not in
 * GST auto-fill. A grid is rebound only when it has no source yet or its row count differs from
 * the collection, and any error is logged through the progress panel before the panel is hidden.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Only tab indexes 0 to 3 bind anything; any other index just shows and hides the progress
        /// panel.
        /// </summary>
        private async void tabB2bReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Please Wait Loading Data....";

                // Awaiting a short delay lets the dispatcher render the progress text before the
                // binding work runs on the UI thread.
                await Task.Delay(50);
                switch (tabB2bReconcilationMainTab.SelectedIndex)
                {
                    case 0:
                        {

                            if (sfB2bMatchInv.ItemsSource == null)
                            {
                                sfB2bMatchInv.ItemsSource = B2BMatchData;
                            }
                            else if ((dynamic)sfB2bMatchInv.ItemsSource == null || ((dynamic)sfB2bMatchInv.ItemsSource).Count != B2BMatchData.Count)
                            {
                                // Only counts are compared, so a collection whose items changed
                                // but kept its size (10 rows before, 10 now) is left as is, while
                                // 10 against 12 takes this branch. Clearing to null first matters
                                // because WPF raises no change when a dependency property is set
                                // to the same reference, so the grid would not rebuild.
                                sfB2bMatchInv.ItemsSource = null;
                                sfB2bMatchInv.ItemsSource = B2BMatchData;
                            }

                            break;
                        }

                    case 1:
                        {
                            if (sfB2bMisMatchInv.ItemsSource == null)
                            {
                                sfB2bMisMatchInv.ItemsSource = B2BMismatchData;
                            }
                            else if ((dynamic)sfB2bMisMatchInv.ItemsSource == null || ((dynamic)sfB2bMisMatchInv.ItemsSource).Count != B2BMismatchData.Count)
                            {
                                sfB2bMisMatchInv.ItemsSource = null;
                                sfB2bMisMatchInv.ItemsSource = B2BMismatchData;
                            }

                            break;
                        }
                    case 2:
                        {
                            if (sfB2bNotInSavedDataInv.ItemsSource == null)
                            {
                                sfB2bNotInSavedDataInv.ItemsSource = B2BNotInSavedData;
                            }
                            else if ((dynamic)sfB2bNotInSavedDataInv.ItemsSource == null || ((dynamic)sfB2bNotInSavedDataInv.ItemsSource).Count != B2BNotInSavedData.Count)
                            {
                                sfB2bNotInSavedDataInv.ItemsSource = null;
                                sfB2bNotInSavedDataInv.ItemsSource = B2BNotInSavedData;
                            }

                            break;
                        }

                    case 3:
                        {

                            if (sfB2bNotInGSTAutoFillInv.ItemsSource == null)
                            {
                                sfB2bNotInGSTAutoFillInv.ItemsSource = B2BNotInGSTAutoFillData;
                            }
                            else if ((dynamic)sfB2bNotInGSTAutoFillInv.ItemsSource == null || ((dynamic)sfB2bNotInGSTAutoFillInv.ItemsSource).Count != B2BNotInGSTAutoFillData.Count)
                            {
                                sfB2bNotInGSTAutoFillInv.ItemsSource = null;
                                sfB2bNotInGSTAutoFillInv.ItemsSource = B2BNotInGSTAutoFillData;
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // This sits outside the try, so the panel is hidden after both a successful bind and a
            // logged error.
            ProgressPanel.inProgress = false;
        }
    }
}
