/*
 * Runs the buttons of the annual GSTR-4 return screen. They hand the balance tax on for a challan,
 * auto-fill schedules from the GSTN server, download the summary, freeze the return and file it
 * with DSC or EVC. Auto-fill downloads the checked schedules and copies the rest from the newest
 * stored record. It then deletes the stored rows and saves the result as a new record before
 * reloading. The download, freeze and file actions mark the shared DataSource, DatabaseContext,
 * ProgressPanel and InProgress state, and their results are raised as events for the parent.
 */
using GenerateUDIN;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.GSTR4Annual;
using static EvviTo.Core.GSTR4AnnualReturnTool;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Hands the current BalanceTaxPayable object to the parent through ChallanThroughChrome,
        /// so the parent can open the challan page; any exception is only logged.
        /// </summary>
        private void btnPayBalanceTax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Fire Event for parents
                ChallanThroughChrome?.Invoke(sender, new CiEntityBalanceTaxPayableEventArgs()
                {
                    EntityBalanceTaxPayableDataSource = BalanceTaxPayable
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Fires when the schedule drop-down closes, not on a button click, so closing the list
        /// with items checked starts the whole auto-fill after confirmation.
        /// </summary>
        private async void btnAutoFillGstr4Annual_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Answering No skips everything, but InProgress is still reset after the try
                // block.
                if (MessageBox.Show("Do you want to Auto Fill the data from GSTN Server?", "Auto Fill Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The list is rebuilt on each run from the checked items' text. These texts
                    // are compared below against fixed schedule names, so renaming a list item
                    // changes which schedules are kept from the database.
                    lstDownloadSchedules = new List<string>();
                    // Assumes the sender is a DropDownButtonAdv whose Content is a CheckListBox;
                    // any other sender throws here and is logged through the catch block.
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem item in ((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems)
                    {
                        lstDownloadSchedules.Add(item.Content.ToString());
                    }
                    // Clears the last outcome so the panel does not show a stale message while the
                    // download runs.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await GetGSTR4AnnualFullDataAsync(GstSession, GSTIN, FilingPeriod, "", lstDownloadSchedules);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // The download result carries the screen's ViewMode, the same value the
                        // database query below filters on, so the record saved later is found by
                        // the next reload.
                        txnResp.RespObj.ViewMode = ViewMode;
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // Newest first by Gstr4AnnualId, so FirstOrDefault below picks the record
                        // with the highest id for this client, period and view mode.
                        var dbTableRecords = await DatabaseContext.dbGstr4Annual.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode)
                                            .OrderByDescending(x => x.Gstr4AnnualId)
                                            .ToListAsync();
                        if (dbTableRecords != null)
                        {
                            GSTR4Annual dbData = dbTableRecords.FirstOrDefault();
                            // Without an existing record nothing is merged or removed, and the
                            // downloaded data is saved on its own.
                            if (txnResp.RespObj != null && dbData != null)
                            {
                                // Cash and ITC balance details are taken from the stored record
                                // whatever was selected, replacing what the download returned.
                                if (dbData.ItcCashBalDetails != null)
                                {
                                    txnResp.RespObj.ItcCashBalDetails = new ObservableCollection<ItcCashBalanceDetails>();
                                    foreach (var cashBalDetail in dbData.ItcCashBalDetails)
                                    {
                                        // The foreign key is set to zero so the copied row no
                                        // longer points at the record that is removed further
                                        // down. It is then saved with the new parent.
                                        cashBalDetail.Gstr4AnnualId = 0;
                                        txnResp.RespObj.ItcCashBalDetails.Add(cashBalDetail);
                                    }
                                }
                                // The stored return summary also replaces the downloaded one in
                                // every case, since no schedule name guards it.
                                if (dbData.Gstr4Summary != null)
                                {
                                    txnResp.RespObj.Gstr4Summary = new ObservableCollection<GSTR4AnnualReturnSummary>();
                                    foreach (var gstr4Smry in dbData.Gstr4Summary)
                                    {
                                        gstr4Smry.Gstr4AnnualId = 0;
                                        txnResp.RespObj.Gstr4Summary.Add(gstr4Smry);
                                    }
                                }
                                // The block runs unless both names are checked. With only "Inward
                                // Outward Supply" checked, the condition is still true, so the
                                // stored B2BOR, B2BR, Imps, OutSupply and InSupply rows replace
                                // the downloaded ones.
                                if (!lstDownloadSchedules.Contains("Inward Outward Supply")
                                    || !lstDownloadSchedules.Contains("B2BOR and B2BR"))
                                {
                                    if (dbData.B2BOR != null)
                                    {
                                        txnResp.RespObj.B2BOR = new ObservableCollection<B2borInvoices>();
                                        foreach (var b2borinv in dbData.B2BOR)
                                        {
                                            b2borinv.Gstr4AnnualId = 0;
                                            txnResp.RespObj.B2BOR.Add(b2borinv);
                                        }
                                    }
                                    if (dbData.B2BR != null)
                                    {
                                        txnResp.RespObj.B2BR = new ObservableCollection<B2brInvoices>();
                                        foreach (var b2brinv in dbData.B2BR)
                                        {
                                            b2brinv.Gstr4AnnualId = 0;
                                            txnResp.RespObj.B2BR.Add(b2brinv);
                                        }
                                    }
                                    // B2BUR is tested only inside the block above. If both earlier
                                    // names are checked, B2BUR is not copied from the database
                                    // even when it is unchecked.
                                    if (!lstDownloadSchedules.Contains("B2BUR"))
                                    {
                                        if (dbData.B2BUR != null)
                                        {
                                            txnResp.RespObj.B2BUR = new ObservableCollection<B2burInvoices>();
                                            foreach (var b2burinv in dbData.B2BUR)
                                            {
                                                b2burinv.Gstr4AnnualId = 0;
                                                txnResp.RespObj.B2BUR.Add(b2burinv);
                                            }
                                        }
                                    }
                                    if (dbData.Imps != null)
                                    {
                                        txnResp.RespObj.Imps = new ObservableCollection<ImpsInvoices>();
                                        foreach (var impsinv in dbData.Imps)
                                        {
                                            impsinv.Gstr4AnnualId = 0;
                                            txnResp.RespObj.Imps.Add(impsinv);
                                        }
                                    }
                                    if (dbData.OutSupply != null)
                                    {
                                        txnResp.RespObj.OutSupply = new ObservableCollection<OutwardSupply>();
                                        foreach (var outsplyinv in dbData.OutSupply)
                                        {
                                            outsplyinv.Gstr4AnnualId = 0;
                                            txnResp.RespObj.OutSupply.Add(outsplyinv);
                                        }
                                    }
                                    if (dbData.InSupply != null)
                                    {
                                        txnResp.RespObj.InSupply = new ObservableCollection<InwardSupply>();
                                        foreach (var insplyinv in dbData.InSupply)
                                        {
                                            insplyinv.Gstr4AnnualId = 0;
                                            txnResp.RespObj.InSupply.Add(insplyinv);
                                        }
                                    }
                                }
                                // TDS/TCS and CMP-08 summaries are kept from the database only
                                // when their schedule was not checked for download.
                                if (!lstDownloadSchedules.Contains("CMP08 and TDSTCS Summary"))
                                {
                                    if (dbData.Cmp08SummaryData != null)
                                    {
                                        txnResp.RespObj.Cmp08SummaryData = new ObservableCollection<CMP08Summary>();
                                        foreach (var cmp08Summ in dbData.Cmp08SummaryData)
                                        {
                                            cmp08Summ.Gstr4AnnualId = 0;
                                            txnResp.RespObj.Cmp08SummaryData.Add(cmp08Summ);
                                        }
                                    }
                                    if (dbData.TdsTcsSummaryData != null)
                                    {
                                        txnResp.RespObj.TdsTcsSummaryData = new ObservableCollection<TDSTCSSummary>();
                                        foreach (var tdsTcsSummData in dbData.TdsTcsSummaryData)
                                        {
                                            tdsTcsSummData.Gstr4AnnualId = 0;
                                            txnResp.RespObj.TdsTcsSummaryData.Add(tdsTcsSummData);
                                        }
                                    }
                                }
                                // Remove Old Row
                                if (dbTableRecords.Count > 1)
                                    DatabaseContext.dbGstr4Annual.RemoveRange(dbTableRecords);
                                else
                                    DatabaseContext.dbGstr4Annual.Remove(dbData);
                            }
                            // The downloaded object becomes the new DataSource and is stored as a
                            // fresh row. SaveDataCompleted after this block is raised even when
                            // the response held no object.
                            if (txnResp.RespObj != null)
                            {
                                DataSource = txnResp.RespObj;
                                // Applied to the chosen schedule names before the record is saved,
                                // so the flag is stored together with the new row.
                                await SetUploadFlag(lstDownloadSchedules, true);
                                // Marking the object Added makes the context insert it as a new
                                // row, which matches the removal of every old row for the same
                                // period above.
                                DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                // Raise Begin Event
                                SaveDataBegin?.Invoke(this, null);
                                // Save comes before load, so the reload reads back the row just
                                // inserted along with its newly assigned key.
                                await SaveGSTR4AnnualData();
                                await LoadGSTR4AnnualData();
                            }
                            // Raise Completed Event
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else
                        {
                            // Reached only when the query result is null. Here nothing is merged,
                            // and the completed event fires before the reload instead of after it.
                            if (txnResp.RespObj != null)
                            {
                                DataSource = txnResp.RespObj;
                                await SetUploadFlag(lstDownloadSchedules, true);
                                DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                // Raise Begin Event
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR4AnnualData();
                                // Raise Completed Event
                                SaveDataCompleted?.Invoke(this, null);
                                await LoadGSTR4AnnualData();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // DBError reports through ProgressPanel. Both database and API exceptions raised
                // inside the auto-fill end up here.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and failure, so the busy state is always released.
            InProgress = false;
        }
        /// <summary>
        /// Replaces only the return summary of the current DataSource with the server's version,
        /// then refreshes the objects bound to it; nothing else is downloaded.
        /// </summary>
        private async void btnDownloadSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";
                    ProgressPanel.progressText = "Converting Response....";
                    TxnRespWithObj<GSTR4AnnualSummaryJson> txnResp = await GSTR4AnnualAPI.GetGstr4AnnualSummaryAsync(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
                    // A failed call or an empty response leaves the stored summary untouched; only
                    // the outcome text is updated.
                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        // Existing summary rows are deleted from the database and saved at once,
                        // before the new values are filled in.
                        if (DataSource?.Gstr4Summary?.Count > 1)
                        {
                            DatabaseContext.dbGstr4AnnualReturnSummary.RemoveRange(DataSource.Gstr4Summary);
                            await DatabaseContext.SaveChangesAsync();
                        }
                        else if (DataSource?.Gstr4Summary?.Count == 1)
                        {
                            DatabaseContext.dbGstr4AnnualReturnSummary.Remove(DataSource.Gstr4Summary.FirstOrDefault());
                            await DatabaseContext.SaveChangesAsync();
                        }
                        // When no summary collection is left, a single new row is created for the
                        // current GSTIN, period and record id, for the JSON to be written into.
                        // DataSource must already be set here, or the null access throws and is
                        // logged.
                        if (DataSource.Gstr4Summary == null || DataSource.Gstr4Summary.Count == 0)
                        {
                            DataSource.Gstr4Summary = new ObservableCollection<GSTR4AnnualReturnSummary>();
                            GSTR4AnnualReturnSummary Gstr4CurrPeriodSummary = new()
                            {
                                FilingPeriod = FilingPeriod,
                                Gstr4AnnualId = Gstr4AnnualId,
                                GSTIN = GSTIN
                            };
                            DataSource.Gstr4Summary.Add(Gstr4CurrPeriodSummary);
                        }
                        // Fill In GSTR4 Summary Data using Json
                        ExtractSummaryFromJSon(txnResp.RespObj, DataSource);
                        // Rebinds the CMP-08 row, the balance details, the offset rows and the
                        // balance tax payable so the screen shows values from the new summary.
                        LoadDatasourceDependentObject(DataSource);
                        // Switches the screen to tab index 12 once the summary has been filled.
                        selectedTabIndex = 12;
                    }
                    // The outcome text is shown whether or not the download succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }
        /// <summary>
        /// Ensures the record has at least one CMP-08 summary row and one cash/ITC balance row. It
        /// binds the first of each to the screen properties, picks the two offset rows and
        /// recomputes the balance tax payable.
        /// </summary>
        private void LoadDatasourceDependentObject(GSTR4Annual ds)
        {
            try
            {
                // An existing first row is reused. Otherwise an empty row carrying the record's
                // Gstr4AnnualId is created and added, so the bound fields always have a target.
                if (ds.Cmp08SummaryData != null && ds.Cmp08SummaryData.Count > 0)
                    Table5_CmpSmry = ds.Cmp08SummaryData.FirstOrDefault();
                else
                {
                    ds.Cmp08SummaryData = new ObservableCollection<CMP08Summary>();
                    Table5_CmpSmry = new();
                    Table5_CmpSmry.Gstr4AnnualId = ds.Gstr4AnnualId;
                    ds.Cmp08SummaryData.Add(Table5_CmpSmry);
                }
                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0)
                    ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<ItcCashBalanceDetails>();
                    ItcCashBalDetails = new();
                    ItcCashBalDetails.Gstr4AnnualId = ds.Gstr4AnnualId;
                    ds.ItcCashBalDetails.Add(ItcCashBalDetails);
                }
                // Offset rows are looked up by transaction code in the first summary's offset
                // list; either property is null when that code, the list or the summary is absent.
                OffsetDetailOtherThanRevCharge = ds?.Gstr4Summary?.FirstOrDefault()?.OffsetDetails?.FirstOrDefault(x => x.TransactionCode == 30002);
                OffsetDetailRevCharge = ds?.Gstr4Summary?.FirstOrDefault()?.OffsetDetails?.FirstOrDefault(x => x.TransactionCode == 30003);
                // The balance left after the offsets, shown on the Tax Payment tab and handed on for the challan.
                BalanceTaxPayable = new SharedModel.BalanceTaxPayableDetails();
                // Called with null sender and arguments as a direct recompute. It runs only after
                // the offset rows and a fresh BalanceTaxPayable object have been assigned above.
                CalculateBalanceTaxPayable(null, null);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Freezes the return on the server after several guards, then records the submission as a
        /// return-status row and saves both that row and the return data.
        /// </summary>
        private async void btnProceedToFile_Click(object sender, RoutedEventArgs e)
        {
            // Freezing is refused outside the licensed version before any other check or server
            // call.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Any status row whose CheckedFlag is not 1 blocks the freeze. For example, one
                // unchecked upload among three rows stops it.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                // The licence check for the financial year shows its own messages, so this branch
                // just returns.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                // A status containing "Return Filed" blocks freezing; a null status lets the flow
                // continue.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                if (MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await FreezeGSTR4AnnualAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure only the outcome text changes; status, tab and saved data stay as
                    // they were.
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR4AnnualDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Submitted";
                        // The new status row records form code "GSTR4X" with the reference id from
                        // the response.
                        ReturnStatusModel newRSCol = new ReturnStatusModel();
                        newRSCol.ClientId = TaxPayerID;
                        newRSCol.GSTIN = GSTIN;
                        newRSCol.TransID = txnResp.TransactionID;
                        newRSCol.FilingPeriod = FilingPeriod;
                        newRSCol.FormName = "GSTR4X";
                        newRSCol.RefID = txnResp.ReferenceID;
                        // TransID is assigned twice, so the session's TxnID, written last, is the
                        // value stored.
                        newRSCol.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(newRSCol);
                        selectedTabIndex = 0;
                        // Save Return Status
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        // The return-status row is saved before the return data, each wrapped in
                        // its own begin and completed events.
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        // Save GSTR4 Model
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4AnnualData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Builds the submit payload from GSTIN and DataSource.FilingPeriod and sends it as form
        /// "GSTR4X" using the control's GstSession and FilingPeriod fields. DataSource must not be
        /// null here.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR4AnnualAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR submitModel = new SubmitGSTR();
            submitModel.gstin = GSTIN;
            submitModel.ret_period = DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.ProceedToFileGSTRAsync(GstSession, "GSTR4X", FilingPeriod, submitModel, LogUploadDownloadJson);
        }
        /// <summary>
        /// Files the return with DSC or EVC once signing details, status and nil-return choice are
        /// in place. It stores the acknowledgement and date and marks the return filed when an
        /// acknowledgement arrives.
        /// </summary>
        private async void btnFileGstr4_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // With EVC signing an OTP must already be entered; other sign types skip this check.
            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            // IsNil being null means neither Yes nor No was chosen in Basic Details, and filing is
            // refused.
            if (DataSource?.IsNil == null)
            {
                MessageBox.Show("Please select the Whether Return is Nil Return ?  (Yes or No) in Basic Details before filing the Return.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                if (MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return?", "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // Compiles the payload and files in one call; the result carries the
                    // acknowledgement number if the filing went through.
                    var txnResp = await FileGSTR4AnnualWithPayloadAsync(GstSession, FilingPeriod);
                    // The completed event is raised whatever the outcome, so the parent must
                    // inspect the response itself.
                    FileGstr4AnnualDataCompleted?.Invoke(this, txnResp);
                    ReturnAckNo = txnResp.RefOrAckNo;
                    // The return date is set to today as dd/MM/yyyy even when no acknowledgement
                    // came back.
                    ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");
                    // Only a non-empty acknowledgement turns the status into the read-only filed
                    // state. An empty one leaves the old status, so filing can be tried again.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // Released after success, failure or an exception from the filing call.
            InProgress = false;
        }
    }
}
