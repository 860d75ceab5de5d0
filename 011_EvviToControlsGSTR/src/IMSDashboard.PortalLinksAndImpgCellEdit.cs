/*
 * Opens fixed GST portal pages from the dashboard's buttons and marks grid rows whose action has
 * changed. Each link handler passes an address to explorer.exe, which hands it to the default
 * browser. A failure to start the process is logged rather than shown. The four cell-end-edit
 * handlers share one pattern: find the selected row of the sending grid, compare its ActionFlag
 * with PrevActionFlag, then set ctlUploadFlag and the matching tab's text colour from the result.
 * Two of them first undo a pending action choice on rows where that action is blocked.
 */
#region Usings
using Syncfusion.Windows.Shared;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using EvviTo.API;
using EvviTo.Controls.Common;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json.Serialization;
using System.Windows.Controls.Primitives;
using Syncfusion.UI.Xaml.Grid;
using System.CodeDom.Compiler;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf;
using Syncfusion.Windows.Tools;
using Syncfusion.Pdf.Grid;
using System.Windows.Markup;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {

        #region "IRP LINK"
        /// <summary>
        /// Opens a GST portal advisory page. If the process cannot start, the error is logged and
        /// the click otherwise does nothing.
        /// </summary>
        private void btnLink1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/547");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same pattern as the first link, with another advisory page. The link buttons differ only
        /// in the page they open.
        /// </summary>
        private void btnLink2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/536");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void btnLink3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/532");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handlers are not declared in number order: link 5 comes before link 4. Each opens its
        /// own page, so match a button to its page by handler name when changing either.
        /// </summary>
        private void btnLink5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/521");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void btnLink4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/522");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void btnLink6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/517");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Runs when a cell edit ends on the IMPG grid. The row comes from the grid's selection,
        /// not from the event arguments, so the row updated is whichever row is selected.
        /// </summary>
        private void CurrentCellEndEditIMPGEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                // With nothing selected there is no row to mark, so every flag stays as it was.
                if (dataGrid.SelectedItems.Count == 0) return;
                IMPGDetail rowdata;
                // In cell selection mode the row is taken from the first selected cell, otherwise
                // from the first selected item. With several rows selected, only the first is
                // marked.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowdata = dataGrid.GetSelectedCells()[0].RowData as IMPGDetail;
                }
                else
                {
                    rowdata = dataGrid.SelectedItems[0] as IMPGDetail;
                }
                // A selected item of another type casts to null and ends the handler without
                // changes.
                if (rowdata == null) return;
                // A non-empty ActionFlag that differs from PrevActionFlag clears ctlUploadFlag and
                // turns the tab text black; anything else sets "U". For example, Prev "A" and new
                // "R" gives "". Changing back to "A" gives "U", and an empty ActionFlag also gives
                // "U". The else branch does not reset the tab colour.
                if (!string.IsNullOrEmpty(rowdata?.ActionFlag ?? "") && (rowdata?.ActionFlag ?? "") != (rowdata?.PrevActionFlag ?? ""))
                {
                    rowdata.ctlUploadFlag = "";
                    TabIMPG.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    rowdata.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same flow as the IMPG handler, for the IMPGA grid and tab, with a check for blocked
        /// pending actions before the comparison.
        /// </summary>
        private void CurrentCellEndEditIMPGAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                if (dataGrid.SelectedItems.Count == 0) return;
                IMPGADetail rowdata;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowdata = dataGrid.GetSelectedCells()[0].RowData as IMPGADetail;
                }
                else
                {
                    rowdata = dataGrid.SelectedItems[0] as IMPGADetail;
                }
                if (rowdata == null) return;
                // Choosing "P" on a row whose IsPendingActionBlocked is "Y" shows a message and
                // restores PrevActionFlag. Because the two flags are then equal, the comparison
                // below always sets ctlUploadFlag to "U" for that row. For example, with Prev "A"
                // and "P" chosen but blocked, ActionFlag returns to "A" and the row gets "U".
                if (rowdata.ActionFlag == "P" && rowdata.IsPendingActionBlocked == "Y")
                {
                    System.Windows.MessageBox.Show("Pending Action has been Blocked for this Record");
                    rowdata.ActionFlag = rowdata.PrevActionFlag;
                }
                if (!string.IsNullOrEmpty(rowdata?.ActionFlag ?? "") && (rowdata?.ActionFlag ?? "") != (rowdata?.PrevActionFlag ?? ""))
                {
                    rowdata.ctlUploadFlag = "";
                    TabIMPGA.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    rowdata.ctlUploadFlag = "U";
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same flow as the IMPGA handler, including the blocked pending-action check, for the IMPG
        /// SEZ grid and its tab.
        /// </summary>
        private void CurrentCellEndEditIMPGSEZEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                if (dataGrid.SelectedItems.Count == 0) return;
                IMPGSezDetail rowdata;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowdata = dataGrid.GetSelectedCells()[0].RowData as IMPGSezDetail;
                }
                else
                {
                    rowdata = dataGrid.SelectedItems[0] as IMPGSezDetail;
                }
                if (rowdata == null) return;
                if (rowdata.ActionFlag == "P" && rowdata.IsPendingActionBlocked == "Y")
                {
                    System.Windows.MessageBox.Show("Pending Action has been Blocked for this Record");
                    rowdata.ActionFlag = rowdata.PrevActionFlag;
                }
                if (!string.IsNullOrEmpty(rowdata?.ActionFlag ?? "") && (rowdata?.ActionFlag ?? "") != (rowdata?.PrevActionFlag ?? ""))
                {
                    rowdata.ctlUploadFlag = "";
                    TabIMPGSEZ.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    rowdata.ctlUploadFlag = "U";
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same flow as the IMPG handler, for the SEZA grid. There is no blocked pending-action
        /// check, so a "P" choice goes straight to the comparison.
        /// </summary>
        private void CurrentCellEndEditIMPGSEZAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                if (dataGrid.SelectedItems.Count == 0) return;
                IMPGSezaDetail rowdata;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowdata = dataGrid.GetSelectedCells()[0].RowData as IMPGSezaDetail;
                }
                else
                {
                    rowdata = dataGrid.SelectedItems[0] as IMPGSezaDetail;
                }
                if (rowdata == null) return;
                if (!string.IsNullOrEmpty(rowdata?.ActionFlag ?? "") && (rowdata?.ActionFlag ?? "") != (rowdata?.PrevActionFlag ?? ""))
                {
                    rowdata.ctlUploadFlag = "";
                    // Only the SEZA tab turns black here; the other tabs keep their current
                    // colour.
                    TabIMPGSEZA.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    rowdata.ctlUploadFlag = "U";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens a GST portal FAQ document the same way as the advisory links, logging any failure
        /// to start the process.
        /// </summary>
        private void btnFAQ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://tutorial.gst.gov.in/downloads/news/creative_faq_on_gstr9_for_24_25_dt_15_oct_25_v6_final.pdf");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
