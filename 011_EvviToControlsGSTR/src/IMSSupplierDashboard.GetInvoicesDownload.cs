/*
 * Downloads IMS supplier data after the user confirms. The schedules ticked in the drop-down's
 * check list decide what is fetched, and the download covers either each of the twelve periods of
 * the financial year or the single current filing period. For each successful response, the stored
 * record for the same client, form and period is replaced. Stored rows for schedules that were not
 * ticked are carried into the response, the old rows are removed, and the response is added and
 * saved. Afterwards it refreshes trade names and the transaction count, clears the busy state,
 * saves return status and groups the download log when errors were logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

using EvviTo.Core;
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Runs when the schedule drop-down closes. The main work is inside one try, so an
        /// exception is logged rather than escaping this async void handler, and the clean-up below
        /// it still runs.
        /// </summary>
        private async void btnGetInvoices_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Answering No skips the whole download, but the busy flag reset, status save and
                // log grouping after the try still run.
                MessageBoxResult mbDownload = MessageBox.Show("Do you want to download Invoice Data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (mbDownload == MessageBoxResult.Yes)
                {
                    // Clears the progress panel's last API and database messages so text from an
                    // earlier run is not shown during this one.
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";

                    if (DsAPICallingLog == null)
                    {
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();
                    }

                    // The log is emptied on every run, so the error check at the end only sees
                    // entries written during this download.
                    DsAPICallingLog.Clear();
                    

                    // A new list is built on each run from the items currently ticked. Its entries
                    // are compared below against "B2B", "B2BA", "CDNR", "CDNRA", "ECOM" and
                    // "ECOMA".
                    lstDownloadSchedules = new List<string>();
                    // The check list is found by walking the drop-down's Content, then that
                    // ContentControl's Content.
                    var ddlbtn = sender as DropDownButtonAdv;
                    ContentControl contentControl = ddlbtn?.Content as ContentControl;
                    CheckListBox chlb = contentControl?.Content as CheckListBox;
                    // Each selected CheckListBoxItem contributes the text of its Content as a
                    // schedule name.
                    foreach (var p in chlb.SelectedItems)
                    {
                        CheckListBoxItem c = p as CheckListBoxItem;
                        lstDownloadSchedules.Add(c.Content.ToString());
                    }


                    ProgressPanel.apiLastAction = "";
                    // InProgress stays true until after the try block, including when an exception
                    // ends the download early.
                    InProgress = true;

                    // Month "00" means the whole year. Any other value downloads only
                    // FilingPeriod.
                    if (Month == "00") //Get All Invoices For All Months
                    {
                        // The top panel is disabled only on this path, but it is re-enabled after
                        // the try on every path.
                        docTopPanel.IsEnabled = false;
                        // Periods are built as month plus year: April to December use the first
                        // four characters of FY, and January to March use the four starting at
                        // index 5. For an FY such as "2024-2025" this gives "042024" through
                        // "122024", then "012025" through "032025".
                        var FilingP = new[] { "04" + FY.Substring(0, 4) ?? "", "05" + FY.Substring(0, 4) ?? "", "06" + FY.Substring(0, 4) ?? "", "07" + FY.Substring(0, 4) ?? "", "08" + FY.Substring(0, 4) ?? "", "09" + FY.Substring(0, 4) ?? "", "10" + FY.Substring(0, 4) ?? "", "11" + FY.Substring(0, 4) ?? "", "12" + FY.Substring(0, 4) ?? "", "01" + FY.Substring(5, 4) ?? "", "02" + FY.Substring(5, 4) ?? "", "03" + FY.Substring(5, 4) ?? "" };


                        // Periods are processed one after another. A failed response only skips
                        // storage for that period and the loop goes on, but an exception leaves
                        // the loop and abandons the remaining periods.
                        foreach (String strFilingPeriod in FilingP)
                        {
                            // Month is overwritten on every pass and is set back to "00" after
                            // the loop, so a second click still downloads the whole year.
                            Month = strFilingPeriod.Substring(0, 2);
                            // Awaits a 20 ms delay before each period's request, handing control
                            // back to the caller between periods.
                            await Task.Delay(20);

                            // The request carries the session, GSTIN, the period being processed
                            // and the ticked schedules. TxnOutcome is shown in the progress panel
                            // whether or not the call succeeded.
                            var txnResp = await GetIMSFullDataAsync(GstSession, GSTIN, strFilingPeriod, lstDownloadSchedules);
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                            if (txnResp.IsSuccess)
                            {
                                // Subscribers get the raw response before stored rows are merged
                                // into it or anything is saved.
                                DownloadDataCompleted?.Invoke(this, txnResp);

                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                                // This lookup only decides whether a stored record exists for this
                                // client, form and period. It is also the source of the
                                // carried-over rows.
                                IMSSUPModel dataDownloaded = await DatabaseContext.dbImsMain.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FormName == ReturnForm && s.FilingPeriod==strFilingPeriod);
                                
                                if (dataDownloaded != null)
                                {
                                    // All matching rows are loaded, so duplicates for the same
                                    // period can be removed together below.
                                    List<IMSSUPModel> DeleteData = await DatabaseContext.dbImsMain
                                        .Where(s => s.ClientId == TaxPayerID && s.FormName == ReturnForm && s.FilingPeriod==strFilingPeriod).ToListAsync();
                                    if (txnResp.RespObj != null)
                                    {
                                        // The download date is set only on this path, where a
                                        // stored record already exists.
                                        txnResp.RespObj.ImsDownloadDate = DateTime.Now;

                                        // A schedule that was not ticked is not part of this
                                        // download, so its rows are taken from the stored record
                                        // instead of being lost when that record is removed.
                                        if (!lstDownloadSchedules.Contains("B2B"))
                                        {
                                            // A null collection on the stored record leaves the
                                            // response's own collection unchanged.
                                            if (dataDownloaded.SupB2BInvs != null)
                                            {
                                                txnResp.RespObj.SupB2BInvs = new ObservableCollection<IMSSUPModel.SupB2BInv>();

                                                foreach (IMSSUPModel.SupB2BInv dr in dataDownloaded.SupB2BInvs)
                                                {
                                                    // ImsId is cleared on each carried row before it
                                                    // joins the new response object, because the stored
                                                    // parent it came from is removed below.
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupB2BInvs.Add(dr);
                                                }
                                            }
                                        }

                                        // Same carry-over as B2B, applied to the amended B2B
                                        // invoices.
                                        if (!lstDownloadSchedules.Contains("B2BA"))
                                        {
                                            if (dataDownloaded.SupB2BAInvs != null)
                                            {
                                                txnResp.RespObj.SupB2BAInvs = new ObservableCollection<IMSSUPModel.SupB2BAInv>();

                                                foreach (IMSSUPModel.SupB2BAInv dr in dataDownloaded.SupB2BAInvs)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupB2BAInvs.Add(dr);
                                                }
                                            }
                                        }


                                        // Same carry-over for credit and debit notes, keyed on
                                        // "CDNR".
                                        if (!lstDownloadSchedules.Contains("CDNR"))
                                        {
                                            if (dataDownloaded.SupCDNR != null)
                                            {
                                                txnResp.RespObj.SupCDNR = new ObservableCollection<IMSSUPModel.SupCDNRDetail>();

                                                foreach (IMSSUPModel.SupCDNRDetail dr in dataDownloaded.SupCDNR)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupCDNR.Add(dr);
                                                }
                                            }
                                        }

                                        // Same carry-over for amended notes, keyed on "CDNRA".
                                        if (!lstDownloadSchedules.Contains("CDNRA"))
                                        {
                                            if (dataDownloaded.SupCDNRA != null)
                                            {
                                                txnResp.RespObj.SupCDNRA = new ObservableCollection<IMSSUPModel.SupCDNRADetail>();
                                                foreach (IMSSUPModel.SupCDNRADetail dr in dataDownloaded.SupCDNRA)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupCDNRA.Add(dr);
                                                }
                                            }
                                        }

                                        // The single "ECOM" choice covers two collections,
                                        // SupEcomB2B and SupEcomURP2B. Each is carried over
                                        // separately and only when it is not null.
                                        if (!lstDownloadSchedules.Contains("ECOM"))
                                        {
                                            if (dataDownloaded.SupEcomB2B != null)
                                            {
                                                txnResp.RespObj.SupEcomB2B = new ObservableCollection<IMSSUPModel.SupEcomB2BInv>();

                                                foreach (IMSSUPModel.SupEcomB2BInv dr in dataDownloaded.SupEcomB2B)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupEcomB2B.Add(dr);
                                                }
                                            }
                                            if (dataDownloaded.SupEcomURP2B != null)
                                            {
                                                txnResp.RespObj.SupEcomURP2B = new ObservableCollection<IMSSUPModel.SupEcomURP2BInv>();

                                                foreach (IMSSUPModel.SupEcomURP2BInv dr in dataDownloaded.SupEcomURP2B)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupEcomURP2B.Add(dr);
                                                }
                                            }
                                        }
                                        // "ECOMA" likewise covers both SupEcomaB2BA and
                                        // SupEcomaURP2BA.
                                        if (!lstDownloadSchedules.Contains("ECOMA"))
                                        {
                                            if (dataDownloaded.SupEcomaB2BA != null)
                                            {
                                                txnResp.RespObj.SupEcomaB2BA = new ObservableCollection<IMSSUPModel.SupEcomaB2BAInv>();

                                                foreach (IMSSUPModel.SupEcomaB2BAInv dr in dataDownloaded.SupEcomaB2BA)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupEcomaB2BA.Add(dr);
                                                }
                                            }
                                            if (dataDownloaded.SupEcomaURP2BA != null)
                                            {
                                                txnResp.RespObj.SupEcomaURP2BA = new ObservableCollection<IMSSUPModel.SupEcomaURP2BAInv>();
                                                foreach (IMSSUPModel.SupEcomaURP2BAInv dr in dataDownloaded.SupEcomaURP2BA)
                                                {
                                                    dr.ImsId = 0;
                                                    txnResp.RespObj.SupEcomaURP2BA.Add(dr);
                                                }
                                            }
                                        }
                                        // With three matching rows, all three are removed
                                        // together. With exactly one, the row found by
                                        // FirstOrDefaultAsync is removed.
                                        if (DeleteData != null && DeleteData.Count() > 1)
                                        {
                                            DatabaseContext.dbImsMain.RemoveRange(DeleteData);
                                        }
                                        else
                                        {
                                            DatabaseContext.dbImsMain.Remove(dataDownloaded);
                                        }
                                        // The response becomes the control's DataSource and is
                                        // marked Added, so saving inserts it as a new record in
                                        // place of the removed ones.
                                        DataSource = txnResp.RespObj;
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        // SaveDataBegin is raised just before SaveIMSData is
                                        // awaited. Removal of the old rows and insertion of the
                                        // new one are both pending on the context at this point.
                                        SaveDataBegin?.Invoke(this, null);
                                        await SaveIMSData();
                                    }
                                    // SaveDataCompleted is raised whenever a stored record
                                    // existed, even when the response object was null and nothing
                                    // was saved.
                                    SaveDataCompleted?.Invoke(this, null);

                                }
                                else
                                {
                                    // With no stored record, the response is inserted directly
                                    // with SaveChangesAsync. DataSource is not set, no save events
                                    // are raised and SaveIMSData is not called on this path.
                                    if (txnResp.RespObj != null)
                                    {
                                        DatabaseContext.Entry(txnResp.RespObj).State = EntityState.Added;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                            }
                        }
                        // Month is set back to "00" only when the loop finishes; an exception
                        // during the loop skips this line.
                        Month = "00";

                    }
                    else  //Specific Return Period
                    {
                        // The single-period path requests FilingPeriod directly instead of
                        // building periods from FY.
                        var txnResp = await GetIMSFullDataAsync(GstSession, GSTIN, FilingPeriod, lstDownloadSchedules);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                      
                        // On failure nothing is stored, and the method moves on to the refresh
                        // steps below.
                        if (txnResp.IsSuccess)
                        {
                            // As in the yearly path, subscribers see the response before any merge
                            // with stored data.
                            DownloadDataCompleted?.Invoke(this, txnResp);

                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                            // Rows are ordered by ImsId, highest first, so the record with the
                            // largest ImsId is the one used for carry-over.
                            List<IMSSUPModel> dataDownloaded = await DatabaseContext.dbImsMain.Where(s => s.ClientId == TaxPayerID &&
                               s.FormName == ReturnForm && s.FilingPeriod == FilingPeriod).OrderByDescending(x => x.ImsId).ToListAsync();
                            // ToListAsync gives an empty list when nothing matches. HSNOld is then
                            // null, the merge and removal are skipped, and the response is still
                            // saved below.
                            if (dataDownloaded != null)
                            {
                                IMSSUPModel HSNOld = dataDownloaded.FirstOrDefault();
                                // Carry-over and removal need both a response object and a stored
                                // record. Without a response object the stored data is left in
                                // place.
                                if (txnResp.RespObj != null && HSNOld != null)
                                {

                                    // Same rule as the yearly path: a schedule that was not ticked
                                    // keeps its stored rows, copied into the response with ImsId
                                    // cleared.
                                    if (!lstDownloadSchedules.Contains("B2B"))
                                    {
                                        if (HSNOld.SupB2BInvs != null)
                                        {
                                            txnResp.RespObj.SupB2BInvs = new ObservableCollection<IMSSUPModel.SupB2BInv>();
                                            foreach (IMSSUPModel.SupB2BInv dr in HSNOld.SupB2BInvs)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupB2BInvs.Add(dr);
                                            }
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("B2BA"))
                                    {
                                        if (HSNOld.SupB2BAInvs != null)
                                        {
                                            txnResp.RespObj.SupB2BAInvs = new ObservableCollection<IMSSUPModel.SupB2BAInv>();

                                            foreach (IMSSUPModel.SupB2BAInv dr in HSNOld.SupB2BAInvs)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupB2BAInvs.Add(dr);
                                            }
                                        }
                                    }

                                    // Same carry-over for credit and debit notes, keyed on "CDNR".
                                    if (!lstDownloadSchedules.Contains("CDNR"))
                                    {
                                        if (HSNOld.SupCDNR != null)
                                        {
                                            txnResp.RespObj.SupCDNR = new ObservableCollection<IMSSUPModel.SupCDNRDetail>();

                                            foreach (IMSSUPModel.SupCDNRDetail hsn in HSNOld.SupCDNR)
                                            {
                                                hsn.ImsId = 0;
                                                txnResp.RespObj.SupCDNR.Add(hsn);
                                            }
                                        }
                                    }

                                    // Same carry-over for amended notes, keyed on "CDNRA".
                                    if (!lstDownloadSchedules.Contains("CDNRA"))
                                    {
                                        if (HSNOld.SupCDNRA != null)
                                        {
                                            txnResp.RespObj.SupCDNRA = new ObservableCollection<IMSSUPModel.SupCDNRADetail>();

                                            foreach (IMSSUPModel.SupCDNRADetail ims in HSNOld.SupCDNRA)
                                            {
                                                ims.ImsId = 0;
                                                txnResp.RespObj.SupCDNRA.Add(ims);
                                            }
                                        }
                                    }

                                    // "ECOM" again brings over both e-commerce collections, each
                                    // only when not null.
                                    if (!lstDownloadSchedules.Contains("ECOM"))
                                    {
                                        if (HSNOld.SupEcomB2B != null)
                                        {
                                            txnResp.RespObj.SupEcomB2B = new ObservableCollection<IMSSUPModel.SupEcomB2BInv>();

                                            foreach (IMSSUPModel.SupEcomB2BInv dr in HSNOld.SupEcomB2B)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupEcomB2B.Add(dr);
                                            }
                                        }

                                        if (HSNOld.SupEcomURP2B != null)
                                        {
                                            txnResp.RespObj.SupEcomURP2B = new ObservableCollection<IMSSUPModel.SupEcomURP2BInv>();

                                            foreach (IMSSUPModel.SupEcomURP2BInv dr in HSNOld.SupEcomURP2B)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupEcomURP2B.Add(dr);
                                            }
                                        }
                                    }

                                    // "ECOMA" brings over both amended e-commerce collections,
                                    // each only when not null.
                                    if (!lstDownloadSchedules.Contains("ECOMA"))
                                    {
                                        if (HSNOld.SupEcomaB2BA != null)
                                        {
                                            txnResp.RespObj.SupEcomaB2BA = new ObservableCollection<IMSSUPModel.SupEcomaB2BAInv>();

                                            foreach (IMSSUPModel.SupEcomaB2BAInv dr in HSNOld.SupEcomaB2BA)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupEcomaB2BA.Add(dr);
                                            }
                                        }

                                        if (HSNOld.SupEcomaURP2BA != null)
                                        {
                                            txnResp.RespObj.SupEcomaURP2BA = new ObservableCollection<IMSSUPModel.SupEcomaURP2BAInv>();
                                            foreach (IMSSUPModel.SupEcomaURP2BAInv dr in HSNOld.SupEcomaURP2BA)
                                            {
                                                dr.ImsId = 0;
                                                txnResp.RespObj.SupEcomaURP2BA.Add(dr);
                                            }
                                        }
                                    }

                                    // Every matching row is removed when there are several. With
                                    // exactly one, only HSNOld is removed. Rows from which data
                                    // was carried are removed in either case.
                                    if (dataDownloaded.Count > 1)
                                    {
                                        DatabaseContext.dbImsMain.RemoveRange(dataDownloaded);
                                    }
                                    else
                                    {
                                        DatabaseContext.dbImsMain.Remove(HSNOld);
                                    }
                                }

                                // The response replaces the stored data through the same Added
                                // state and SaveIMSData call as the yearly path, but without
                                // setting ImsDownloadDate.
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;

                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveIMSData();
                                }
                                // Raised after the save step, or straight away when there was no
                                // response object.
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else
                            {
                                // This branch saves the response through DataSource and
                                // SaveIMSData. It raises SaveDataCompleted only when a response
                                // object exists.
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;
                                    
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveIMSData();
                                    SaveDataCompleted?.Invoke(this, null);
                                }

                            }

                        }
                    }

                    // Trade names and the transaction count are refreshed once after either path,
                    // on the DataSource as it now stands.
                    LoadTradeNameForDataSource(this);
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                }
            }
            catch(Exception ex)
            {
                // Every failure inside the download, whether from the API call, the database or a
                // single period of the yearly loop, ends here and is written through the progress
                // panel.
                Logger.DBError(ex, ProgressPanel);
            }

            // These two lines run after Yes, No or an exception, so the busy flag and the top
            // panel are always restored.
            InProgress = false;
            docTopPanel.IsEnabled = true;

            // The status save has its own try with an empty catch, so a failure here is dropped
            // and does not stop the log step that follows.
            try
            {
                // Return status is saved only when token details are present.
                if (DataSourceTokenDetails != null && DataSourceTokenDetails?.Count() > 0)
                {
                    SaveReturnStatusData();
                }
            }
            catch
            {

            }
            // Log grouping is wrapped the same way, so a grid error is ignored.
            try
            {
                if (DsAPICallingLog != null && DsAPICallingLog?.Count() > 0)
                {
                    // A single entry with either error category is enough to group the log.
                    if (DsAPICallingLog.Where(x=>x.ResponseCategory== "GSP-GSTN-Error").Count() >0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        // Existing group descriptions are cleared first, so repeated downloads do
                        // not stack several groupings on ResponseCategory.
                        sfDownloadLog.GroupColumnDescriptions.Clear();                        
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        // After grouping, the selected tab index is set to 5.
                        this.selectedTabIndex = 5;
                    }
                }
            }
            catch
            {

            }
        }
    }
}
