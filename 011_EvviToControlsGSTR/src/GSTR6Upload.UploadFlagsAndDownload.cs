/*
 * Fills and clears upload flags on the GSTR-6 schedule rows in DataSource, downloads selected
 * schedules into a saved record, and builds, checks and sends the upload payload. Schedules are
 * named by whole text codes (B2B, B2BA, CDN, CDNA, ISD, ISDA) held in lstDownloadSchedules and
 * lstUploadSchedules, and each method touches only the collections whose code is in the list it
 * reads. The download handler replaces DataSource with the fetched object and fills the unselected
 * schedules from the last stored download. It then marks the fetched rows with "U" through
 * SetUploadFlag and saves. The upload method reads _DataSource and lstUploadSchedules, so both
 * must be set before it runs. It returns a failed response without contacting the server when
 * schema validation fails.
 */
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Microsoft.CSharp.RuntimeBinder;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        /// <summary>
        /// Sets ctlUploadFlag to "U" on each row of every listed schedule whose flag is null or
        /// empty, so a row that already holds any flag keeps it. Null collections and unlisted
        /// schedules are left alone. Any exception is swallowed, so a failure part way leaves
        /// earlier schedules flagged and later ones untouched.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule)
        {
            try
            {
                // The loops start only after this 100 ms pause, and the method awaits nothing
                // else.
                await Task.Delay(100);
                // Contains compares whole entries, so a list holding only "B2BA" flags the
                // amendment rows and not the B2B rows.
                if (lstSchedule.Contains("B2B"))
                {
                    if (DataSource?.B2BInvs != null)
                    {
                        foreach (Gstr6.B2BInv B2B in DataSource.B2BInvs)
                        {
                            if (string.IsNullOrEmpty(B2B.ctlUploadFlag))
                            {
                                B2B.ctlUploadFlag = "U";
                            }
                        }
                    }
                }

                if (lstSchedule.Contains("B2BA"))
                {
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (Gstr6.B2BAInv B2BA in DataSource.B2BAInvs)
                        {
                            if (string.IsNullOrEmpty(B2BA.ctlUploadFlag))
                            {
                                B2BA.ctlUploadFlag = "U";
                            }
                        }
                    }
                }

                if (lstSchedule.Contains("CDN"))
                {
                    if (DataSource?.CreditDebit != null)
                    {
                        foreach (Gstr6.CDN CDN in DataSource.CreditDebit)
                        {
                            if (string.IsNullOrEmpty(CDN.ctlUploadFlag))
                            {
                                CDN.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("CDNA"))
                {
                    if (DataSource?.CreditDebitAmedment != null)
                    {
                        foreach (Gstr6.CDNA CDNA in DataSource.CreditDebitAmedment)
                        {
                            if (string.IsNullOrEmpty(CDNA.ctlUploadFlag))
                            {
                                CDNA.ctlUploadFlag = "U";
                            }
                        }
                    }
                }

                if (lstSchedule.Contains("ISD"))
                {
                    if (DataSource?.Isd != null)
                    {
                        foreach (Gstr6.ISD ISD in DataSource?.Isd)
                        {
                            if (string.IsNullOrEmpty(ISD.ctlUploadFlag))
                            {
                                ISD.ctlUploadFlag = "U";
                            }
                        }
                    }
                }

                if (lstSchedule.Contains("ISDA"))
                {
                    if (DataSource?.Isda != null)
                    {
                        foreach (Gstr6.ISDA ISDA in DataSource.Isda)
                        {
                            if (string.IsNullOrEmpty(ISDA.ctlUploadFlag))
                            {
                                ISDA.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets ctlUploadFlag to an empty string on every row of each listed schedule, whatever its
        /// current value, so it clears both the "U" set by SetUploadFlag and any other flag. Null
        /// collections are skipped and exceptions are swallowed, so a failure leaves the later
        /// schedules unchanged.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                if (lstSchedule.Contains("B2B"))
                {
                    if (DataSource?.B2BInvs != null)
                    {
                        foreach (Gstr6.B2BInv B2B in DataSource.B2BInvs)
                        {
                            B2B.ctlUploadFlag = "";
                        }
                    }
                }

                if (lstSchedule.Contains("B2BA"))
                {
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (Gstr6.B2BAInv B2BA in DataSource.B2BAInvs)
                        {
                            B2BA.ctlUploadFlag = "";
                        }
                    }
                }

                if (lstSchedule.Contains("CDN"))
                {
                    if (DataSource?.CreditDebit != null)
                    {
                        foreach (Gstr6.CDN CDN in DataSource.CreditDebit)
                        {
                            CDN.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDNA"))
                {
                    if (DataSource?.CreditDebitAmedment != null)
                    {
                        foreach (Gstr6.CDNA CDNA in DataSource.CreditDebitAmedment)
                        {
                            CDNA.ctlUploadFlag = "";
                        }
                    }
                }

                if (lstSchedule.Contains("ISD"))
                {
                    if (DataSource?.Isd != null)
                    {
                        foreach (Gstr6.ISD ISD in DataSource.Isd)
                        {
                            ISD.ctlUploadFlag = "";
                        }
                    }
                }

                if (lstSchedule.Contains("ISDA"))
                {
                    if (DataSource?.Isda != null)
                    {
                        foreach (Gstr6.ISDA ISDA in DataSource.Isda)
                        {
                            ISDA.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// This is the function which does the call to API level function for download from Govt portal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // Runs when the schedule drop-down closes. The schedules ticked in its CheckListBox
            // are fetched, and the others are kept from the last stored download. InProgress is
            // cleared after this try whether it succeeded, failed or the user answered No, and the
            // error check below runs in every case.
            try
            {
                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // A new list is built each time, so ticks from an earlier download do not
                    // carry over. The merge and SetUploadFlag below both read this list.
                    lstDownloadSchedules = new List<string>();
                    if (DsAPICallingLog == null)
                    {
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();
                    }
                    // The log is emptied before the fetch, so the error check at the end sees only
                    // entries added during this run.
                    DsAPICallingLog.Clear();
                    // The sender is taken to be a DropDownButtonAdv whose Content is a
                    // CheckListBox, and each selected item's Content text becomes a schedule code
                    // such as "CDN". If it is not, the null access throws and the catch below logs
                    // it.
                    foreach (CheckListBoxItem ssssss in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                    {
                        lstDownloadSchedules.Add((ssssss).Content.ToString());
                    }
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // Awaited, so nothing below runs until the whole fetch has returned.
                    TxnRespWithObj<Gstr6> dnldData = await GetGstr6FullDataAsync(GstSession, GSTIN, FilingPeriod, "N", lstDownloadSchedules, false);
                    TxnRespWithObj<Gstr6> txnResp = dnldData;
                    // The outcome text is shown whether or not the fetch succeeded; on failure the
                    // rest of this block is skipped.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // The tag is set here because the lookup below finds the stored copy by
                        // this same "Download Data" value, and the new record is saved with it.
                        txnResp.RespObj.ViewMode = "Download Data";
                        // At this point RespObj holds only the freshly fetched schedules; it is
                        // merged with saved data and saved afterwards.
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // Finds the earlier download stored for this taxpayer and period. When
                        // none exists, FirstOrDefault gives null and the else branch saves the
                        // response unchanged.
                        Gstr6 gstr6 = DatabaseContext.dbGstr6.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data");
                        if (gstr6 != null)
                        {
                            if (txnResp.RespObj != null)
                            {
                                if (gstr6 != null)
                                {
                                    // The condition tests the saved copy's cash balance details,
                                    // and the items are carried over from that saved copy.
                                    if (gstr6.CashBalDetails?.Count > 0)
                                    {
                                        // The cash balance list is rebuilt from the saved copy
                                        // whenever that copy has items, whichever schedules were
                                        // ticked, and it replaces any list the response carried.
                                        txnResp.RespObj.CashBalDetails = new ObservableCollection<Gstr6.CashBalanceDetails>();
                                        foreach (var detailsCash in gstr6.CashBalDetails)
                                        {
                                            // Each carried row's Gstr6Id is zeroed so it no longer
                                            // points at the saved record, which is removed below.
                                            detailsCash.Gstr6Id = 0;
                                            txnResp.RespObj.CashBalDetails.Add(detailsCash);
                                        }
                                    }
                                    // Saved rows are kept only for schedules not fetched this
                                    // time. Example: with B2B and CDN ticked, those two come from
                                    // the response, while B2BA, CDNA, ISD and ISDA come from the
                                    // saved copy. Each of those replaces whatever the response
                                    // held for it.
                                    if (!lstDownloadSchedules.Contains("B2B") && gstr6.B2BInvs != null)
                                    {
                                        txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr6.B2BInv>();
                                        foreach (var detailsB2B in gstr6.B2BInvs)
                                        {
                                            detailsB2B.Gstr6Id = 0;
                                            txnResp.RespObj.B2BInvs.Add(detailsB2B);
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("B2BA") && gstr6.B2BAInvs != null)
                                    {
                                        txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr6.B2BAInv>();
                                        foreach (var detailsB2BA in gstr6.B2BAInvs)
                                        {
                                            detailsB2BA.Gstr6Id = 0;
                                            txnResp.RespObj.B2BAInvs.Add(detailsB2BA);
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("CDN") && gstr6.CreditDebit != null)
                                    {
                                        txnResp.RespObj.CreditDebit = new ObservableCollection<Gstr6.CDN>();
                                        foreach (var detailsCDN in gstr6.CreditDebit)
                                        {
                                            detailsCDN.Gstr6Id = 0;
                                            txnResp.RespObj.CreditDebit.Add(detailsCDN);
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("CDNA") && gstr6.CreditDebitAmedment != null)
                                    {
                                        txnResp.RespObj.CreditDebitAmedment = new ObservableCollection<Gstr6.CDNA>();
                                        foreach (var detailCDNA in gstr6.CreditDebitAmedment)
                                        {
                                            detailCDNA.Gstr6Id = 0;
                                            txnResp.RespObj.CreditDebitAmedment.Add(detailCDNA);
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("ISD") && gstr6.Isd != null)
                                    {
                                        txnResp.RespObj.Isd = new ObservableCollection<Gstr6.ISD>();
                                        foreach (var detailsISDA in gstr6.Isd)
                                        {
                                            detailsISDA.Gstr6Id = 0;
                                            txnResp.RespObj.Isd.Add(detailsISDA);
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("ISDA") && gstr6.Isda != null)
                                    {
                                        txnResp.RespObj.Isda = new ObservableCollection<Gstr6.ISDA>();
                                        foreach (var detailsISDA in gstr6.Isda)
                                        {
                                            detailsISDA.Gstr6Id = 0;
                                            txnResp.RespObj.Isda.Add(detailsISDA);
                                        }
                                    }
                                    
                                    // The old record is marked for removal and the merged one is
                                    // added below, so the context holds one "Download Data" record
                                    // for this client and period rather than two.
                                    DatabaseContext.dbGstr6.Remove(gstr6);
                                }
                            }

                            if (txnResp.RespObj != null)
                            {
                                DataSource = txnResp.RespObj;
                                // Only the fetched schedules get "U". Carried-over rows keep the
                                // flag they were stored with.
                                await SetUploadFlag(lstDownloadSchedules);
                                // Marks the merged object Added so the context treats it as a new
                                // record when changes are saved.
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR6Data();
                            }
                            // Raised even when RespObj was null and nothing was saved, so in that
                            // case no SaveDataBegin comes before it.
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else if (txnResp.RespObj != null)
                        {
                            // No earlier download is stored, so the response is flagged and saved
                            // as it came, with nothing carried over.
                            DataSource = txnResp.RespObj;
                            await SetUploadFlag(lstDownloadSchedules);
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR6Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Placed after the try/catch, so the busy state ends on success, on an exception, and
            // when the user declines.
            InProgress = false;

            try
            {
                if (DsAPICallingLog != null && Enumerable.Count(DsAPICallingLog) > 0)
                {
                    // Only these two error categories group the download log by ResponseCategory,
                    // expand the groups and change selectedTabIndex. A log holding only other
                    // categories leaves the grid and the tab as they are.
                    if (Enumerable.Count(DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error")) > 0 || Enumerable.Count(DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error")) > 0)
                    {//For APIs where Error has come by GSP
                        this.sfDownloadLog.GroupColumnDescriptions.Clear();
                        this.sfDownloadLog.IsGroupDropAreaExpanded = true;
                        this.sfDownloadLog.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        this.sfDownloadLog.AutoExpandGroups = true; // for expanded all groups

                        selectedTabIndex = 13;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// This is the API level function on upload click for format 1 data
        /// </summary>
        /// <param name="ReturnPeriod"></param>
        /// <returns></returns>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(API.APISession ApiSesssion, string ReturnPeriod, bool blnOffSet)
        {
            // Builds a payload from _DataSource, validates it against a schema and sends it. When
            // blnOffSet is set, the offset payload and the "GSTR6Offset" schema are used;
            // otherwise the schedule payload and the "GSTR6" schema are used. Both payload objects
            // are created here, but only the one for the chosen mode is filled, checked and sent.
            // GSTIN, FilingPeriod and GstSession are read from the control.
            var dataFile = new Gstr6Json();
            var offsetFile = new Gstr6OffsetJson();
            try
            {
                if (blnOffSet == false)
                {
                    dataFile.gstin = GSTIN;
                    // The period inside the payload comes from _DataSource, while the log file
                    // name and the send calls below use the control's FilingPeriod.
                    dataFile.fp = _DataSource.FilingPeriod;
                    // Each Assign call adds one schedule's rows to dataFile, and a schedule
                    // missing from lstUploadSchedules is left out. If the list holds none of the
                    // six codes, only gstin and fp are filled.
                    if (lstUploadSchedules.Contains("B2B"))
                    {
                        GSTR6Tools.AssignB2BtoJson(_DataSource, dataFile);
                    }
                    if (lstUploadSchedules.Contains("B2BA"))
                    {
                        GSTR6Tools.AssignB2BAtoJson(_DataSource, dataFile);
                    }
                    if (lstUploadSchedules.Contains("CDN"))
                    {
                        GSTR6Tools.AssignCDNtoJson(_DataSource, dataFile);
                    }
                    if (lstUploadSchedules.Contains("CDNA"))
                    {
                        GSTR6Tools.AssignCDNAtoJson(_DataSource, dataFile);
                    }
                    if (lstUploadSchedules.Contains("ISD"))
                    {
                        GSTR6Tools.AssignISDtoJson(_DataSource, dataFile);
                    }
                    if (lstUploadSchedules.Contains("ISDA"))
                    {
                        GSTR6Tools.AssignISDAtoJson(_DataSource, dataFile);
                    }
                }
                // The offset payload is filled from _DataSource alone, and lstUploadSchedules
                // plays no part in this mode.
                if (blnOffSet == true)
                {
                        GSTR6Tools.AssignOffsettoJson(_DataSource, offsetFile);
                }
            }
            catch (Exception ex)
            {
                // A failure while building the JSON is logged and stops the upload, so the partly
                // filled file is never validated or sent.
                Logger.APIError(ex, ProgressPanel);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }

            // Reached only when the payload was built without an exception.
            ProgressPanel.progressText = "Communicating with server...";
            string data = "";
            if (blnOffSet == true)
            {
                // The indented text uses the shared APITools settings. It is what gets validated
                // and, on failure, written to disk, while the send calls below receive the payload
                // object.
                data = JsonConvert.SerializeObject(offsetFile, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            }
            else
            {
                data = JsonConvert.SerializeObject(dataFile, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            }
            

            JSonValidatorResponse Result;
            if (blnOffSet == true)
            {
                Result = Shared.ValidateJson("GSTR6Offset", data);
            }
            else
            {
                Result = Shared.ValidateJson("GSTR6", data);
            }
            // Errors from an earlier attempt are cleared first, so a valid payload leaves the list
            // empty.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }
            // When validation fails, the method returns from this block, so nothing is sent.
            if (!Result.Valid)
            {
                if (this.LogUploadDownloadJson)
                {
                    // With LogUploadDownloadJson set, the rejected JSON is kept in a GSTR6_Json
                    // folder under the application's base directory, which is created on first
                    // use.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR6_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR6_Json");
                    }
                    // The file name joins GSTIN, the filing period and a ddMMyyyy_hhmmss timestamp
                    // with underscores.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR6_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", data);
                }
                if (Result.ErrorList != null)
                {
                    SchemaErrorList = Result.ErrorList;
                    // The grid is bound to the validator's own list, so it shows exactly the
                    // errors reported for this payload.
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                // No server call is made. The caller gets IsSuccess false and a message that
                // points to the schema errors shown in the grid.
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }

            // Each mode sends the payload that passed its validation above.
            if (blnOffSet == true)
            {
                // Offset mode sends the offset object through the shared return-save call under
                // the "GSTR6" return type.
                return await SharedAPI.RetSaveAsync(GstSession, "GSTR6", FilingPeriod, offsetFile);
            }
            // The schedule payload goes through the GSTR-6 save call, and its response, with the
            // transaction and reference IDs, is passed straight back to the caller.
            return await GSTR6API.SaveGstr6sync(GstSession, FilingPeriod, dataFile);
        }

        
    }
}
