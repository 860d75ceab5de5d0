/*
 * Handles the "Select All" behaviour of a check list, downloads the GSTR-1 summary from the portal
 * into the database, and submits the return. On download, the click handler asks
 * GetGSTR1FileSummaryAsync for a new Gstr1Return built from the portal JSON, with trade names
 * filled from the taxpayer master list. It then replaces the stored DataSourceReturn with that
 * return. Submitting needs that stored summary, unless the return is nil, and needs every uploaded
 * status to have been checked. After a successful submit it records a ReturnStatusModel and saves
 * the status and return data in that order. InProgress and ProgressPanel are shared by both flows
 * to show work and outcomes.
 */
#region using

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;

#endregion using

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region CheckListBox All Selected

        /// <summary>
        /// When the item raising the event becomes selected, every other item except "Select All"
        /// is selected. Items whose text ends in "A" or contains "Ammendment" are left cleared when
        /// LicenseVersion is false. Items starting with SUPECO or ECOM are cleared when
        /// IsCorporateVersion is false. For example, "B2BA" stays cleared without the licence, and
        /// "ECOM" stays cleared outside the corporate version.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem selectedItem = (Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender;
                Syncfusion.Windows.Tools.Controls.CheckListBox checkListBox = ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender).Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;

                if (selectedItem.IsSelected == true)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem item in checkListBox.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            // Without the licence the item is cleared and skipped, so the
                            // corporate check below is never reached for it.
                            if (item.Content.ToString().EndsWith("A") || item.Content.ToString().Contains("Ammendment"))
                            {
                                if (LicenseVersion == false)
                                {
                                    item.IsSelected = false;
                                    continue;
                                }
                            }
                            // The item is selected first and then cleared again just below if it
                            // is a SUPECO/ECOM section and the corporate version is off.
                            item.IsSelected = true;
                            if (item.Content.ToString().StartsWith("SUPECO") || item.Content.ToString().StartsWith("SUPECOA") || item.Content.ToString().StartsWith("ECOM") || item.Content.ToString().StartsWith("ECOMA"))
                            {
                                if (IsCorporateVersion == false)
                                { item.IsSelected = false; }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a parent that is not a CheckListBox, is logged through the
                // progress panel rather than thrown to the UI.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Mirror of the selected handler: when the sender becomes unselected, every item except
        /// "Select All" is cleared, with no licence or version checks needed.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem selectedItem = (Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender;
                Syncfusion.Windows.Tools.Controls.CheckListBox checkListBox = ((Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender).Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;

                if (selectedItem.IsSelected == false)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem item in checkListBox.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            item.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion CheckListBox All Selected

        // *******GSTR1 Related*********

        #region Compute - Summary Code

        private async void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" is the all-months choice, and a summary can only be fetched for one
                // period.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                MessageBoxResult messageBoxResult = MessageBox.Show("Do you want to download summary data?", "Download Summary", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // InProgress is cleared after the try/catch, so it is reset whether the
                    // download succeeds or throws.
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    // The summary call returns a null RespObj when the portal call fails, and a
                    // return with Gstr1Summaries left null when the portal sent nothing, so the
                    // null checks below skip both.
                    TxnRespWithObj<Gstr1Return> txnResp = await GetGSTR1FileSummaryAsync(GstSession, GSTIN, FilingPeriod);
                    // Listeners get the raw response before any of it is stored, including failed
                    // responses.
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    if (txnResp.RespObj != null)
                    {
                        if (txnResp.RespObj.Gstr1Summaries != null)
                        {
                            // The earlier downloaded return is deleted and saved before the new
                            // one is inserted, so the two are not kept side by side.
                            if (DataSourceReturn != null)
                            {
                                DatabaseContext.dbGstr1Return.Remove(DataSourceReturn);
                                await DatabaseContext.SaveChangesAsync();
                            }
                            DataSourceReturn = txnResp.RespObj;
                            DatabaseContext.Entry(DataSourceReturn).State = System.Data.Entity.EntityState.Added;
                            await DatabaseContext.SaveChangesAsync();
                            selectedTabIndex = 16;
                        }
                    }
                    // The portal outcome text is shown even when nothing was stored.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are mostly database errors from the save calls, so the message
                // goes to the database status line.
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds a fresh Gstr1Return for the client and period, stamped with the current time as
        /// the summary date. It fills the return from the portal's summary JSON and resolves each
        /// counterparty GSTIN to a trade name. The return is attached only when the API call
        /// reports success.
        /// </summary>
        private async Task<TxnRespWithObj<Gstr1Return>> GetGSTR1FileSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<Gstr1Return> allTxnResp = new TxnRespWithObj<Gstr1Return>()
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            Gstr1Return ds = new Gstr1Return();
            ds.FilingPeriod = FilingPeriod;
            ds.ClientId = TaxPayerID;
            ds.FormName = "GSTR1";
            ds.SummaryAsOnDate = DateTime.Now;
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithObj<GSTR1ReturnJson> resJson = await GSTR1API.GetGstr1SummaryAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson, "L");
            if (resJson.IsSuccess && resJson.RespObj != null)
            {
                // ExtractSummaryFromJSon fills ds in place; its nested collections may stay null,
                // hence the checks at each level.
                GSTR1ReturnTools.ExtractSummaryFromJSon(resJson.RespObj, ds);
                if (ds.Gstr1Summaries != null)
                {
                    foreach (var gstr1Summary in ds.Gstr1Summaries)
                    {
                        if (gstr1Summary.SectionSummaries != null)
                        {
                            foreach (var SectionSummary in gstr1Summary.SectionSummaries)
                            {
                                if (SectionSummary.CounterPartySummaries != null)
                                {
                                    foreach (var cp in SectionSummary.CounterPartySummaries)
                                    {
                                        // Uses the first master-list row for this taxpayer with
                                        // the counterparty's GSTIN, or an empty string when none
                                        // exists. This runs one query per counterparty.
                                        cp.CtinTradeName = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == cp.Ctin).FirstOrDefault()?.TraderName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            allTxnResp.IsSuccess = resJson.IsSuccess;
            // On failure RespObj is null even if extraction had partly filled ds.
            allTxnResp.RespObj = resJson.IsSuccess ? ds : null;
            // The outcome text is passed through even on failure, so callers can show the portal's
            // message while RespObj stays null.
            allTxnResp.TxnOutcome = resJson.TxnOutcome;
            return allTxnResp;
        }

        /// <summary>
        /// Refuses submission for the all-months choice, for any upload whose status check is
        /// pending, and for a non-nil return without a downloaded summary. It also refuses when the
        /// status already reads filed or submitted, and then asks for confirmation.
        /// </summary>
        private async void btnSubmitGSTR1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // A null status collection makes the comparison false, so having no uploads does
                // not block submission; only rows whose CheckedFlag is not 1 do.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then submitt.");
                    return;
                }
                // A nil return has nothing to summarise, so it skips the downloaded-summary
                // requirement.
                if (IsNilReturn() == false)
                {
                    if (DataSourceReturn == null)
                    {
                        MessageBox.Show("First Download Summary and Check it and then Submitt the Return.", "GSTR-1 Submitt", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else if (DataSourceReturn?.Gstr1Summaries?.Count == null || DataSourceReturn?.Gstr1Summaries?.Count == 0)
                    {
                        MessageBox.Show("First Download Summary and Check it and then Submitt the Return.");
                        return;
                    }
                }
                // A null ReturnStatus makes both checks false and lets the submit proceed.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not Submitt the Return because your Return Status is " + ReturnStatus);
                    return;
                }
                if (MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed", "Submitt Return", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await SubmitGSTR1Async(GstSession, FilingPeriod);

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR1Completed?.Invoke(this, txnResp);
                        // The local status is switched to read-only at once, so a second submit is
                        // blocked by the status check above.
                        ReturnStatus = "Submitted (Read Only)";
                        ReturnStatusModel returnStatusModel = new ReturnStatusModel();
                        returnStatusModel.ClientId = TaxPayerID;
                        returnStatusModel.GSTIN = GSTIN;
                        returnStatusModel.TransID = txnResp.TransactionID;
                        returnStatusModel.FilingPeriod = FilingPeriod;
                        returnStatusModel.FormName = "GSTR1";
                        returnStatusModel.RefID = txnResp.ReferenceID;
                        // This overwrites the TransID taken from the response with the session's
                        // TxnID.
                        returnStatusModel.TransID = GstSession.TxnID;
                        if (DataSourceReturnStatus == null)
                        {
                            // The status collection is created on first use so the new record can
                            // be added.
                            DataSourceReturnStatus = new System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>();
                        }
                        DataSourceReturnStatus.Add(returnStatusModel);

                        selectedTabIndex = 1;
                        // The status record is saved before the return data, each wrapped in its
                        // begin and completed events for listeners.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR1Data();
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged as API errors, and InProgress is still cleared
                // afterwards. The early returns happen before InProgress was set.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Sends a submit request for form GSTR1 with the GSTIN and the return's filing period.
        /// Setting IsForSummaryGeneration adds generate_summary "Y" to the request. The call
        /// returns the API's transaction and reference IDs unchanged.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> SubmitGSTR1Async(APISession ApiSesssion, string ReturnPeriod, bool IsForSummaryGeneration = false)
        {
            SubmitGSTR submitGSTR = new SubmitGSTR();
            submitGSTR.gstin = GSTIN;
            submitGSTR.ret_period = DataSource.FilingPeriod;
            if (IsForSummaryGeneration)
            {
                submitGSTR.generate_summary = "Y";
            }
            ProgressPanel.progressText = "Communicating with server...";
            // The request object goes through the shared submit call, which also takes the period
            // and the upload/download logging setting.
            TxnRespWithTransAndRefID resTxn = await SharedAPI.SubmitGSTRReturnWithRefIdAsync<SubmitGSTR>(GstSession, "GSTR1", FilingPeriod, submitGSTR, LogUploadDownloadJson);

            return resTxn;
        }

        #endregion Compute - Summary Code
    }
}
