/*
 * Lets the user delete grid rows from a context menu and fetches the GSTR-9C return summary from
 * the API. OnDeleteClick finds the grid that opened the menu and asks for confirmation. It then
 * marks stored rows as deleted in the shared DatabaseContext and takes rows out of the grid's item
 * source. GetGstr9CSummaryDataAsync builds a Gstr9C holding the GSTIN, period, client and view
 * mode, then fills it from the summary response.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Timers;
using System.Windows;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.JsonModels;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9CUploadNew : ApiUCBase
    {

        public void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is the menu item, its parent is the ContextMenu, and PlacementTarget
                // is the grid the menu was opened on.
                var sfGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Held as dynamic so Remove can be called on whatever collection type the grid is
                // bound to.
                dynamic ChildRecord = sfGrid.ItemsSource;

                if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // In cell selection, each selected cell reports the row it belongs to.
                        var cells = sfGrid.GetSelectedCells();
                        List<object> selRecords = new List<object>();
                        foreach (var cell in cells)
                        {
                            selRecords.Add(cell.RowData);
                        }

                        // Selecting several cells in one row yields that row once per cell, so
                        // Distinct leaves one entry per row; for example, three cells in one row
                        // give a single record.
                        List<object> selList = selRecords.Distinct().ToList();
                        if (selList != null && selList.Count > 0)
                        {

                            foreach (dynamic record in selList)
                            {
                                var TempRec = record;
                                bool blnChild = false;
                                // A positive Id marks a row already stored, so it is flagged
                                // Deleted in the context; rows with Id 0 or below are not tracked
                                // for deletion.
                                if (TempRec.Id > 0)
                                {
                                    blnChild = true;
                                }
                                if (blnChild)
                                {
                                    var selRecord = record;

                                    DatabaseContext.Entry(selRecord).State = EntityState.Deleted;
                                }
                                // Only rows with a positive Gstr9CId are taken out of the grid's
                                // item source.
                                if (record.Gstr9CId > 0)
                                {
                                    ChildRecord.Remove(record);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int rid = 0; rid < ((SfGridBase)sfGrid).SelectedItems.Count; rid++)
                        {
                            dynamic record = ((SfGridBase)sfGrid).SelectedItems[0];

                            bool blnChild = false;

                            if (record.Id > 0)
                            {
                                blnChild = true;
                            }
                            if (blnChild)
                            {
                                dynamic selRecord = ((SfGridBase)sfGrid).SelectedItems[0];

                                DatabaseContext.Entry(selRecord).State = EntityState.Deleted;
                            }
                            if (record.Gstr9CId > 0)
                            {
                                ChildRecord.Remove(record);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed delete leaves the grid and
                // context as far as they got.
                Logger.Error(ex);
            }
        }

        public async Task<TxnRespWithObj<Gstr9C>> GetGstr9CSummaryDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // Starts as a failure with an empty outcome, which is what callers get back if an
            // exception is thrown.
            TxnRespWithObj<Gstr9C> allTxnResp = new TxnRespWithObj<Gstr9C>() { IsSuccess = false, TxnOutcome = "" };
            try
            {
                Gstr9C dsGetGstr9C = new Gstr9C();
                dsGetGstr9C.FilingPeriod = ReturnPeriod;
                dsGetGstr9C.GSTIN = GSTIN;
                dsGetGstr9C.ClientId = TaxPayerID;
                dsGetGstr9C.ViewMode = this.ViewMode;
                ProgressPanel.progressText = "Requesting  Data...";
                // "RETSUM" selects the summary section; LogUploadDownloadJson is passed through to
                // the call.
                var summaryresp = await GSTR9CAPI.GetGstr9CDataScheduleAsync(ApiSession, "RETSUM", "Get Summary for GSTR-9C", GSTIN, ReturnPeriod, LogUploadDownloadJson);

                if (summaryresp.IsSuccess)
                {
                    // The parsed response is copied into the object prepared above, so the period,
                    // GSTIN, client and view mode set earlier stay on the result.
                    GSTR9CTools.ExtractDetailsFromJson(summaryresp.RespObj, dsGetGstr9C);
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr9C;
                    allTxnResp.TxnOutcome = "Get Summary for GSTR-9C Successful.";
                }
                else
                {
                    // On failure RespObj is left unset and the API's own outcome text is passed
                    // on.
                    allTxnResp.TxnOutcome = summaryresp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }

            return allTxnResp;
        }



    }


}
