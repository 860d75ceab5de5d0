/*
 * Clears the reconciliation flag on the loaded GSTR-2B documents when the reset button is clicked.
 * Five document collections on DataSource are walked in turn, and each row's ReconcilationFlag is
 * set to 0. All the changes are then saved with one DatabaseContext call. Progress text and the
 * InProgress state tell the user what is happening while this runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GenerateUDIN;
using EvviTo.Core;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr2B;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {
        private async void btnResetReconciliationFlag_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                // Busy state is raised before any work starts and is cleared at the end, whether
                // the reset succeeds or fails.
                this.InProgress = true;
                ProgressPanel.progressText = "Reset Reconcilation Status is in progress ...";
                // The short delay hands control back to the UI thread so the new progress text can
                // show before the loops run.
                await Task.Delay(20);

                // A null or empty collection is skipped, so a return with no B2B rows still resets
                // the other four.
                if (DataSource.DocB2b != null && DataSource.DocB2b.Count() > 0)
                {
                    foreach (var item in DataSource.DocB2b)
                    {
                        item.ReconcilationFlag = 0;
                    }
                }

                if (DataSource.DocB2ba != null && DataSource.DocB2ba.Count() > 0)
                {
                    foreach (var item in DataSource.DocB2ba)
                    {
                        item.ReconcilationFlag = 0;
                    }
                }

                if (DataSource.DocCdnr != null && DataSource.DocCdnr.Count() > 0)
                {
                    foreach (var item in DataSource.DocCdnr)
                    {
                        item.ReconcilationFlag = 0;
                    }
                }

                if (DataSource.DocCdnra != null && DataSource.DocCdnra.Count() > 0)
                {
                    foreach (var item in DataSource.DocCdnra)
                    {
                        item.ReconcilationFlag = 0;
                    }
                }

                if (DataSource.DocImpgSez != null && DataSource.DocImpgSez.Count() > 0)
                {
                    foreach (var item in DataSource.DocImpgSez)
                    {
                        item.ReconcilationFlag = 0;
                    }
                }

                // A single save stores the flag changes from all five collections together. If it
                // throws, control jumps to the catch, and the success text is never shown.
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.progressText = "Reconcilation Status Reset Successfully ...";
                await Task.Delay(20);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This line sits after the try/catch, so the busy state is cleared on both the success
            // and failure paths.
            this.InProgress = false;
        }
    }
}
