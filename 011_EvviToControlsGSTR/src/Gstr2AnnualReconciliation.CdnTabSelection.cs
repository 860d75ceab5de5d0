/*
 * Responds to a selection change on the credit/debit note reconciliation tab control by binding
 * the grid for the newly chosen tab to its matching collection. A progress panel is shown first
 * and cleared at the end, whether binding succeeded or an exception was logged. A grid with no
 * source yet is simply bound. One that is already bound is rebound only when its item count
 * differs from the collection's current count.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Windows.Shell;
using Syncfusion.Windows.Tools.Controls;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using System.Data.Odbc;
using GenerateUDIN;
using System.IO.Compression;
using Newtonsoft.Json.Converters;
using System.Data.Entity;
using Syncfusion.Data;
using System.Windows.Threading;
using Console = System.Diagnostics.Debug;
using Microsoft.Win32.SafeHandles;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Uses the dependency-property-changed callback signature; being async void, whoever
        /// raises it does not wait for the binding to finish.
        /// </summary>
        private async void tabCdnReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Please Wait Loading Data....";
                // Awaiting briefly lets the dispatcher render the progress text before the binding
                // work occupies the UI thread.
                await Task.Delay(20);
                // Only indices 0 to 3 map to a grid; any other index binds nothing and just clears
                // the progress panel.
                switch (tabCdnReconcilationMainTab.SelectedIndex)
                {
                    case 0:
                        if (sfCdnMatchRecord.ItemsSource == null)
                            sfCdnMatchRecord.ItemsSource = CDNMatchData;
                        else
                        {
                            // Count is resolved at run time through dynamic, so a source without a
                            // Count member throws, and the catch below logs it.
                            dynamic tst = sfCdnMatchRecord.ItemsSource;
                            // For example, a grid showing 5 items while CDNMatchData now holds 7
                            // is rebound; equal counts leave the existing binding untouched even
                            // if the items differ.
                            if (tst == null || tst.Count != CDNMatchData.Count)
                            {
                                // Clearing first matters because assigning the same reference
                                // again would not count as a property change, so the grid would
                                // not refresh.
                                sfCdnMatchRecord.ItemsSource = null;
                                sfCdnMatchRecord.ItemsSource = CDNMatchData;
                            }
                        }
                        break;
                    case 1:
                        if (sfCdnMismatchRecord.ItemsSource == null)
                            sfCdnMismatchRecord.ItemsSource = CDNMismatchData;
                        else
                        {
                            dynamic tst = sfCdnMismatchRecord.ItemsSource;
                            if (tst == null || tst.Count != CDNMismatchData.Count)
                            {
                                sfCdnMismatchRecord.ItemsSource = null;
                                sfCdnMismatchRecord.ItemsSource = CDNMismatchData;
                            }
                        }
                        break;
                    case 2:
                        if (sfCdnNotInSavedDataRecord.ItemsSource == null)
                            sfCdnNotInSavedDataRecord.ItemsSource = CDNNotInSavedData;
                        else
                        {
                            dynamic tst = sfCdnNotInSavedDataRecord.ItemsSource;
                            if (tst == null || tst.Count != CDNNotInSavedData.Count)
                            {
                                sfCdnNotInSavedDataRecord.ItemsSource = null;
                                sfCdnNotInSavedDataRecord.ItemsSource = CDNNotInSavedData;
                            }
                        }
                        break;
                    case 3:
                        if (sfCdnNotInGstAutoFillDataRecord.ItemsSource == null)
                            sfCdnNotInGstAutoFillDataRecord.ItemsSource = CDNNotInGSTAutoFillData;
                        else
                        {
                            dynamic tst = sfCdnNotInGstAutoFillDataRecord.ItemsSource;
                            if (tst == null || tst.Count != CDNNotInGSTAutoFillData.Count)
                            {
                                sfCdnNotInGstAutoFillDataRecord.ItemsSource = null;
                                sfCdnNotInGstAutoFillDataRecord.ItemsSource = CDNNotInGSTAutoFillData;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after either the try body or the logged exception, so the panel never stays
            // stuck in progress.
            ProgressPanel.inProgress = false;
        }
    }
}
