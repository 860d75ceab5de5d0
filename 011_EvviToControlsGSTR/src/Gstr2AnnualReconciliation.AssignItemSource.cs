/*
 * Binds the data collection of whichever reconciliation sub-tab is on screen to its grid, so only
 * the visible grid is loaded. It first raises the progress panel and yields briefly. It then picks
 * one grid from the main tab index (1 for B2B, 2 for CDN) and the inner tab index (0 to 3), each
 * grid paired with one collection field of the class. Exceptions are logged rather than rethrown,
 * and the panel is lowered at the end.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Microsoft.SqlServer.Server;
using Syncfusion.Data;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Threading;
using Syncfusion.Data.Extensions;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Takes no arguments and returns no data. It reads only the tab selections and the
        /// collection fields at the moment it runs, so a grid shows whatever its collection holds
        /// at that point.
        /// </summary>
        private async Task AssignItemSourceToGrid()
        {
            // The panel is switched on before any binding so the user sees a busy state while a
            // large collection is handed to the grid.
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Please Wait Loading Data....";

            // The short await returns control to the dispatcher so the progress panel can be
            // drawn. Binding then continues on the UI thread.
            await Task.Delay(20);

            try
            {
                //Get the Item Source based on Tab selection and assign it to Grid
                if (tabMainTab.SelectedIndex == 1) //Index 1 for Tab b2b
                {
                    // Only sub-tab indexes 0 to 3 are handled; any other selection matches no case
                    // and leaves every B2B grid as it was.
                    switch (tabB2bReconcilationMainTab.SelectedIndex)
                    {

                        case 0://Index 0 for B2B Matched Invoices
                            if (sfB2bMatchInv.ItemsSource == null || (dynamic)sfB2bMatchInv.ItemsSource != null || ((dynamic)sfB2bMatchInv.ItemsSource).Count != B2BMatchData.Count)
                            {
                                // Clearing to null first means the next assignment is a real
                                // property change. The grid then drops its old rows and rebuilds
                                // even when the same collection instance is assigned again.
                                sfB2bMatchInv.ItemsSource = null;
                                sfB2bMatchInv.ItemsSource = B2BMatchData;
                            }
                            break;
                        case 1: //Index 1 for B2B Mismatched Invoices

                            if (sfB2bMisMatchInv.ItemsSource == null || (dynamic)sfB2bMisMatchInv.ItemsSource != null || ((dynamic)sfB2bMisMatchInv.ItemsSource).Count != B2BMismatchData.Count)
                            {
                                sfB2bMisMatchInv.ItemsSource = null;
                                sfB2bMisMatchInv.ItemsSource = B2BMismatchData;
                            }

                            break;

                        case 2: //Index 2 for B2B Invoices Saved but not in Filed Data

                            if (sfB2bNotInSavedDataInv.ItemsSource == null || (dynamic)sfB2bNotInSavedDataInv.ItemsSource != null || ((dynamic)sfB2bNotInSavedDataInv.ItemsSource).Count != B2BNotInSavedData.Count)
                            {
                                sfB2bNotInSavedDataInv.ItemsSource = null;
                                sfB2bNotInSavedDataInv.ItemsSource = B2BNotInSavedData;
                            }
                            break;

                        case 3: //Index 3 for B2B Invoices in Filed Data But Not in Saved Record

                            if (sfB2bNotInGSTAutoFillInv.ItemsSource == null || (dynamic)sfB2bNotInGSTAutoFillInv.ItemsSource != null || ((dynamic)sfB2bNotInGSTAutoFillInv.ItemsSource).Count != B2BNotInGSTAutoFillData.Count)
                            {
                                sfB2bNotInGSTAutoFillInv.ItemsSource = null;
                                sfB2bNotInGSTAutoFillInv.ItemsSource = B2BNotInGSTAutoFillData;
                            }
                            break;
                    }
                }




                // This is a separate check rather than an else branch, but the two index tests
                // cannot both hold. A main tab index of 0 or any other value binds nothing.
                if (tabMainTab.SelectedIndex == 2)//Index 2 for Tab Cdn
                {
                    // Same scheme as the B2B block: each inner index pairs one CDN grid with one
                    // CDN collection, and unknown indexes fall through.
                    switch (tabCdnReconcilationMainTab.SelectedIndex)
                    {
                        case 0://Index 0 for Tab CDN Matched Invoices

                            if (sfCdnMatchRecord.ItemsSource == null || (dynamic)sfCdnMatchRecord.ItemsSource != null || ((dynamic)sfCdnMatchRecord.ItemsSource).Count != CDNMatchData.Count)
                            {
                                sfCdnMatchRecord.ItemsSource = null;
                                sfCdnMatchRecord.ItemsSource = CDNMatchData;
                            }
                            break;
                        case 1: //Index 1  for Tab CDN MisMatched Invoices
                            if (sfCdnMismatchRecord.ItemsSource == null || (dynamic)sfCdnMismatchRecord.ItemsSource != null || ((dynamic)sfCdnMismatchRecord.ItemsSource).Count != CDNMismatchData.Count)
                            {
                                sfCdnMismatchRecord.ItemsSource = null;
                                sfCdnMismatchRecord.ItemsSource = CDNMismatchData;
                            }


                            break;
                        case 2://Index 2 For Tab CDN Invoices Saved but not in Filed Data
                            if (sfCdnNotInSavedDataRecord.ItemsSource == null || (dynamic)sfCdnNotInSavedDataRecord.ItemsSource != null || ((dynamic)sfCdnNotInSavedDataRecord.ItemsSource).Count != CDNNotInSavedData.Count)
                            {
                                sfCdnNotInSavedDataRecord.ItemsSource = null;
                                sfCdnNotInSavedDataRecord.ItemsSource = CDNNotInSavedData;
                            }
                            break;
                        // Index 3 binds the CDN collection of records in the GST auto-fill
                        // comparison set, matching B2B index 3.
                        case 3:
                            if (sfCdnNotInGstAutoFillDataRecord.ItemsSource == null || (dynamic)sfCdnNotInGstAutoFillDataRecord.ItemsSource != null || ((dynamic)sfCdnNotInGstAutoFillDataRecord.ItemsSource).Count != CDNNotInGSTAutoFillData.Count)
                            {
                                sfCdnNotInGstAutoFillDataRecord.ItemsSource = null;
                                sfCdnNotInGstAutoFillDataRecord.ItemsSource = CDNNotInGSTAutoFillData;
                            }

                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller's await completes normally
                // and a failed binding only leaves the grid as it was.
                Logger.Error(ex);

            }

            // This runs after either the try block or the catch, so the panel is hidden whether
            // binding succeeded or an error was logged.
            ProgressPanel.inProgress = false;
        }
    }
}
