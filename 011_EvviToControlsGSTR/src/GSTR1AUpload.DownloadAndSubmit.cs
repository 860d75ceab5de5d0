/*
 * Drives the GSTR-1A screen's check list, summary download and return submission against the GST
 * portal and the local database. A download goes from the button handler to
 * GetGSTR1FileSummaryAsync, which calls GSTR1AAPI, fills a fresh Gstr1Return and adds counterparty
 * trade names, after which the handler replaces the stored summary with it. A submit first checks
 * the month, pending status checks, the downloaded summary and the current ReturnStatus, then
 * calls SubmitGSTR1Async, records a ReturnStatusModel, and saves status and return data in that
 * order. The handlers share DataSourceReturn, DataSourceReturnStatus, ReturnStatus, InProgress and
 * ProgressPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.JsonModels;
using EvviTo.Core;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload :  ApiUCBase
    {
        

        /// <summary>
        /// Whichever item raises this event, once it is selected every other item except "Select
        /// All" is turned on, subject to two gates. Content ending in "A" or containing
        /// "Ammendment" stays off without LicenseVersion, and content starting with SUPECO or ECOM
        /// stays off without IsCorporateVersion. For "ECOMA", the amendment gate runs first, so it
        /// stays off without a license; with a license it is selected, then turned off again if the
        /// version is not corporate.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem selectedItem = sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem;
                // The sender is cast with "as", so an unexpected sender makes the next lines
                // throw, and the catch below logs the error.
                Syncfusion.Windows.Tools.Controls.CheckListBox d = selectedItem.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;
                if (selectedItem.IsSelected == true)
                {
                    foreach (var la in d.Items)
                    {
                        if (((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString() != "Select All")
                        {
                            if (((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().EndsWith("A") ||
                                ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().Contains("Ammendment"))
                            {
                                // The continue skips the selection further down, so the item stays
                                // cleared.
                                if (!LicenseVersion)
                                {
                                    ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).IsSelected = false;
                                    continue;
                                }
                            }
                            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).IsSelected = true;

                            // The item was already selected just above, so this gate undoes that
                            // selection for non-corporate versions.
                            if (((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().StartsWith("SUPECO") ||
                                ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().StartsWith("SUPECOA") ||
                                ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().StartsWith("ECOM") ||
                                ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString().StartsWith("ECOMA"))
                            {
                                if (!IsCorporateVersion)
                                {
                                    ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).IsSelected = false;
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Clearing the item that raises this event clears every other item except "Select All",
        /// whatever its license gate.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem selectedItem = sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem;
                Syncfusion.Windows.Tools.Controls.CheckListBox d = selectedItem.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;
                if (selectedItem.IsSelected == false)
                {
                    foreach (var la in d.Items)
                    {
                        if (((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).Content.ToString() != "Select All")
                        {
                            ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)la).IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        private async void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" stands for the All choice, and a summary can only be downloaded for a
                // single month.
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    this.ProgressPanel.progressText = "Downloading Data...";
                    this.ProgressPanel.apiLastAction = "";
                    this.ProgressPanel.dbLastAction = "";
                    // The completion event fires with the raw result, whether or not it succeeded,
                    // before anything is stored.
                    var txnResp = await GetGSTR1FileSummaryAsync(this.GstSession, this.GSTIN, this.FilingPeriod);
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    // A failed call leaves RespObj null, so nothing is saved and the previously
                    // stored summary stays in place.
                    if (txnResp.RespObj != null && txnResp.RespObj.Gstr1Summaries != null)
                    {
                        if (DataSourceReturn != null)
                        {
                            // The old summary is deleted and saved before the new one is added, so
                            // only the latest download is kept for this control.
                            DatabaseContext.dbGstr1Return.Remove(DataSourceReturn);
                            await DatabaseContext.SaveChangesAsync();
                        }
                        DataSourceReturn = txnResp.RespObj;
                        // The freshly built summary is marked Added, so the save inserts it as a
                        // new row.
                        DatabaseContext.Entry<Gstr1Return>(DataSourceReturn).State = System.Data.Entity.EntityState.Added;
                        await DatabaseContext.SaveChangesAsync();
                        this.selectedTabIndex = 16;
                    }
                    this.ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch(Exception ex)
            {
                this.ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            } 
            // This line is also reached when the user answers No or an exception is caught. The
            // early return for month "00" happens before InProgress is set, so it has nothing to
            // reset.
            InProgress = false;
        }

        /// <summary>
        /// Builds a new Gstr1Return header for this taxpayer and period, stamped with the current
        /// time, then fills it from the portal's JSON. The portal request uses the control's
        /// FilingPeriod.
        /// </summary>
        private async Task<TxnRespWithObj<Gstr1Return>> GetGSTR1FileSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<Gstr1Return> allTxnResp = new TxnRespWithObj<Gstr1Return>()
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            Gstr1Return ds = new Gstr1Return();
            ds.FilingPeriod = this.FilingPeriod;
            ds.FormName = "GSTR1A";
            ds.ClientId = this.TaxPayerID;
            ds.SummaryAsOnDate = DateTime.Now;



            this.ProgressPanel.progressText = "Converting Response....";
            // If the portal call fails, the result reports the failure with a null RespObj. If it
            // returns nothing, ds is returned with only its header fields set, and the caller's
            // summary check then skips saving.
            var txnResp = await GSTR1AAPI.GetGstr1ASummaryAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson, "L");
            if (txnResp.IsSuccess && txnResp.RespObj != null)
            {
                GSTR1AReturnTools.ExtractSummaryFromJSon(txnResp.RespObj, ds);

                if (ds.Gstr1Summaries != null)
                {
                    foreach (Gstr1Return.Gstr1Summary s in ds.Gstr1Summaries)
                    {
                        if (s.SectionSummaries != null)
                        {
                            foreach (Gstr1Return.Gstr1Summary.SectionSummary gs in s.SectionSummaries)
                            {
                                if (gs.CounterPartySummaries != null)
                                {
                                    foreach (Gstr1Return.Gstr1Summary.SectionSummary.CounterPartySummary cp in gs.CounterPartySummaries)
                                    {
                                        // Each counterparty GSTIN is looked up in this taxpayer's
                                        // master list and takes the first match's trader name. A
                                        // GSTIN with no match gets an empty string, not null.
                                        cp.CtinTradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == cp.Ctin)?.TraderName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            allTxnResp.IsSuccess = txnResp.IsSuccess;
            // On success the caller always gets ds, even when the portal sent no data and ds has
            // only its header fields.
            allTxnResp.RespObj = txnResp.IsSuccess ? ds : null;
            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
            return allTxnResp;
        }

        private async void btnSubmitGSTR1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Every uploaded request must have CheckedFlag 1 before submitting. A null status
                // collection makes the comparison false, so it does not block.
                if (this.DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1)?.Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then submitt.");
                    return;
                }

                // A nil return may be submitted without a downloaded summary. Any other return
                // needs a stored summary with at least one entry.
                if (!this.IsNilReturn())
                {
                    if (this.DataSourceReturn == null)
                    {
                        MessageBox.Show("First Download Summary and Check it and then Submitt the Return.", "GSTR-1A Submitt", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else if ((DataSourceReturn?.Gstr1Summaries?.Count ?? 0) == 0)
                    {
                        MessageBox.Show("First Download Summary and Check it and then Submitt the Return.");
                        return;
                    }

                }

                // The status text is matched by substring, so any status containing "Return Filed"
                // or "Submitted" blocks a second submit.
                if ((this.ReturnStatus?.Contains("Return Filed") ?? false) || (this.ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("You can not Submitt the Return because your Return Status is " + this.ReturnStatus ?? "");
                    return;
                }

                if (MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await this.SubmitGSTR1Async(this.GstSession, this.FilingPeriod);
                    this.ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR1ACompleted?.Invoke(this, txnResp);

                        // The status is changed locally right away, without asking the portal
                        // again.
                        this.ReturnStatus = "Submitted (Read Only)";
                        ReturnStatusModel s = new ReturnStatusModel();
                        s.ClientId = this.TaxPayerID;
                        s.GSTIN = GSTIN;
                        // TransID is assigned again from the session further down, and that later
                        // value is the one kept.
                        s.TransID = txnResp.TransactionID;
                        s.FilingPeriod = this.FilingPeriod;
                        s.FormName = "GSTR1A";
                        s.RefID = txnResp.ReferenceID;
                        s.TransID = this.GstSession.TxnID;
                        // The collection is created here if this is the first status entry, so the
                        // Add below cannot hit null.
                        if (DataSourceReturnStatus == null)
                        {
                            DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                        }
                        DataSourceReturnStatus.Add(s);
                        selectedTabIndex = 1;

                        // The status row is saved before the return data, and each save is wrapped
                        // by its own begin and completed events.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await this.SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        this.SaveDataBegin?.Invoke(sender, e);
                        await this.SaveGSTR1AData();
                        this.SaveDataCompleted?.Invoke(sender, e);
                        this.ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in the API call or either save, is logged here, and
                // InProgress is then reset on the next line.
                Logger.APIError(ex, this.ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds the submit request from this control's GSTIN and DataSource.FilingPeriod and
        /// sends it under the form name "GSTR1A" through the control's own GstSession.
        /// generate_summary is set to "Y" only when IsForSummaryGeneration is true, and is
        /// otherwise left unset. The method is virtual, so a derived control can replace how the
        /// submission is made.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> SubmitGSTR1Async(APISession ApiSesssion, string ReturnPeriod, bool IsForSummaryGeneration = false)
        {
            SubmitGSTR submitGstrRequest = new SubmitGSTR();
            submitGstrRequest.gstin = this.GSTIN;
            submitGstrRequest.ret_period = this.DataSource.FilingPeriod;

            if (IsForSummaryGeneration)
            {
                submitGstrRequest.generate_summary = "Y";
            }
            this.ProgressPanel.progressText = "Communicating with server...";
            var txnResp = await SharedAPI.SubmitGSTRReturnWithRefIdAsync<SubmitGSTR>(this.GstSession, "GSTR1A", this.FilingPeriod, submitGstrRequest, LogUploadDownloadJson);
            return txnResp;
        }

    }
}
