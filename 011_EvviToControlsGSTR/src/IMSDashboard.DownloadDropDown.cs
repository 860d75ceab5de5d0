/*
 * Downloads IMS data for the schedules a user ticks in a drop-down, merges it with the newest
 * stored inward record and saves the result as a new record. The handler asks for confirmation,
 * turns the checked items into schedule names and passes them to GetIMSFullDataAsync. On success,
 * any schedule that was not downloaded keeps its rows from the stored record, and the summary
 * sections are copied from the current DataSource. The older record is then removed and the merged
 * response becomes DataSource and is saved. Afterwards the trade name, transaction count and
 * schedule markers are refreshed, and return status data may be saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Runs when the download drop-down closes, so closing it is what starts a download. The
        /// work is async void, so exceptions are caught and logged inside the method instead of
        /// reaching the caller.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Answering No skips all download work and goes straight to the cleanup after the
                // try block, which re-enables the top panel.
                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The schedule list is rebuilt on every download. The same field is later
                    // passed to SetUploadFlag, so it must hold only this download's schedules.
                    lstDownloadSchedules = new List<string>();
                    // Each checked item's Content text becomes a schedule name. These names are
                    // compared below with fixed strings such as "B2B" or "B2B-CDNR", so the
                    // checklist text must match them exactly.
                    foreach (object item in (((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems))
                    {
                        lstDownloadSchedules.Add((item as Syncfusion.Windows.Tools.Controls.CheckListBoxItem).Content.ToString());
                    }
                    // The last action is cleared so the progress panel doesn't show the previous
                    // outcome while the API call runs.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithObj<IMSModel> txnResp = await GetIMSFullDataAsync(GstSession, GSTIN, lstDownloadSchedules);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // When the call fails, none of the merge or save steps run, and DataSource
                    // keeps its previous value for the refresh steps at the end.
                    if (txnResp.IsSuccess)
                    {
                        // The response is tagged "IN", the same value the stored-record query
                        // below filters on.
                        txnResp.RespObj.IMSType = "IN";
                        // Subscribers get the raw response before it is merged with stored data.
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // Records are ordered by ImsId descending, so FirstOrDefault below picks
                        // the one with the highest id for this client.
                        List<IMSModel> listModels = await DatabaseContext.dbImsMain.Where(s => s.ClientId == TaxPayerID && s.IMSType == "IN").OrderByDescending(x => x.ImsId).ToListAsync();
                        if (listModels is not null)
                        {
                            IMSModel _dataSource = listModels.FirstOrDefault();
                            // If nothing is stored yet, the merge is skipped and the response is
                            // saved exactly as downloaded.
                            if (txnResp.RespObj is not null && _dataSource is not null)
                            {
                                // A schedule that wasn't selected keeps its stored rows. For
                                // example, if only B2B and IMPG were ticked, B2BA, CDNR, ECOM and
                                // the other schedules are refilled from the stored record, while
                                // B2B and IMPG keep the downloaded data. The same row objects are
                                // moved over, not copied.
                                if (!lstDownloadSchedules.Contains("B2B") && _dataSource.B2BInvs is not null)
                                {
                                    txnResp.RespObj.B2BInvs = new ObservableCollection<IMSModel.B2BInv>();
                                    foreach (var item in _dataSource.B2BInvs)
                                    {
                                        // Each moved row's ImsId is zeroed so it no longer carries
                                        // the id of the stored record, which is removed further
                                        // down.
                                        item.ImsId = 0;
                                        txnResp.RespObj.B2BInvs.Add(item);
                                    }
                                }

                                // The same rule repeats for every remaining schedule. Each uses
                                // its own key string, and a stored collection that is null leaves
                                // the response's collection untouched.
                                if (!lstDownloadSchedules.Contains("B2BA") && _dataSource.B2BAInvs is not null)
                                {
                                    txnResp.RespObj.B2BAInvs = new ObservableCollection<IMSModel.B2BAInv>();
                                    foreach (var item in _dataSource.B2BAInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.B2BAInvs.Add(item);
                                    }
                                }

                                if (!lstDownloadSchedules.Contains("B2B-CDNR") && _dataSource.B2BCDNR is not null)
                                {
                                    txnResp.RespObj.B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>();
                                    foreach (var item in _dataSource.B2BCDNR)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.B2BCDNR.Add(item);
                                    }
                                }

                                if (!lstDownloadSchedules.Contains("B2B-CDNRA") && _dataSource.B2BCDNRA is not null)
                                {
                                    txnResp.RespObj.B2BCDNRA = new ObservableCollection<IMSModel.B2BCreditDebitAmendment>();
                                    foreach (var item in _dataSource.B2BCDNRA)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.B2BCDNRA.Add(item);
                                    }
                                }

                                if (!lstDownloadSchedules.Contains("ECOM") && _dataSource.EcomInvs is not null)
                                {
                                    txnResp.RespObj.EcomInvs = new ObservableCollection<IMSModel.EcomDetails>();
                                    foreach (var item in _dataSource.EcomInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.EcomInvs.Add(item);
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("ECOMA") && _dataSource.EcomaInvs is not null)
                                {
                                    txnResp.RespObj.EcomaInvs = new ObservableCollection<IMSModel.EcomaDetails>();
                                    foreach (var item in _dataSource.EcomaInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.EcomaInvs.Add(item);
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPG") && _dataSource.ImpgInvs is not null)
                                {
                                    txnResp.RespObj.ImpgInvs = new ObservableCollection<IMSModel.IMPGDetail>();
                                    foreach (var item in _dataSource.ImpgInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.ImpgInvs.Add(item);
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPGA") && _dataSource.ImpgaInvs is not null)
                                {
                                    txnResp.RespObj.ImpgaInvs = new ObservableCollection<IMSModel.IMPGADetail>();
                                    foreach (var item in _dataSource.ImpgaInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.ImpgaInvs.Add(item);
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPGSEZ") && _dataSource.ImpgSezInvs is not null)
                                {
                                    txnResp.RespObj.ImpgSezInvs = new ObservableCollection<IMSModel.IMPGSezDetail>();
                                    foreach (var item in _dataSource.ImpgSezInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.ImpgSezInvs.Add(item);
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPGSEZA") && _dataSource.ImpgSezaInvs is not null)
                                {
                                    txnResp.RespObj.ImpgSezaInvs = new ObservableCollection<IMSModel.IMPGSezaDetail>();
                                    foreach (var item in _dataSource.ImpgSezaInvs)
                                    {
                                        item.ImsId = 0;
                                        txnResp.RespObj.ImpgSezaInvs.Add(item);
                                    }
                                } 
                                
                                //all other itc
                                txnResp.RespObj.AllOtherItcCount = DataSource.AllOtherItcCount;
                                // Unlike the schedule rows, the summary sections come from the
                                // in-memory DataSource, not the stored record. Each entry is
                                // rebuilt field by field, so the new record doesn't share summary
                                // objects with the old one. The count itself is set on the line
                                // just before this one.
                                txnResp.RespObj.AllOtherItcSummary = new ObservableCollection<IMSModel.AllOtherItcSummaryDetail>();
                                if (DataSource.AllOtherItcSummary is not null)
                                {
                                    foreach (var item in DataSource.AllOtherItcSummary)
                                    {
                                        txnResp.RespObj.AllOtherItcSummary.Add(new IMSModel.AllOtherItcSummaryDetail()
                                        {
                                            AcceptedCount = item.AcceptedCount,
                                            Heading = item.Heading,
                                            NoActionCount = item.NoActionCount,
                                            PendingCount = item.PendingCount,
                                            RejectedCount = item.RejectedCount,
                                            SecName = item.SecName
                                        });
                                    }

                                }

                                //InwardSuppIsdSummary
                                txnResp.RespObj.InwardSuppFromIsdCount = DataSource.InwardSuppFromIsdCount;
                                // The ISD summary follows the same rule: its count and rebuilt
                                // entries are taken from the current DataSource.
                                txnResp.RespObj.InwardSuppIsdSummary = new ObservableCollection<IMSModel.InwardSuppIsdSummaryDetail>();
                                if (DataSource.InwardSuppIsdSummary is not null)
                                {
                                    foreach (var item in DataSource.InwardSuppIsdSummary)
                                    {
                                        txnResp.RespObj.InwardSuppIsdSummary.Add(new IMSModel.InwardSuppIsdSummaryDetail()
                                        {
                                            AcceptedCount = item.AcceptedCount,
                                            Heading = item.Heading,
                                            NoActionCount = item.NoActionCount,
                                            PendingCount = item.PendingCount,
                                            RejectedCount = item.RejectedCount,
                                            SecName = item.SecName
                                        });
                                    }
                                }

                                //ImpgSummary
                                txnResp.RespObj.ImpgCount = DataSource.ImpgCount;
                                // The IMPG summary is built the same way, from DataSource's count
                                // and entries.
                                txnResp.RespObj.ImpgSummary = new ObservableCollection<IMSModel.ImpgSummaryDetail>();
                                if (DataSource.ImpgSummary is not null)
                                {
                                    foreach (var item in DataSource.ImpgSummary)
                                    {
                                        txnResp.RespObj.ImpgSummary.Add(new IMSModel.ImpgSummaryDetail()
                                        {
                                            AcceptedCount = item.AcceptedCount,
                                            Heading = item.Heading,
                                            NoActionCount = item.NoActionCount,
                                            PendingCount = item.PendingCount,
                                            RejectedCount = item.RejectedCount,
                                            SecName = item.SecName
                                        });
                                    }
                                }

                                // With more than one stored record, all of them are removed;
                                // otherwise only the one that was merged is removed. Remove and
                                // RemoveRange only mark the entities as Deleted in the context,
                                // and nothing changes in the database until the context's changes
                                // are saved.
                                if (listModels.Count > 1) { DatabaseContext.dbImsMain.RemoveRange(listModels); }
                                else { DatabaseContext.dbImsMain.Remove(_dataSource); }
                            }
                            // The merged or raw response becomes the new DataSource only when the
                            // API actually returned an object.
                            if (txnResp.RespObj is not null)
                            {
                                DataSource = txnResp.RespObj;
                                // The flag is set before SetUploadFlag and the save run, once the
                                // new DataSource is in place.
                                PayloadGenerationCompleteFlag = true;
                                // Upload flags are set for the downloaded schedules before the
                                // entity is marked Added and saved, so the flags are saved with
                                // it.
                                await SetUploadFlag(lstDownloadSchedules, true, false, false);
                                // Marking the whole entity Added makes SaveIMSData insert the
                                // record, which was built from the API response rather than
                                // loaded by this context.
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                // SaveDataBegin is raised just before the save, and
                                // SaveDataCompleted just after it.
                                SaveDataBegin?.Invoke(this, null);
                                await SaveIMSData();
                            }
                            // This event is raised even when the response had no object and
                            // nothing was saved.
                            SaveDataCompleted?.Invoke(this, null);

                        }
                        else
                        {
                            // When the stored-record list is null, no merge takes place, and a
                            // non-null response is saved on its own through the same steps.
                            if (txnResp.RespObj is not null)
                            {
                                DataSource = txnResp.RespObj;
                                PayloadGenerationCompleteFlag = true;
                                await SetUploadFlag(lstDownloadSchedules, true, false, false);
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                SaveDataBegin?.Invoke(this, null);
                                await SaveIMSData();
                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                    // These refresh steps run after every confirmed download attempt, whether it
                    // succeeded or failed. They work on whatever DataSource holds at that point.
                    LoadTradeNameForDataSource(this);
                    // The total is recounted over all schedules, so schedules kept from the stored
                    // record are counted as well.
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                    MarkSchedulesWithData(DataSource);
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the download, merge or save is logged to the progress
                // panel. The cleanup below still runs afterwards.
                Logger.DBError(ex, ProgressPanel);
            }

            // This cleanup runs on every path, including when the user answers No, so the progress
            // state and the top panel are always reset.
            InProgress = false;
            docTopPanel.IsEnabled = true;
            try
            {
                // If DataSourceTokenDetails is null, the null-conditional makes the comparison
                // false and the save is skipped. Any error from SaveReturnStatusData is swallowed,
                // so it can't reach the async void handler.
                if (DataSourceTokenDetails?.Count() > 0)
                {
                    SaveReturnStatusData();
                }
            }
            catch { }
        }
    }
}
