/*
 * Drives the GSTR-4 return screen's actions. It keeps the section checklist's select-all
 * behaviour, merges summary grid cells, downloads the return summary, submits (freezes) and files
 * the return, offsets liabilities, and imports a downloaded JSON file. Most handlers share one
 * pattern: confirm with the user, set InProgress and progress text, await a GSTR4API or SharedAPI
 * call, show its TxnOutcome on ProgressPanel, then persist through DatabaseContext. Each of these
 * handlers clears InProgress in a finally block. Local saves run in a fixed order around portal
 * calls: before an upload, so it sends current data, and again after a successful call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using Newtonsoft.Json;
using EvviTo.JsonModels;
using EvviTo.API;
using System.Windows.Forms;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Data;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        #region Properties

        string filingPeriod;
        #endregion

        #region "Events"

        /// <summary>
        /// Runs when a checklist item becomes selected and selects every sibling except the "Select
        /// All" entry. Entries whose text ends in "A", and the "Advance Adjusted_ATAADJ" entry, are
        /// instead forced off when LicenseVersion is false. For example, "B2BA" stays unticked
        /// without the license, while "B2B" is ticked.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = sender as CheckListBoxItem;
                var parent = item.Parent as CheckListBox;
                if (item.IsSelected)
                {
                    foreach (var ab in parent.Items)
                    {
                        // The "Select All" entry is skipped so that it is not set again from
                        // inside its own handler.
                        if ((ab as CheckListBoxItem).Content.ToString() != "Select All")
                        {
                            if ((ab as CheckListBoxItem).Content.ToString().EndsWith("A") || (ab as CheckListBoxItem).Content.ToString() == "Advance Adjusted_ATAADJ")
                            {
                                // Without LicenseVersion these entries are cleared, not just left
                                // alone, so an earlier tick does not survive a select-all.
                                if (!LicenseVersion)
                                {
                                    (ab as CheckListBoxItem).IsSelected = false;
                                    continue;
                                }
                            }
                            (ab as CheckListBoxItem).IsSelected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Mirror of the select handler: when the raised item is no longer selected, every sibling
        /// except "Select All" is unticked, with no license check needed.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = sender as CheckListBoxItem;
                var parent = item.Parent as CheckListBox;
                if (!item.IsSelected)
                {                   
                    foreach (var ab in parent.Items)
                    {
                        if ((ab as CheckListBoxItem).Content.ToString() != "Select All")
                        {
                            (ab as CheckListBoxItem).IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Merges summary grid cells only while downloaded data is shown. In column 0, each odd row
        /// index r covers rows r and r+1. For example, row 3 covers rows 3–4, and row 4 gets no
        /// range of its own because row 3 already spans it.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent)
                {
                    // Index -1 is the header row or column, which must never be merged.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }
                    //Vertical columns to merge
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            // Arguments are left column, right column, top row and bottom row, so
                            // the range stays within column 0 and covers two rows.
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private async void btnDownloadSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var result = System.Windows.MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";
                    // ReturnPeriodForFiling is sent to the portal. The stored entity is tagged
                    // with FilingPeriod inside GetGSTR4FileSummaryAsync.
                    TxnRespWithObj<Gstr4Return> txnResp = await GetGSTR4FileSummaryAsync(GstSession, GSTIN, ReturnPeriodForFiling);
                    // Subscribers hear the raw response before anything is persisted, including on
                    // failure.
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    if (txnResp.RespObj != null && txnResp.RespObj.Gstr4Summaries != null)
                    {
                        // The previously stored summary is removed and the new one added as a
                        // fresh entity, so the database keeps one summary per screen rather than
                        // merging rows. This only happens when the response carried summaries; on
                        // failure the old data is kept. There is no stored summary to remove
                        // when none is loaded.
                        if (DataSourceReturn != null)
                            DatabaseContext.dbGstr4Return.Remove(DataSourceReturn);
                        DataSourceReturn = txnResp.RespObj;
                        // The entity is marked Added explicitly, so SaveChangesAsync inserts it as
                        // a new row.
                        DatabaseContext.Entry(DataSourceReturn).State = System.Data.Entity.EntityState.Added;
                        await DatabaseContext.SaveChangesAsync();
                        // Switches the view to tab index 15 once a fresh summary is saved.
                        selectedTabIndex = 15;
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                InProgress = false;
            }
        }

        /// <summary>
        /// Returns a Gstr4Return tagged with this filing period and client only when the portal
        /// call succeeded; its summaries are filled when the reply had a body. On a failed call
        /// the result reports the failure with no object.
        /// </summary>
        private async Task<TxnRespWithObj<Gstr4Return>> GetGSTR4FileSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // Starts as success; the flag, outcome and object are set below from the portal call's
            // result.
            TxnRespWithObj<Gstr4Return> allTxnResp = new TxnRespWithObj<Gstr4Return> { IsSuccess = true, TxnOutcome = ""};
            // The result entity is built before the call, so a successful reply with no body still
            // yields an empty Gstr4Return tagged with this client and period.
            var ds = new Gstr4Return();
            ds.FilingPeriod = FilingPeriod;
            ds.ClientId = TaxPayerID;
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithObj<EvviTo.JsonModels.GSTR4ReturnJson> getGstrSummaryResponse = await GSTR4API.GetGstr4SummaryAsync(ApiSession, GSTIN, ReturnPeriod, LogUploadDownloadJson);
            if (getGstrSummaryResponse.IsSuccess && getGstrSummaryResponse.RespObj != null)
            {
                // Clears the bound tax-payable collection before extraction refills it, so values
                // from a previous download do not remain.
                TaxPayableSummary = new ObservableCollection<EvviTo.Core.Gstr4Return.Gstr4Summary.TaxPayableSummary>();
                GSTR4ReturnTools.ExtractSummaryFromJSon(getGstrSummaryResponse.RespObj, ds);
            }
            allTxnResp.IsSuccess = getGstrSummaryResponse.IsSuccess;
            allTxnResp.RespObj = getGstrSummaryResponse.IsSuccess ? ds : null;
            allTxnResp.TxnOutcome = getGstrSummaryResponse.TxnOutcome;
            return allTxnResp;
        }

        /// <summary>
        /// Freezes the return on the portal. On success it marks the screen read-only, records a
        /// ReturnStatusModel row, and saves both the status data and the GSTR-4 data, in that
        /// order.
        /// </summary>
        private async void btnSubmitGSTR4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var result = System.Windows.MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await FreezeGSTR4Async(GstSession, ReturnPeriodForFiling);
                    SubmitGSTR4Completed?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure nothing local changes; only the outcome text is shown.
                    if (txnResp.IsSuccess)
                    {
                        ReturnStatus = "Submitted (Read Only)";
                        // The status row links this client, GSTIN, period and form name to the
                        // portal's reference ID and transaction ID for later status checks.
                        ReturnStatusModel temp = new ReturnStatusModel();

                        temp.ClientId = TaxPayerID;
                        temp.GSTIN = GSTIN;
                        temp.TransID = txnResp.TransactionID;
                        temp.FilingPeriod = FilingPeriod;
                        temp.FormName = "GSTR4";
                        temp.RefID = txnResp.ReferenceID;
                        temp.TransID = GstSession.TxnID;
                        // If DataSourceReturnStatus is null, the row is not added, but the save
                        // calls below still run.
                        DataSourceReturnStatus?.Add(temp);
                        selectedTabIndex = 2;

                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        // Writes the submit outcome back after the saves so the panel ends on it.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            finally
            {
                InProgress = false;
            }

        }

        /// <summary>
        /// Virtual so that derived screens can replace the freeze call. The request body carries
        /// GSTIN and ReturnPeriod, while the shared call itself uses the control's GstSession and
        /// FilingPeriod.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR4Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR request = new SubmitGSTR();
            request.gstin = GSTIN;
            request.ret_period = ReturnPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "GSTR4", FilingPeriod, request, LogUploadDownloadJson);
        }

        /// <summary>
        /// Same request as FreezeGSTR4Async, but sent through the shared submit call, which is
        /// given ReturnPeriod and returns the reference ID.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> SubmitGSTR4Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR request = new SubmitGSTR();
            request.gstin = GSTIN;
            request.ret_period = ReturnPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.SubmitGSTRReturnWithRefIdAsync(GstSession, "GSTR4", ReturnPeriod, request, LogUploadDownloadJson);
        }

        /// <summary>
        /// Only reports that the API is unavailable; the short delay exists so the async handler
        /// has something to await.
        /// </summary>
        private async void btnGetLiability_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show(SharedAPI.ApiNotAvailable);
            await Task.Delay(10);
        }

        private async void btnOffsetLiability_Click(object sender, RoutedEventArgs e)
        {
            // A null ReturnStatus counts as not filed, so the action proceeds.
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                System.Windows.MessageBox.Show("You can not do this action as Return is already Filed.");
                return;
            }
            try
            {
                var result = System.Windows.MessageBox.Show("This will now offset liabilities as per the amount in Payment of Tax against liability ids. In case liability balance even after offset liability then TaxPayer needs to check Get Liability again. Do you want to continue?", "Offset Liability", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Local edits are saved first so that the upload sends the latest payment
                    // figures.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // The upload runs for FilingPeriod with the flag set to true. A second save
                    // after success stores whatever the upload changed locally.
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod , true);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            finally
            {
                InProgress = false;
            }
        }

        /// <summary>
        /// Like the Get Liability handler, this only shows the API-unavailable message.
        /// </summary>
        private async void btnGSTR4Return_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show(SharedAPI.ApiNotAvailable);
            await Task.Delay(10);
        }
        #region File GSTR-4 [Summary with Payload]
        /// <summary>
        /// Fetches the summary payload for ReturnPeriodForFiling, then files that same payload with
        /// the signing type, signer ID and EVC OTP.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR4SummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string payload = "";
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithPayload txnResp = await GSTR4API.GetGstr4SummaryPayloadAsync(ApiSession, GSTIN, ReturnPeriodForFiling, LogUploadDownloadJson);
            // A successful fetch with an empty payload is not sent. It returns IsSuccess true with
            // an empty RefOrAckNo, so callers must check RefOrAckNo to know the return was
            // actually filed.
            if (txnResp.IsSuccess && !string.IsNullOrEmpty(txnResp.ResponsePayload))
            {
                payload = txnResp.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";
                return await GSTR4API.FileGstr4WithPayloadAsync(ApiSession, ReturnPeriodForFiling, payload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
            }
            else
            {
                return new TxnRespWithRefAck { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
            }
        }
        #endregion

        /// <summary>
        /// Replaces the stored GSTR-4 record for this client, period and view mode with one built
        /// from a chosen JSON file. It then flags the imported sections, saves, and refreshes
        /// totals and blank rows.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // These section names are passed to SetUploadFlag once the imported record is in
                // place; the spellings stand as they are.
                List<string> lstImportJsonUloadFlag = new List<string>() { "B2B", "B2BA", "B2BUR", "B2BURA", "IMPS", "IMPSA",
                                                                            "CDNR", "CDNRA", "CDNUR", "CDNURA",
                                                                            "TXOS", "TXOSA",
                                                                            "Advance Paid Reverse Charge", "Advance Paid Reverse Charge Amedment",
                                                                            "Advance Adjusted", "Advance Adjusted Amedment","TDS" };
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select Downloaded Json File of GSTR-4";
                if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                // Read and parse errors fall through to the catch and are logged as database
                // errors.
                Gstr4Json gstrCode = JsonConvert.DeserializeObject<Gstr4Json>(File.ReadAllText(openFileDialog.FileName), APITools.jsonSettings);
                Gstr4 dsGetGstr4 = new Gstr4();
                dsGetGstr4.FilingPeriod = FilingPeriod;
                dsGetGstr4.GSTIN = GSTIN;
                dsGetGstr4.ViewMode = ViewMode;
                dsGetGstr4.ClientId = TaxPayerID;
                // A file that deserializes to null is ignored silently, with no message and no
                // database change.
                if (gstrCode != null)
                {
                    // Each extractor fills its own section of dsGetGstr4 from the parsed JSON;
                    // none of them depends on the others.
                    GSTR4Tools.ExtractB2BFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractB2BAFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractB2BURFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractB2BURAFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractIMPSFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractIMPSAFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractCDNFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractCDNAFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractCDNURFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractCDNURAFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractTaxOnOutSupplyFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractTaxOnOutSupplyAmedmentFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractAdvancePaidForReverseChargeFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractAdvancePaidForReverseChargeAmedmentFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractAdvanceAdjustedFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractAdvanceAdjustedAmedmentFromJSon(gstrCode, dsGetGstr4);
                    GSTR4Tools.ExtractTDSDetailsFromJSon(gstrCode, dsGetGstr4);

                    // The match uses client, filing period and view mode together, so records for
                    // other view modes stay untouched.
                    Gstr4 tempGstr4 = await DatabaseContext.dbGstr4.Where(p => (p.ClientId == TaxPayerID) && (p.FilingPeriod == FilingPeriod) && (p.ViewMode == ViewMode)).FirstOrDefaultAsync();
                    if (tempGstr4 != null)
                        DatabaseContext.dbGstr4.Remove(tempGstr4);

                    // DataSource points at the new record before the flags are set and before it
                    // is marked Added for insertion.
                    DataSource = dsGetGstr4;
                    await SetUploadFlag(lstImportJsonUloadFlag);

                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;

                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(this, null);
                    // Totals and blank entry rows are rebuilt from the newly saved DataSource.
                    LoadTotal(this);
                    AddBlankRows(this);

                    // A failed save is only logged and leaves the return Added, so no success
                    // message is shown then.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    System.Windows.MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged after the catch, and no success message is shown.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
