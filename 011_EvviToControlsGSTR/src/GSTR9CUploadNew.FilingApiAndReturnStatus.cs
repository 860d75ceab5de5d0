/*
 * Files the GSTR9C return and then tracks its status on the portal. Filing fetches the portal's
 * own summary JSON and, when any CGST or SGST amount is payable, adds "table17" and "offset"
 * fragments built from DataSource before sending the text back to be filed. Status checking loads
 * this taxpayer's GSTR9C status records for the period into DataSourceReturnStatus. It asks the
 * portal about each record not yet flagged as checked, and rebuilds the per-table error text and
 * red tab marks from the portal's error report. The state these paths share is DataSource,
 * DataSourceReturnStatus, ProgressPanel and InProgress, so LoadReturnStatusData has to fill the
 * records before the check button can work on them.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover;
using static EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover;
using static EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable;
using static EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid;
using static EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc;
using static EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail;
using static EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc;
using static EvviTo.JsonModels.GSTR9CJson;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        /// <summary>
        /// Gets the result in two portal calls: a "RETSUM" summary fetch, then a filing of that
        /// same payload. If the fetch fails, filing is skipped and a TxnRespWithRefAck is returned
        /// carrying the fetch's IsSuccess and TxnOutcome with an empty RefOrAckNo.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR9CDetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string tempJsonDataFromFile = "";
            string offsetJson = "";
            string table17Json = "";
            ProgressPanel.progressText = "Communicating with server...";
            // The raw response text, not a re-serialised model, is what gets filed, so fields the
            // GSTR9CJson model does not declare still reach the portal unchanged.
            TxnRespWithPayload getTxnResp = await GSTR9CAPI.GetGstr9CDataSchedulePayloadAsync(ApiSession, "RETSUM", " Get GSTR9C Summary", GSTIN, ReturnPeriod, LogUploadDownloadJson);
            TxnRespWithPayload txnResp = getTxnResp;
            if (txnResp.IsSuccess)
            {
                tempJsonDataFromFile = txnResp.ResponsePayload;
                // The deserialised model is used only to build the table17 and offset fragments;
                // changes made to it are never written back into tempJsonDataFromFile except
                // through those two fragments.
                GSTR9CJson gSTR9CJson = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTR9CJson>(tempJsonDataFromFile);

                int indexAuditData;
                // Splicing happens only if at least one row has a CGST or SGST payable amount
                // above zero; rows with only zero or negative amounts, or a null list, leave the
                // summary text as fetched.
                if(DataSource.TaxPayableAndOffsetLiabilityDetails != null && DataSource.TaxPayableAndOffsetLiabilityDetails?.Where(x => x.CgstFeesPayable > 0 ||
                x.CgstInterestPayable > 0 ||
                x.CgstOtherPayable > 0 ||
                x.CgstPenaltyPayable > 0 ||
                x.CgstTaxPayable > 0 ||
                x.CgstTotalPayable > 0 ||
                x.SgstFeesPayable > 0 ||
                x.SgstInterestPayable > 0 ||
                x.SgstOtherPayable > 0 ||
                x.SgstPenaltyPayable > 0 ||
                x.SgstTaxPayable > 0 ||
                x.SgstTotalPayable > 0)?.Count() > 0)
                    {
                    GSTR9CTools.AssignOffsetLiability(DataSource,gSTR9CJson);
                    offsetJson = Newtonsoft.Json.JsonConvert.SerializeObject(gSTR9CJson.gstr9cdata.audited_data.offset, APITools.jsonSettings);
                    table17Json = Newtonsoft.Json.JsonConvert.SerializeObject(gSTR9CJson.gstr9cdata.audited_data.table17, APITools.jsonSettings);
                    // IndexOf finds the start of the key name, and one less points at its opening
                    // quote, so the insert lands just before "tax_pay_9c". For example,
                    // ...,"tax_pay_9c":... becomes
                    // ...,"table17":{...},"offset":{...},"tax_pay_9c":... and the trailing comma
                    // keeps the JSON valid. If the key is absent, IndexOf gives -1, the index
                    // becomes -2 and String.Insert throws.
                    indexAuditData = tempJsonDataFromFile.IndexOf("tax_pay_9c") - 1;
                    tempJsonDataFromFile = tempJsonDataFromFile.Insert(indexAuditData, "\"table17\":" + table17Json + ",\"offset\":" + offsetJson + ",");
                    }
                ProgressPanel.progressText = "Communicating with server...";
                // SignType, SignID and EVCOTP are read from this control's state, so they must be
                // set before filing starts.
                TxnRespWithRefAck fileTxnResp = await GSTR9CAPI.FileGstr9CWithPayloadAsync(ApiSession, ReturnPeriod, tempJsonDataFromFile, SignType, SignID, LogUploadDownloadJson, EVCOTP);
                return fileTxnResp;
            }
            return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
        }
        /// <summary>
        /// Queries only records whose CheckedFlag is not 1, so records already settled are skipped
        /// on later clicks. After the loop it raises the completion event and then saves the
        /// records between the begin and completed save events. Any exception is logged and the
        /// remaining steps are skipped.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        // Each call also resets and repaints the tab error marks, so the marks
                        // left on screen are those of the last record queried.
                        TxnRespWithObj<ReturnStatusModel> txnResp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // A failed query resets CheckedFlag to 0 so the record is tried again on
                        // the next click; a success whose RespObj is null leaves the record
                        // untouched.
                        if (txnResp.IsSuccess)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // StatusCode arrives as the bare portal code or as
                                // "code-description", so this tests the first letter of the portal
                                // code itself; a match sets CheckedFlag to 1 and excludes the
                                // record from later checks.
                                if (txnResp.RespObj.StatusCode.ToString().StartsWith("P"))
                                    RetStatus.CheckedFlag = 1;
                                // Remark carries the portal call's TxnOutcome.
                                // GetReturnStatusDataAsync does not set AcknowledgementNo or
                                // ReturnStatusErrorDetails, so these lines store the new model's
                                // defaults, with a null acknowledgement turned into "".
                                RetStatus.StatusCode = txnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnResp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                            RetStatus.CheckedFlag = 0;
                    }
                }

                // The save is awaited between its begin and completed events, so listeners of
                // SaveReturnStatusDataCompleted run only after SaveReturnStatusData has finished.
                CheckReturnStatusCompleted?.Invoke(this, null);

                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception exe)
            {
                Logger.Error(exe);
            }
            // Sits after the try/catch so the busy state is cleared on both the normal and the
            // exception path.
            InProgress = false;
        }
        /// <summary>
        /// Queries the portal for one saved reference ID and builds a fresh status record from the
        /// reply, then repaints the error marks on every table tab. Exceptions are logged; one
        /// before the status record is built is returned as IsSuccess false with the exception
        /// message as TxnOutcome.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as a success; if an exception is thrown after RespObj has been assigned, the
            // portal result is still returned unchanged.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                // ClientId comes from this control and TransID from the current GstSession. The
                // record's own TransID is used only in the progress text.
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                ResStatusModel.TransID = GstSession.TxnID;
                // Queried by the saved record's RefID under the fixed form code "GSTR9C", using
                // the caller's session rather than GstSession.
                TxnRespWithObj<Gstr9CReturnStatusJson> txnResp = await SharedAPI.GetReturnStatusAsync<Gstr9CReturnStatusJson>(ApiSession, "GSTR9C", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                string ststusCode = txnResp?.RespObj?.status_cd ?? "";
                // Adds the matching description from SharedLists.StatusCodeList. For example, a
                // code "X" listed with name "Y" becomes "X-Y". A code not in the list stays bare,
                // and a missing response gives "" and is looked up the same way.
                string statusDesc = (from x in SharedLists.StatusCodeList where x.Code == ststusCode select x.Name).FirstOrDefault();
                if (statusDesc != null)
                    ststusCode = ststusCode + "-" + statusDesc;
                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = txnResp?.TxnOutcome ?? "";
                dbTxnResp.IsSuccess = txnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnResp.TxnOutcome;

                #region Error assignment 

                // Every tab is reset to black and every error dock collapsed before marking, so
                // marks from a record queried earlier do not carry over. The uploads tab has only
                // a colour and no dock.
                TabRecGrossTurnover.Foreground = Brushes.Black;
                DocTable5Error.Visibility = Visibility.Collapsed;
                TabRecTaxableTurnover.Foreground = Brushes.Black;
                DocTable7Error.Visibility= Visibility.Collapsed ;

                TabRecTaxPaid.Foreground = Brushes.Black;
                DocTable9Error.Visibility = Visibility.Collapsed ;

                TabAddAmtPayable.Foreground = Brushes.Black;
                DocTable11Error.Visibility = Visibility.Collapsed ;

                TabRecNetITC.Foreground = Brushes.Black;
                DocTable12Error.Visibility = Visibility.Collapsed;

                TabRecItcDeclared.Foreground = Brushes.Black;
                DocTable14Error.Visibility = Visibility.Collapsed;

                TabTaxPayable.Foreground = Brushes.Black;
                DocTable16Error.Visibility = Visibility.Collapsed;

                TabAdditionalLiability.Foreground = Brushes.Black;
                DocTable17Error.Visibility = Visibility.Collapsed;

                TabUploadDocuments.Foreground = Brushes.Black;

                // Document, table and top-level messages are cleared here because
                // MarkErrorInDataSource only appends to them.
                foreach (EvviTo.Core.Gstr9C.DocumentUpload document in DataSource.DocumentUploadDetails)
                {
                    document.ErrorMessage = "";
                }
                Table5_ReconciliationOfGrossTurnover.ErrorMessage = "";
                Table7_ReconciliationOfTaxableTurnover.ErrorMessage = "";
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.ErrorMessage = "";
                Table11_AdditionalAmtPayableButNotPaid.ErrorMessage = "";
                Table12_ReconciliationOfNetItc.ErrorMessage = "";
                Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ErrorMessage = "";
                Table16_TaxPayableOnUnReconciledDifferenceInItc.ErrorMessage = "";
                AuditorRecomOnAdditionalLiability.ErrorMessage = "";
                DataSource.ErrorMessage = "";

                // Without an error report nothing is re-marked, so all tabs stay black and all
                // messages stay empty.
                if (txnResp.RespObj != null && txnResp.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(txnResp.RespObj);
                }
                #endregion

            }
            catch (Exception exe)
            {
                // APIError also receives ProgressPanel. Only an exception thrown before RespObj is
                // set turns the result into a failure.
                Logger.APIError(exe, ProgressPanel);
                if (dbTxnResp.RespObj == null)
                {
                    dbTxnResp.IsSuccess = false;
                    dbTxnResp.TxnOutcome = exe.Message;
                }
            }

            return dbTxnResp;
        }

        /// <summary>
        /// Appends the portal's errors to each table's ErrorMessage as numbered lines "n.
        /// code:attribute:message" and colours the matching tab red. The table ErrorMessage strings
        /// are appended to and not cleared here, so the caller must clear them first. Any
        /// exception is logged and leaves the marks applied so far.
        /// </summary>
        private void MarkErrorInDataSource(Gstr9CReturnStatusJson ReturnStatus)
        {
            try
            {
                // The only caller passes a report with a non-null error_report, so errorReport can
                // be dereferenced below.
                if (ReturnStatus == null)
                    return;

                // One counter serves all tables. It is reset to 0 before each table so numbering
                // starts at 1 per table; the document loop increments it but does not print it.
                int i = 0;
                var errorReport = ReturnStatus?.error_report;

                if(errorReport.audited_data != null)
                {
                    //---Table 5---

                    if (errorReport.audited_data.table5 != null && errorReport.audited_data.table5.errors != null)
                    {
                        // Two table 5 errors, for example, append "1. c1:a1:m1" and "2. c2:a2:m2",
                        // each followed by a newline.
                        i = 0;

                        foreach (var error in errorReport.audited_data.table5.errors)
                        {
                            i++;

                            this.Table5_ReconciliationOfGrossTurnover.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            // Colour and dock are set on every pass. An empty errors list skips
                            // the loop and also skips the else branch, so the tab keeps the black,
                            // collapsed state the caller gave it.
                            TabRecGrossTurnover.Foreground = Brushes.Red;
                            DocTable5Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        // Reached when the table entry or its errors list is missing; it sets the
                        // same black, collapsed state as the caller's reset.
                        TabRecGrossTurnover.Foreground = Brushes.Black;
                        DocTable5Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table 7--

                    if (errorReport.audited_data.table7 != null && errorReport.audited_data.table7.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table7.errors)
                        {
                            i++;

                            this.Table7_ReconciliationOfTaxableTurnover.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabRecTaxableTurnover.Foreground = Brushes.Red;
                            DocTable7Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabRecTaxableTurnover.Foreground = Brushes.Black;
                        DocTable7Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-9--

                    if (errorReport.audited_data.table9 != null && errorReport.audited_data.table9.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table9.errors)
                        {
                            i++;

                            this.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabRecTaxPaid.Foreground = Brushes.Red;
                            DocTable9Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabRecTaxPaid.Foreground = Brushes.Black;
                        DocTable9Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-11--

                    if (errorReport.audited_data.table11 != null && errorReport.audited_data.table11.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table11.errors)
                        {
                            i++;

                            this.Table11_AdditionalAmtPayableButNotPaid.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabAddAmtPayable.Foreground = Brushes.Red;
                            DocTable11Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabAddAmtPayable.Foreground = Brushes.Black;
                        DocTable11Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-12--

                    if (errorReport.audited_data.table12 != null && errorReport.audited_data.table12.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table12.errors)
                        {
                            i++;

                            this.Table12_ReconciliationOfNetItc.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabRecNetITC.Foreground = Brushes.Red;
                            DocTable12Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabRecNetITC.Foreground = Brushes.Black;
                        DocTable12Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-14--

                    if (errorReport.audited_data.table14 != null && errorReport.audited_data.table14.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table14.errors)
                        {
                            i++;

                            this.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabRecItcDeclared.Foreground = Brushes.Red;
                            DocTable14Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabRecItcDeclared.Foreground = Brushes.Black;
                        DocTable14Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-16--


                    if (errorReport.audited_data.table16 != null && errorReport.audited_data.table16.errors != null)
                    {
                        i = 0;

                        foreach (var error in errorReport.audited_data.table16.errors)
                        {
                            i++;

                            this.Table16_TaxPayableOnUnReconciledDifferenceInItc.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabTaxPayable.Foreground = Brushes.Red;
                            DocTable16Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabTaxPayable.Foreground = Brushes.Black;
                        DocTable16Error.Visibility = Visibility.Collapsed;
                    }

                    //--Table-17--

                    if (errorReport.audited_data.add_liab != null && errorReport.audited_data.add_liab.errors != null)
                    {
                        // The report's add_liab section feeds the Table 17 tab and the
                        // AuditorRecomOnAdditionalLiability message.
                        i = 0;

                        foreach (var error in errorReport.audited_data.add_liab.errors)
                        {
                            i++;

                            this.AuditorRecomOnAdditionalLiability.ErrorMessage += i.ToString() + ". " + error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabAdditionalLiability.Foreground = Brushes.Red;
                            DocTable17Error.Visibility = Visibility.Visible;
                        }
                    }

                    else
                    {
                        TabAdditionalLiability.Foreground = Brushes.Black;
                        DocTable17Error.Visibility = Visibility.Collapsed;
                    }

                }
                

                //--Document upload--

                if (errorReport?.dcupdtls != null && errorReport.dcupdtls.errors != null)
                {
                    // Every document-level error is appended to every uploaded document, without
                    // numbering. With 3 documents and 2 errors, each document gets the same 2
                    // lines, 6 appends in all.
                    foreach (var document in this.DataSource.DocumentUploadDetails)
                    {
                        foreach (var error in errorReport.dcupdtls.errors)
                        {
                            i++;

                            document.ErrorMessage += error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                            TabUploadDocuments.Foreground = Brushes.Red;

                        }
                    }
                }
                else
                {
                    // Only the tab colour is reset here, because the documents tab has no error
                    // dock.
                    TabUploadDocuments.Foreground = Brushes.Black;
                }

                

                // Report-wide errors go to DataSource.ErrorMessage without numbering and change no
                // tab colour. This runs whether or not audited_data was present.
                if (errorReport.errors != null)
                {
                    foreach (var error in errorReport.errors)
                    {
                        this.DataSource.ErrorMessage += error.err_cd + ":" + error.err_attr + ":" + error.err_msg + Environment.NewLine;
                    }
                }
            }
            catch (Exception exe)
            {
                Logger.Error(exe);
            }
        }
        /// <summary>
        /// Being async void, callers cannot await it or see its exceptions; failures are logged
        /// through DBError with ProgressPanel. It returns before setting InProgress when the
        /// context is missing or FilingPeriod or ViewMode is empty.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;

                Logger.Debug("Entered LoadReturnStatusData");
                // Builds the progress label from the current culture's abbreviated name of month 3
                // and characters 2 to 5 of FilingPeriod. For FilingPeriod "032024" under an
                // English culture this gives "Mar-2024". A FilingPeriod shorter than 6 characters
                // makes Substring throw, and the exception is logged.
                string cpPeriod = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(3) + "-" + FilingPeriod.Substring(2, 4);
                ProgressPanel.progressText = "Loading .. " + cpPeriod;
                InProgress = true;
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                // Cleared before the query, so a failed query leaves an empty list rather than the
                // records of a period loaded earlier.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                // Selects this taxpayer's GSTR9C records for the current FilingPeriod. The
                // ObservableCollection is newly constructed, so the null check that follows always
                // passes.
                ObservableCollection<ReturnStatusModel> observable = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR9C").ToListAsync());
                if (observable != null)
                {
                    DataSourceReturnStatus = observable;
                }
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception exe)
            {
                Logger.DBError(exe, ProgressPanel);
            }
            // Runs after the try/catch, so a failed query also clears the busy state.
            InProgress = false;
        }

    }
}
