/*
 * Handles the reconcile and Proceed to File steps of the GSTR-1 upload control. From a grid
 * context menu it copies an uploaded B2B invoice or credit/debit note into the saved data. It also
 * validates the HSN summary, submits Proceed to File, previews the GSTN summary PDF and re-marks
 * records missing from downloaded data for upload. Proceed to File runs guard checks and a
 * confirmation, then calls ProceedToFileGSTR1Async. On a successful non-nil filing it records a
 * ReturnStatusModel and saves return status, then GSTR-1 data. Each handler sets the progress
 * state on entry, logs any exception instead of rethrowing, and clears the progress state
 * afterwards.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Controls.GSTR1;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Cleared before the HSN validation request and set just before SetUploadFlag in the
        /// unmark handler.
        /// </summary>
        bool PayloadGenerationCompleteFlag = false;

        #region "   Public Members   "
        int _selectedTabIndex;
        /// <summary>
        /// Only stores a changed value and raises no notification here; the reconcile button sets
        /// it to 18 and an unsynchronised Proceed to File sets it to 1.
        /// </summary>
        public int selectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                if (value != _selectedTabIndex)
                {
                    _selectedTabIndex = value;
                }
            }
        }
        string _ReturnStatus;
        /// <summary>
        /// Checked by btnProceedToFile_Click: any value containing "Return Filed" blocks the call,
        /// while null lets it through.
        /// </summary>
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (value != _ReturnStatus)
                {
                    _ReturnStatus = value;
                }
            }
        }
        #endregion

        #region "   Reconsile Methods   "
        /// <summary>
        /// Context-menu handler that finds the grid through the menu's PlacementTarget and picks
        /// the entity type by grid name. It copies the current row into a new saved-data record and
        /// flags both rows as reconciled. It then reloads the reconcile data. If the current row is
        /// not of the expected type, nothing is written.
        /// </summary>
        private async void AddSelectedRecordToSavedData(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears messages left by an earlier action so the panel shows only this one's
                // outcome.
                ProgressPanel.inProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "";


                // If the sender is not a MenuItem, or the menu's target is not an SfDataGrid, the
                // cast throws and the exception goes to Logger.DBError.
                ContextMenu contextMenu = ((MenuItem)sender).Parent as ContextMenu;
                SfDataGrid sfGrid = (SfDataGrid)contextMenu.PlacementTarget;
                if (sfGrid.Name == "sfB2bNotInSavedDataInv")
                {
                    // The as-cast gives null when there is no current row or it is another type,
                    // so the block is skipped.
                    EvviTo.Core.Gstr1.B2BInv dsUploaded = sfGrid.CurrentCellInfo.RowData as EvviTo.Core.Gstr1.B2BInv;
                    if (dsUploaded != null)
                    {

                        // Looks up the first GSTR-1 header for this client and period whose view
                        // mode is "Saved Data", excluding GSTR1A.
                        var parentTransaction = DatabaseContext.dbGstr1.FirstOrDefault(
                                       s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName != "GSTR1A" && s.ViewMode == "Saved Data");

                        var parentTransactionID = (parentTransaction != null) ? parentTransaction.Gstr1Id : 0;

                        //3) Added missing Invoice to fold and created Saved Data Invoice
                        EvviTo.Core.Gstr1.B2BInv NewInv = new EvviTo.Core.Gstr1.B2BInv();

                        // Field-by-field copy into a new entity, so the uploaded row stays as its
                        // own record; Gstr1Id is not copied but taken from this control's Gstr1ID.
                        NewInv.ActionFlag = dsUploaded.ActionFlag;
                        NewInv.CGSTAmt = dsUploaded.CGSTAmt;
                        NewInv.CheckSum = dsUploaded.CheckSum;
                        NewInv.CounterPartyFilingStatus = dsUploaded.CounterPartyFilingStatus;
                        NewInv.CounterPartyFlag = dsUploaded.CounterPartyFlag;
                        NewInv.CTIN = dsUploaded.CTIN;
                        NewInv.ctlUploadFlag = dsUploaded.ctlUploadFlag;
                        NewInv.Gstr1Id = this.Gstr1ID;
                        NewInv.IGSTAmt = dsUploaded.IGSTAmt;
                        NewInv.InvCessAmt = dsUploaded.InvCessAmt;
                        NewInv.InvoiceDate = dsUploaded.InvoiceDate;
                        NewInv.InvoiceNum = dsUploaded.InvoiceNum;
                        NewInv.InvoiceType = dsUploaded.InvoiceType;
                        NewInv.InvoiceValue = dsUploaded.InvoiceValue;
                        NewInv.LineNo = dsUploaded.LineNo;
                        NewInv.OriginalPeriod = dsUploaded.OriginalPeriod;
                        NewInv.POS = dsUploaded.POS;
                        NewInv.Rate = dsUploaded.Rate;
                        NewInv.InvoiceSourceType = dsUploaded.InvoiceSourceType;
                        NewInv.IRN = dsUploaded.IRN;
                        NewInv.IrnGenDate = dsUploaded.IrnGenDate;
                        NewInv.EInvoiceStatus = dsUploaded.EInvoiceStatus;
                        NewInv.AutoDraftStatus = dsUploaded.AutoDraftStatus;
                        NewInv.AutoDraftedDate = dsUploaded.AutoDraftedDate;
                        // The copy and, after the insert, the source row both get
                        // ReconcilationFlag 1.
                        NewInv.ReconcilationFlag = 1;
                        NewInv.ReverseCharge = dsUploaded.ReverseCharge;
                        NewInv.SGSTAmt = dsUploaded.SGSTAmt;
                        NewInv.TaxableValue = dsUploaded.TaxableValue;
                        NewInv.TotalAmount = dsUploaded.TotalAmount;
                        NewInv.UploadedBy = dsUploaded.UploadedBy;
                        NewInv.ViewMode = dsUploaded.ViewMode;
                        // The insert is committed before the source row is flagged, so if the
                        // second SaveChanges fails the copy stays saved while the source keeps its
                        // old flag.
                        DatabaseContext.dbGstr1B2BInv.Add(NewInv);
                        DatabaseContext.SaveChanges();
                        dsUploaded.ReconcilationFlag = 1;
                        DatabaseContext.SaveChanges();

                        // Reloads the reconcile grids so they show the new saved record and the
                        // changed flag.
                        await LoadReconcileData(true);
                    }
                }
                // A separate if rather than else; the two grid names differ, so at most one branch
                // runs per click.
                if (sfGrid.Name == "sfCdnNotInSavedDataRecord")
                {
                    // Same flow as the B2B branch for credit/debit notes. It also copies the note
                    // number, date, type, reason, pre-GST flag and CDNApplicableTo, and adds to
                    // dbGstr1CDNR. UploadedBy and ViewMode are not copied here.
                    EvviTo.Core.Gstr1.CreditDebitRegistredDealer dsUploaded = sfGrid.CurrentCellInfo.RowData as EvviTo.Core.Gstr1.CreditDebitRegistredDealer;
                    if (dsUploaded != null)
                    {
                        var parentTransaction = DatabaseContext.dbGstr1.FirstOrDefault(
                                                            s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" &&
                                                            s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data");

                        var parentTransactionID = (parentTransaction != null) ? parentTransaction.Gstr1Id : 0;
                        //3) Added missing Invoice to fold and created Saved Data Invoice
                        EvviTo.Core.Gstr1.CreditDebitRegistredDealer NewInv = new EvviTo.Core.Gstr1.CreditDebitRegistredDealer();

                        NewInv.ActionFlag = dsUploaded.ActionFlag;
                        NewInv.CDNApplicableTo = dsUploaded.CDNApplicableTo;
                        NewInv.CGSTAmt = dsUploaded.CGSTAmt;
                        NewInv.CheckSum = dsUploaded.CheckSum;
                        NewInv.CounterPartyFilingStatus = dsUploaded.CounterPartyFilingStatus;
                        NewInv.CounterPartyFlag = dsUploaded.CounterPartyFlag;
                        NewInv.CGSTIN = dsUploaded.CGSTIN;
                        NewInv.ctlUploadFlag = dsUploaded.ctlUploadFlag;
                        NewInv.Gstr1Id = this.Gstr1ID;
                        NewInv.IGSTAmt = dsUploaded.IGSTAmt;
                        NewInv.InvCessAmt = dsUploaded.InvCessAmt;
                        NewInv.InvoiceDate = dsUploaded.InvoiceDate;
                        NewInv.InvoiceNum = dsUploaded.InvoiceNum;
                        NewInv.LineNo = dsUploaded.LineNo;
                        NewInv.NoteDate = dsUploaded.NoteDate;
                        NewInv.NoteNum = dsUploaded.NoteNum;
                        NewInv.NoteType = dsUploaded.NoteType;
                        NewInv.InvoiceValue = dsUploaded.InvoiceValue;
                        NewInv.OriginalPeriod = dsUploaded.OriginalPeriod;
                        NewInv.PreGSTRegime = dsUploaded.PreGSTRegime;
                        NewInv.Rate = dsUploaded.Rate;
                        NewInv.InvoiceSourceType = dsUploaded.InvoiceSourceType;
                        NewInv.IRN = dsUploaded.IRN;
                        NewInv.IrnGenDate = dsUploaded.IrnGenDate;
                        NewInv.EInvoiceStatus = dsUploaded.EInvoiceStatus;
                        NewInv.AutoDraftStatus = dsUploaded.AutoDraftStatus;
                        NewInv.AutoDraftedDate = dsUploaded.AutoDraftedDate;
                        NewInv.Reason = dsUploaded.Reason;
                        NewInv.ReconcilationFlag = 1;
                        NewInv.SGSTAmt = dsUploaded.SGSTAmt;
                        NewInv.TaxableValue = dsUploaded.TaxableValue;
                        NewInv.TotalAmount = dsUploaded.TotalAmount;

                        DatabaseContext.dbGstr1CDNR.Add(NewInv);
                        DatabaseContext.SaveChanges();
                        dsUploaded.ReconcilationFlag = 1;
                        DatabaseContext.SaveChanges();
                        await LoadReconcileData(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after the catch, so the busy state is cleared on both success and failure.
            ProgressPanel.inProgress = false;
        }
        #endregion

        #region "    Proceed to File Methods    "
        private void btnReconcile_Click(object sender, RoutedEventArgs e)
        {
            selectedTabIndex = 18;
        }

        /// <summary>
        /// Sends the validate-HSN-summary request for this GSTIN and period and shows the returned
        /// outcome text.
        /// </summary>
        private async void btnValidateHSNSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                this.InProgress = true;
                ProgressPanel.progressText = "Sending Request for Validate HSN Summary...";
                PayloadGenerationCompleteFlag = false;
                // The short delay lets the UI render the progress text before the API call starts.
                await Task.Delay(100);
                GenerateSummaryJson _genPayLoad = new GenerateSummaryJson();
                _genPayLoad.gstin = this.GSTIN;
                _genPayLoad.rtnprd = this.FilingPeriod;

                var txnOutcome = await EvviTo.API.GSTR1API.ValidateHsnSummaryAsync(GstSession, "Validate HSN Summary",
                                                                this.GSTIN, this.FilingPeriod, false, "");
                // The API's outcome text becomes the panel's last action, whatever the result.
                ProgressPanel.apiLastAction = txnOutcome.TxnOutcome;
                await Task.Delay(50);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            this.InProgress = false;
        }

        /// <summary>
        /// Guards run in order: a specific month, no unchecked return-status rows and no filed
        /// return. Then the user must confirm. On success, a non-nil filing adds a return-status
        /// row and saves status and GSTR-1 data. A nil filing only shows the outcome.
        /// </summary>
        private async void btnProceedToFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A month of "00" means All, per the message, and Proceed to File needs a single
                // month.
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Any row with CheckedFlag other than 1 blocks the call; a null collection counts
                // as zero rows, so nothing is blocked.
                if ((this.DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() ?? 0) > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then Proceed To File.");
                    return;
                }

                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    // The + binds before ??, so ?? applies to the whole concatenated string; a
                    // null ReturnStatus is not possible here because the check above would be
                    // false.
                    MessageBox.Show("You can not call this API because your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                // Only Yes continues; No returns without touching InProgress.
                if (MessageBox.Show("After doing Proceed to File user is still allowed to save invoices and perform Proceed to File again to generate latest summary", "GSTR-1 Proceed To File. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    this.InProgress = true;

                    var txnResp = await this.ProceedToFileGSTR1Async(GstSession, FilingPeriod);

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure only the outcome text from the response is shown.
                    if (txnResp.IsSuccess)
                    {
                        //For NIL return the list of returns (Return status table) is not updated.
                        if (chkIsNil.IsChecked != true)
                        {
                            // TransID is assigned twice; the later GstSession.TxnID value is the
                            // one kept.
                            ReturnStatusModel mNew = new ReturnStatusModel();
                            mNew.ClientId = this.TaxPayerID;
                            mNew.GSTIN = this.GSTIN;
                            mNew.TransID = txnResp.TransactionID;
                            mNew.FilingPeriod = this.FilingPeriod;
                            mNew.FormName = "GSTR1";
                            mNew.RefID = txnResp.ReferenceID;
                            mNew.TransID = GstSession.TxnID;
                            if (DataSourceReturnStatus == null)
                            {
                                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                            }
                            // With isSync "Y" the row is stored as already checked with status
                            // code "P". Otherwise it is added unchecked, a return-status check is
                            // started at once, and the view switches to tab 1.
                            if (!string.IsNullOrEmpty(txnResp.isSync) && txnResp.isSync == "Y")
                            {
                                mNew.CheckedFlag = 1;
                                mNew.StatusCode = "P";
                                DataSourceReturnStatus.Add(mNew);
                            }
                            else
                            {
                                DataSourceReturnStatus.Add(mNew);
                                btnCheckReturnStatus_Click(sender, e);
                                selectedTabIndex = 1;
                            }
                            // Begin/Completed events bracket each save; return status is saved
                            // before the GSTR-1 data.
                            if (SaveReturnStatusDataBegin != null)
                                SaveReturnStatusDataBegin(this, null);
                            await this.SaveReturnStatusData();
                            if (SaveReturnStatusDataCompleted != null)
                                SaveReturnStatusDataCompleted(this, null);
                            if (SaveDataBegin != null)
                                SaveDataBegin(sender, e);
                            await this.SaveGSTR1Data();
                            if (SaveDataCompleted != null)
                                SaveDataCompleted(sender, e);

                            // Sets the API outcome again after both saves so it is what the panel
                            // shows last.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here go to the API error log, unlike the reconcile handler which uses
                // DBError.
                Logger.APIError(ex, ProgressPanel);
            }
            this.InProgress = false;
        }

        /// <summary>
        /// Proceed To File   
        /// </summary>
        /// <param name="ApiSesssion"></param>
        /// <param name="ReturnPeriod"></param>
        /// <returns></returns>
        public virtual async Task<TxnRespWithTransAndRefID> ProceedToFileGSTR1Async(APISession ApiSesssion, string ReturnPeriod)
        {
            // Builds the submit payload from this control's GSTIN and DataSource's filing period.
            // The nil flag "Y" is set only when the nil checkbox is checked.
            SubmitGSTR gstr = new SubmitGSTR();
            gstr.gstin = this.GSTIN;
            gstr.ret_period = this.DataSource.FilingPeriod;
            if (chkIsNil.IsChecked == true)
                gstr.isnil = "Y";

            ProgressPanel.progressText = "Communicating with server...";

            // The request goes through the shared API for form "GSTR1", passing the control's JSON
            // upload/download logging setting.
            return await SharedAPI.ProceedToFileGSTRAsync(GstSession, "GSTR1", FilingPeriod, gstr, this.LogUploadDownloadJson);
        }

        /// <summary>
        /// Requests the GSTN summary PDF view for this GSTIN and filing period.
        /// </summary>
        public async Task PreviewGSTR1Summary()
        {
            await EvviTo.API.SharedAPI.ViewSummaryAPIPdf(GstSession, this.GSTIN, this.FilingPeriod);
        }

        /// <summary>
        /// Opens the summary PDF only when a downloaded summary exists and its first entry has
        /// NewSummaryFlag 1. Otherwise it shows a message on the panel.
        /// </summary>
        private async void btnViewGSTNSummaryPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.dbLastAction = "";
                this.ProgressPanel.apiLastAction = "";
                // Stops early when the return or its summary list is empty, with a message that
                // the summary is not downloaded.
                if (this.DataSourceReturn == null || this.DataSourceReturn.Gstr1Summaries.Count == 0)
                {
                    this.ProgressPanel.dbLastAction = "GSTN Summary not downloaded or available";
                    this.ProgressPanel.inProgress = false;
                    return;
                }

                // Only the first summary entry's flag is checked, even if the list holds more.
                if (this.DataSourceReturn.Gstr1Summaries.FirstOrDefault().NewSummaryFlag == 1)
                {
                    await PreviewGSTR1Summary();
                }
                else
                {
                    this.ProgressPanel.dbLastAction = "GSTN Summary PDF can be view only for which New Summary Flag is Yes or Checked";
                    this.ProgressPanel.inProgress = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged through Logger.Error without a panel message.
                Logger.Error(ex);
            }
            this.ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Runs only when either missing-record list has entries. It first marks all B2B and CDNR
        /// records as uploaded, then clears the upload and payload flags on the missing ones. That
        /// leaves only those for the next upload. Reversing the order would mark the missing ones
        /// as uploaded too.
        /// </summary>
        private async void btnUnmarkMissingData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.dbLastAction = "";
                this.ProgressPanel.apiLastAction = "";
                if (((this.B2BNotInDownloadData != null) && (this.B2BNotInDownloadData.Count > 0)) ||
                    ((this.CDNNotInDownloadData != null) && (this.CDNNotInDownloadData.Count > 0)))
                {
                    List<string> lstSchedule = new List<string>();
                    lstSchedule.Add("B2B");
                    lstSchedule.Add("CDNR");
                    this.ProgressPanel.progressText = "Please wait marking all records as Uploaded for B2B and CDNR";
                    await Task.Delay(100);
                    this.PayloadGenerationCompleteFlag = true;
                    // Marks every B2B and CDNR record as uploaded before the missing ones are
                    // unmarked below.
                    await this.SetUploadFlag(lstSchedule, true);
                    bool recordFound = false;
                    if ((this.B2BNotInDownloadData != null) && (this.B2BNotInDownloadData.Count > 0))
                    {
                        this.ProgressPanel.progressText = "Please wait Unmarking B2B missing record for upload.";
                        await Task.Delay(100);
                        foreach (var mInv in this.B2BNotInDownloadData)
                        {
                            recordFound = true;
                            // An empty ctlUploadFlag and PayLoadGeneratedFlag 0 on a missing
                            // record mean it no longer counts as uploaded.
                            mInv.ctlUploadFlag = "";
                            mInv.PayLoadGeneratedFlag = 0;
                        }
                    }
                    if ((this.CDNNotInDownloadData != null) && (this.CDNNotInDownloadData.Count > 0))
                    {
                        this.ProgressPanel.progressText = "Please wait Unmarking CDNR missing record for upload.";
                        await Task.Delay(100);
                        foreach (var mInv in this.CDNNotInDownloadData)
                        {
                            recordFound = true;
                            mInv.ctlUploadFlag = "";
                            mInv.PayLoadGeneratedFlag = 0;
                        }
                    }
                    this.ProgressPanel.progressText = "";
                    // Because the outer check needs a non-empty list, at least one loop body runs,
                    // so recordFound is true on this path.
                    if (recordFound)
                    {
                        this.ProgressPanel.dbLastAction = "Missing Records Successfully Unmarked for Upload. You can now upload it using Upload button.";
                    }
                    else
                    {
                        this.ProgressPanel.dbLastAction = "Missing Records not present for Unmark.";
                    }
                }
                else
                {
                    // Reached when both lists are null or empty; nothing is re-marked.
                    this.ProgressPanel.progressText = "";
                    this.ProgressPanel.dbLastAction = "Missing Records not present for Unmark.";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            this.ProgressPanel.inProgress = false;
        }

        #endregion

    }


}
