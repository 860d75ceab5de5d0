/*
 * Partial of the GSTR-9 upload control that handles two user actions. One fills the form from data
 * fetched from the GST server and saves it at once. The other deletes every saved row of the
 * schedule shown in a grid. Both first refuse to run when ReturnStatus contains "Return Filed" or
 * "Submitted", then ask the user to confirm. Auto fill sets InProgress and blnFormLoad while it
 * loads and saves, and resets them afterwards. Row deletion marks entity entries as Deleted on the
 * shared DatabaseContext.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;

using Syncfusion.UI.Xaml;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;


using Path = System.IO.Path;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region "===== CONSTRUCTOR ====="
        #endregion "===== CONSTRUCTOR ====="

        #region "===== FUNCTIONS ====="
        /// <summary>
        /// Fetches the full GSTR-9 data, copies it into the form's data source and persists it,
        /// raising AutoFillCompleted, SaveDataBegin and SaveDataCompleted in that order so
        /// listeners can track each stage.
        /// </summary>
        private async void btnGetAutoFillData_Click(object sender, EventArgs e)
        {
            // Both last-action texts are cleared up front so the progress panel shows nothing left
            // over from an earlier action.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // The null-conditional compare with == true means a null ReturnStatus counts as
            // neither filed nor submitted, so the action is allowed.
            if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus);
            }
            else
            {
                try
                {
                    // Answering No returns before InProgress is set, so the resets and
                    // CallAllTotalEvent after the try block are skipped; there is nothing to undo
                    // at that point.
                    if (MessageBox.Show("Continue with Auto Fill GSTR-9 Data from GST Server?", "Auto Fill GSTR-9 Data", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        return;
                    }
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // The awaited call runs while InProgress is true; the outcome text is copied
                    // to the progress panel whether or not the call succeeded.
                    var respAutoFillGstr9 = await GetGstr9FullDataAsync(GstSession, GSTIN, FilingPeriod, true);
                    ProgressPanel.apiLastAction = respAutoFillGstr9.TxnOutcome;
                    if (respAutoFillGstr9.IsSuccess)
                    {
                        // The response is tagged as "Saved Data" before AutoFillCompleted fires,
                        // so handlers receive it already in that view mode.
                        respAutoFillGstr9.RespObj.ViewMode = "Saved Data";
                        AutoFillCompleted?.Invoke(this, respAutoFillGstr9);
                        ProgressPanel.apiLastAction = respAutoFillGstr9.TxnOutcome;
                        if (respAutoFillGstr9.RespObj != null)
                        {
                            // blnFormLoad stays true across the assignment and the save and is
                            // cleared only after the try/catch, so it also resets when the save
                            // throws.
                            blnFormLoad = true;
                            // The data must be copied into the data source before SaveGSTR9Data
                            // runs, because the save works from that source rather than from the
                            // response.
                            AssignAutoFillDataToDataSource(respAutoFillGstr9.RespObj);
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR9Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                    }
                    respAutoFillGstr9 = null;
                }
                catch (Exception ex)
                {
                    // Any failure during the fetch, assign or save is logged against the progress
                    // panel and is not rethrown, so execution continues to the resets below.
                    Logger.APIError(ex, ProgressPanel);
                }
                // These steps run after both success and a caught exception, so the control leaves
                // the busy state and the totals are recomputed from whatever the data source now
                // holds.
                InProgress = false;
                blnFormLoad = false;
                CallAllTotalEvent();
            }
        }

        /// <summary>
        /// Context-menu handler that deletes all saved rows of one schedule. The selection is used
        /// only to find which schedule the grid shows, by the runtime type name of the first
        /// selected row.
        /// </summary>
        private async void DeleteRow_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same status guard as auto fill, and likewise lets a null status through.
            if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
            {
                MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                return;
            }
            try
            {
                // Climbs from the clicked menu item to its context menu and then to the SfDataGrid
                // it was opened on; any other placement makes a cast throw, which the catch below
                // logs.
                MenuItem menuItem = (MenuItem)sender;
                ContextMenu contextMenu = (ContextMenu)menuItem.Parent;
                SfDataGrid dataGrid = (SfDataGrid)contextMenu.PlacementTarget;

                var dataSource = dataGrid.ItemsSource;

                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection mode, SelectedItems does not give the rows, so each
                    // selected cell's RowData is collected instead. For example, three cells
                    // picked in two B2B rows yield two distinct row objects, and the first one's
                    // type picks the "B2BInvoices" case.
                    if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var selectedCells = dataGrid.GetSelectedCells();
                        List<object> rows = new List<object>();
                        foreach (var item in selectedCells)
                        {
                            rows.Add(item.RowData);
                        }

                        // Only rowsDistinct[0] is examined, so if cells from rows of different
                        // types were selected, only the first type's schedule is cleared.
                        var rowsDistinct = rows.Distinct().ToList();
                        if (rowsDistinct != null && rowsDistinct.Count() > 0)
                        {
                            // Matching is by the CLR type name string, so renaming a row class
                            // silently stops that schedule from being deleted here.
                            switch (rowsDistinct[0].GetType().Name)
                            {
                                case "Table17HsnOutSupplySummary":
                                    // Only entities with Id greater than zero are selected, so
                                    // rows not yet given an Id are left alone. ToList takes a
                                    // snapshot, so the loop does not enumerate the source
                                    // collection while entity states change.
                                    var listTble17 = DataSource.Table17_HsnOutSupplySummary.Where(x => x.Id > 0).ToList();
                                    if (listTble17 != null)
                                    {
                                        while (listTble17.Count() > 0)
                                        {
                                            // Setting the entry state to Deleted only marks the
                                            // entity in the context; nothing is removed from the
                                            // database until SaveChanges runs.
                                            DatabaseContext.Entry(listTble17[0]).State = EntityState.Deleted;

                                            listTble17.Remove(listTble17[0]);
                                        }
                                    }
                                    // The Table 17 and Table 18 cases do not call SaveChanges
                                    // here, so their deletions stay pending in DatabaseContext
                                    // until a later SaveChanges on the same context.
                                    break;
                                case "Table18HsnInSupplySummary":
                                    var listTble18 = DataSource.Table18_HsnInSupplySummary.Where(x => x.Id > 0).ToList();
                                    if (listTble18 != null)
                                    {
                                        while (listTble18.Count() > 0)
                                        {
                                            DatabaseContext.Entry(listTble18[0]).State = EntityState.Deleted;

                                            listTble18.Remove(listTble18[0]);
                                        }
                                    }
                                    break;
                                case "B2BInvoices":
                                    // The Table 8A cases read from Table8ADetails instead of
                                    // DataSource, then call SaveChanges so the deletions are
                                    // committed right away.
                                    var listTble8AB2B = Table8ADetails.B2B.Where(x => x.Id > 0).ToList();
                                    if (listTble8AB2B != null)
                                    {
                                        while (listTble8AB2B.Count() > 0)
                                        {
                                            DatabaseContext.Entry(listTble8AB2B[0]).State = EntityState.Deleted;
                                            listTble8AB2B.Remove(listTble8AB2B[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "B2BAInvoices":
                                    var listTble8AB2BA = Table8ADetails.B2BA.Where(x => x.Id > 0).ToList();
                                    if (listTble8AB2BA != null)
                                    {
                                        while (listTble8AB2BA.Count() > 0)
                                        {
                                            DatabaseContext.Entry(listTble8AB2BA[0]).State = EntityState.Deleted;
                                            listTble8AB2BA.Remove(listTble8AB2BA[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "CreditDebitNotes":
                                    var listTble8ACDN = Table8ADetails.CDN.Where(x => x.Id > 0).ToList();
                                    if (listTble8ACDN != null)
                                    {
                                        while (listTble8ACDN.Count() > 0)
                                        {
                                            DatabaseContext.Entry(listTble8ACDN[0]).State = EntityState.Deleted;
                                            listTble8ACDN.Remove(listTble8ACDN[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                                case "CreditDebitNotesAmended":
                                    var listTble8ACDNA = Table8ADetails.CDNA.Where(x => x.Id > 0).ToList();
                                    if (listTble8ACDNA != null)
                                    {
                                        while (listTble8ACDNA.Count() > 0)
                                        {
                                            DatabaseContext.Entry(listTble8ACDNA[0]).State = EntityState.Deleted;
                                            listTble8ACDNA.Remove(listTble8ACDNA[0]);
                                        }
                                    }
                                    DatabaseContext.SaveChanges();
                                    break;
                            }
                            // The short delay yields back to the dispatcher after the switch,
                            // before the success message is shown.
                            await Task.Delay(10);
                        }

                    }
                    else if (dataGrid.SelectedItems.Count() > 0)
                    {
                        // In row selection mode, the first selected item's type decides the
                        // schedule. The cases below repeat the cell-mode cases one for one, so a
                        // change to one branch must be copied to the other.
                        switch (dataGrid.SelectedItems[0].GetType().Name)
                        {
                            case "Table17HsnOutSupplySummary":
                                var listTble17 = DataSource.Table17_HsnOutSupplySummary.Where(x => x.Id > 0).ToList();
                                if (listTble17 != null)
                                {
                                    while (listTble17.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble17[0]).State = EntityState.Deleted;

                                        listTble17.Remove(listTble17[0]);
                                    }
                                }
                                break;
                            case "Table18HsnInSupplySummary":
                                var listTble18 = DataSource.Table18_HsnInSupplySummary.Where(x => x.Id > 0).ToList();
                                if (listTble18 != null)
                                {
                                    while (listTble18.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble18[0]).State = EntityState.Deleted;

                                        listTble18.Remove(listTble18[0]);
                                    }
                                }
                                break;
                            case "B2BInvoices":
                                var listTble8AB2B = Table8ADetails.B2B.Where(x => x.Id > 0).ToList();
                                if (listTble8AB2B != null)
                                {
                                    while (listTble8AB2B.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble8AB2B[0]).State = EntityState.Deleted;
                                        listTble8AB2B.Remove(listTble8AB2B[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "B2BAInvoices":
                                var listTble8AB2BA = Table8ADetails.B2BA.Where(x => x.Id > 0).ToList();
                                if (listTble8AB2BA != null)
                                {
                                    while (listTble8AB2BA.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble8AB2BA[0]).State = EntityState.Deleted;
                                        listTble8AB2BA.Remove(listTble8AB2BA[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "CreditDebitNotes":
                                var listTble8ACDN = Table8ADetails.CDN.Where(x => x.Id > 0).ToList();
                                if (listTble8ACDN != null)
                                {
                                    while (listTble8ACDN.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble8ACDN[0]).State = EntityState.Deleted;
                                        listTble8ACDN.Remove(listTble8ACDN[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                            case "CreditDebitNotesAmended":
                                var listTble8ACDNA = Table8ADetails.CDNA.Where(x => x.Id > 0).ToList();
                                if (listTble8ACDNA != null)
                                {
                                    while (listTble8ACDNA.Count() > 0)
                                    {
                                        DatabaseContext.Entry(listTble8ACDNA[0]).State = EntityState.Deleted;
                                        listTble8ACDNA.Remove(listTble8ACDNA[0]);
                                    }
                                }
                                DatabaseContext.SaveChanges();
                                break;
                        }
                        await Task.Delay(10);
                    }
                    // Shown whenever the user confirmed and no exception occurred, even if no case
                    // matched or no rows had a positive Id.
                    MessageBox.Show("All Rows Deleted Successfully.");
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the user gets no success message and no
                // error dialog.
                Logger.Error(ex);
            }
        }
        #endregion "===== FUNCTIONS ====="
    }
}
