/*
 * Handles the CMP08 control's actions for filing a return, checking return status and importing
 * JSON, and binds the form's detail sections to the loaded statement. Filing downloads the
 * server's payload and overlays local offset amounts when any payable amount is positive. It then
 * files that payload with the signing details. Status checking queries the server once for each
 * stored status record not yet marked checked, flags Table 3 errors on the tab, and saves the
 * records. Import replaces the stored statement for the current client, period and view mode with
 * one built from a chosen JSON file, calling LoadDatasourceDependentObject before assigning
 * DataSource.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Windows.Controls.Primitives;
using EvviTo.API;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Threading;
using Syncfusion.UI.Xaml.Grid;
using MessageBox = System.Windows.MessageBox;
using EvviTo.Controls.Common;
using static EvviTo.Controls.Shared;
using static EvviTo.API.APITools;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08UploadControl.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        /// <summary>
        /// Binds the Table 3, Table 4 and balance properties to the first row of each collection in
        /// ds. When a collection is null or empty, it creates an empty row tied to ds.Cmp08Id and
        /// attaches it, so the form always has a row to edit. Offset rows are only looked up, never
        /// created, and their sections collapse when they are absent.
        /// </summary>
        private void LoadDatasourceDependentObject(CMP08 ds)
        {
            try
            {
                if (ds.Table3_AmountLiableToPayDetails != null && ds.Table3_AmountLiableToPayDetails.Count > 0)
                {
                    Table3_AmountLiableToPayDetails = ds.Table3_AmountLiableToPayDetails.FirstOrDefault();
                }
                else
                {
                    // The new row is added to ds as well as bound, so edits made through the
                    // property land in the statement that is later saved.
                    ds.Table3_AmountLiableToPayDetails = new ObservableCollection<CMP08.Table3AmountLiableToPay>();
                    Table3_AmountLiableToPayDetails = new CMP08.Table3AmountLiableToPay();
                    Table3_AmountLiableToPayDetails.Cmp08Id = ds.Cmp08Id;
                    ds.Table3_AmountLiableToPayDetails.Add(Table3_AmountLiableToPayDetails);
                }

                if (ds.Table4_TaxPayableAndPaidDetails != null && ds.Table4_TaxPayableAndPaidDetails.Count > 0)
                {
                    Table4_TaxPayableAndPaidDetails = ds.Table4_TaxPayableAndPaidDetails.FirstOrDefault();
                }
                else
                {
                    ds.Table4_TaxPayableAndPaidDetails = new ObservableCollection<CMP08.Table4TaxPayableAndPaid>();
                    Table4_TaxPayableAndPaidDetails = new CMP08.Table4TaxPayableAndPaid();
                    Table4_TaxPayableAndPaidDetails.Cmp08Id = ds.Cmp08Id;
                    ds.Table4_TaxPayableAndPaidDetails.Add(Table4_TaxPayableAndPaidDetails);
                }

                // The row with transaction code 30002 feeds the non-reverse-charge property and
                // 30003 the reverse-charge one. Either is null when ds has no offset collection or
                // no matching row.
                TaxPayableAndOffsetDetailsOtherThanRevCharge = ds?.TaxPayableAndOffsetDetails?.FirstOrDefault(x => x.TransactionCode == 30002);

                TaxPayableAndOffsetDetailsRevCharge = ds?.TaxPayableAndOffsetDetails?.FirstOrDefault(x => x.TransactionCode == 30003);


                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0)
                {
                    ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();
                }
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<CMP08.ItcCashBalanceDetails>();
                    ItcCashBalDetails = new CMP08.ItcCashBalanceDetails();
                    ItcCashBalDetails.Cmp08Id = ds.Cmp08Id;
                    ds.ItcCashBalDetails.Add(ItcCashBalDetails);
                }


                // Both sections are shown first and then collapsed one by one, so a section hidden
                // for an earlier statement reappears once its row exists.
                docOtherThanRevCharge.Visibility = Visibility.Visible;
                docRevCharge.Visibility = Visibility.Visible;
                if (TaxPayableAndOffsetDetailsOtherThanRevCharge == null)
                {
                    docOtherThanRevCharge.Visibility = Visibility.Collapsed;
                }
                if (TaxPayableAndOffsetDetailsRevCharge == null)
                {
                    docRevCharge.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Properties bound before a failure keep their new values, and the rest keep their
                // old ones.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// For a missing or DEMO licence year (any letter case), resets a financial year that
        /// starts before the previous one back to the current year. FYChanged is raised exactly
        /// once on every path.
        /// </summary>
        private void FYSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(FY))
                {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true)
                    {
                        // Only the first four characters of each year string are compared as
                        // integers. Example: if the selected FY's prefix parses to one less than
                        // GetPrevFY's, the year is reset. A non-numeric prefix throws, the empty
                        // catch absorbs it, and the change is still announced.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(GetPrevFY().Substring(0, 4)))
                        {
                            System.Windows.MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Tax Software Co., Springfield at 0000-0000000");
                            // FYChanged is raised here and the method returns, so listeners do not
                            // get a second notification from the end of the method.
                            FY = GetCurrFY();
                            FYChanged?.Invoke(sender, e);
                            return;
                        }
                    }

                }
            }
            catch { }
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwards the selection change to subscribers with no checks of its own.
        /// </summary>
        private void MonthSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            MonthChanged?.Invoke(sender, e);
        }

        private void ViewModeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Files the return only after these checks pass: EVC signing needs an OTP, a signer PAN in
        /// SignID is required, and a status containing "Return Filed" blocks refiling. The licence
        /// and a Yes confirmation are also required.
        /// </summary>
        private async void btnCMP08Return_Click(object sender, RoutedEventArgs e)
        {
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

            if (ReturnStatus?.Contains("Return Filed") == true)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            try
            {
                // Returning here skips the InProgress reset below, which does not matter because
                // InProgress has not been set yet.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }

                if (System.Windows.MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC. Do you want to File Return?",
                       "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // FileCMP08Completed receives the raw response before the acknowledgement is
                    // examined.
                    var txnResp = await FileCMP08DetailsWithPayloadAsync(GstSession, FilingPeriod);
                    FileCMP08Completed?.Invoke(this, txnResp);
                    ReturnAckNo = txnResp.RefOrAckNo;
                    // The status becomes read-only only when the server returned an
                    // acknowledgement number. Otherwise ReturnStatus is unchanged and the outcome
                    // text appears through apiLastAction.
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
            // Reached after success, a declined confirmation or a caught exception, so the busy
            // state always clears once the checks have passed.
            InProgress = false;
        }

        /// <summary>
        /// Downloads the server's CMP08 payload for the period and files it, possibly overlaid with
        /// local offset amounts. If the download fails, nothing is filed and the caller gets a
        /// failed response with an empty acknowledgement and the download's outcome text.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileCMP08DetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string paybleOffset = "";

            ProgressPanel.progressText = "Communicating with server...";

            var txnResp = await CMP08API.GetCMP08DataSchedulePayloadAsync(ApiSession, " Get CMP08 Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);

            if (txnResp.IsSuccess)
            {
                paybleOffset = txnResp.ResponsePayload;
                var cmp08Data = JsonConvert.DeserializeObject<CMP08Json>(paybleOffset);

                //validate and then assign
                var data = DataSource.TaxPayableAndOffsetDetails?
                   .Where(x => (x.IgstTaxPayable > 0 && x.IgstTaxPayable != null)
                || (x.IgstInterestPayable > 0 && x.IgstInterestPayable != null)
                || (x.IgstPenaltyPayable > 0 && x.IgstPenaltyPayable != null)
                || (x.IgstLateFeePayable > 0 && x.IgstLateFeePayable != null)
                || (x.IgstOthersPayable > 0 && x.IgstOthersPayable != null)
                || (x.IgstTotalPayable > 0 && x.IgstTotalPayable != null)
                || (x.CgstTaxPayable > 0 && x.CgstTaxPayable != null)
                || (x.CgstInterestPayable > 0 && x.CgstInterestPayable != null)
                || (x.CgstPenaltyPayable > 0 && x.CgstPenaltyPayable != null)
                || (x.CgstLateFeePayable > 0 && x.CgstLateFeePayable != null)
                || (x.CgstOthersPayable > 0 && x.CgstOthersPayable != null)
                || (x.CgstTotalPayable > 0 && x.CgstTotalPayable != null)
                || (x.SgstTaxPayable > 0 && x.SgstTaxPayable != null)
                || (x.SgstInterestPayable > 0 && x.SgstInterestPayable != null)
                || (x.SgstPenaltyPayable > 0 && x.SgstPenaltyPayable != null)
                || (x.SgstLateFeePayable > 0 && x.SgstLateFeePayable != null)
                || (x.SgstOthersPayable > 0 && x.SgstOthersPayable != null)
                || (x.SgstTotalPayable > 0 && x.SgstTotalPayable != null)
                || (x.CessTaxPayable > 0 && x.CessTaxPayable != null)
                || (x.CessInterestPayable > 0 && x.CessInterestPayable != null)
                || (x.CessPenaltyPayable > 0 && x.CessPenaltyPayable != null)
                || (x.CessLateFeePayable > 0 && x.CessLateFeePayable != null)
                || (x.CessOthersPayable > 0 && x.CessOthersPayable != null)
                || (x.CessTotalPayable > 0 && x.CessTotalPayable != null)
                ).Count();
                // Counts local offset rows with any positive IGST, CGST, SGST or cess amount for
                // tax, interest, penalty, late fee, others or total. Example: a row whose only
                // value is a CGST late fee of 500 makes the count 1, so the overlay happens. If
                // every amount is zero or null, the count is 0 and the downloaded payload is filed
                // unchanged. If DataSource has no offset collection, the count is null and the
                // comparison is false.
                if (data > 0)
                {
                    CMP08Tool.AssignOffsettojson(DataSource, cmp08Data);
                    // Re-serialising after the overlay means the filed text carries the local
                    // amounts rather than the downloaded ones.
                    paybleOffset = JsonConvert.SerializeObject(cmp08Data,
                                Newtonsoft.Json.Formatting.Indented);


                }

                ProgressPanel.progressText = "Communicating with server...";
                // The server's reply, including any acknowledgement number, goes straight back to
                // the caller.
                var dr = await CMP08API.FileCMP08WithPayloadAsync(ApiSession, ReturnPeriod, paybleOffset, SignType, SignID, LogUploadDownloadJson, EVCOTP);
                return dr;
            }

            return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
        }
        /// <summary>
        /// Queries the status of each stored record whose CheckedFlag is not 1. A status code
        /// starting with "P" marks the record checked, so later clicks skip it, and a failed call
        /// resets the flag to 0. The records are then saved between the begin and completed events.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        var txnResp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        if (txnResp.IsSuccess)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // StatusCode here may be the code with a listed name appended,
                                // which still keeps the code's first letter at the start.
                                if (txnResp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                // Copies the fresh status, remark, acknowledgement number and
                                // error details onto the stored record, which is the object that
                                // gets saved.
                                RetStatus.StatusCode = txnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnResp.RespObj.ReturnStatusErrorDetails;


                            }
                        }
                        else
                            RetStatus.CheckedFlag = 0;
                    }
                // Raised even when there are no records or every record is already checked.
                CheckReturnStatusCompleted?.Invoke(this, null);

                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so records not yet visited stay unchanged and the
                // save is skipped.
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds a new status record from RetStatus's client, GSTIN, period, form and reference
        /// fields, then queries the server for form CMP08 by RefID. The server call uses the GSTIN
        /// and ReturnPeriod parameters, not RetStatus's values. TransID comes from the session's
        /// current transaction ID.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // IsSuccess starts as true and is overwritten once the call returns. An exception is
            // logged; one before the status record is built yields IsSuccess false with the
            // exception message as TxnOutcome.
            var dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                var ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;

                ResStatusModel.TransID = GstSession.TxnID;

                var txnResp = await SharedAPI.GetReturnStatusAsync<EvviTo.JsonModels.Cmp08ReturnStatusJson>(ApiSession, "CMP08", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

                // A code found in StatusCodeList gets its name appended after a hyphen, so code X
                // listed as Y becomes "X-Y". A code not in the list stays as it is.
                string ststusCode = txnResp?.RespObj?.status_cd??"";
                var status_nm = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (status_nm != null)
                {
                    ststusCode = ststusCode + "-" + status_nm;
                }

                ResStatusModel.StatusCode = ststusCode;
                // Remark holds the call's outcome text, not a field from the server's status
                // record.
                ResStatusModel.Remark = txnResp?.TxnOutcome ?? "";
                dbTxnResp.IsSuccess = txnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnResp.TxnOutcome;

                // Error marking runs only when an error report is present. Otherwise the Table 3
                // tab keeps whatever state it had.
                if (txnResp.RespObj != null)
                    if (txnResp.RespObj.error_report != null)
                    {
                        MarkErrorInDataSource(txnResp.RespObj);
                    }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                // If the record was already assigned before the exception, the server's IsSuccess
                // and outcome are kept.
                if (dbTxnResp.RespObj == null)
                {
                    dbTxnResp.IsSuccess = false;
                    dbTxnResp.TxnOutcome = ex.Message;
                }
            }

            return dbTxnResp;
        }

        /// <summary>
        /// Appends each Table 3 error as a numbered "n. code:attribute:message" line to the bound
        /// Table 3 row's ErrorMessage, then turns the tab red and shows the error panel. With no
        /// Table 3 errors, the tab turns black and the panel hides. Text is appended, not replaced,
        /// so two errors add "1. …" and "2. …" lines after any message already there.
        /// </summary>
        private void MarkErrorInDataSource(Cmp08ReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus == null)
                {
                    return;
                }

                if (ReturnStatus?.error_report?.table3 != null && ReturnStatus?.error_report?.table3.errors != null)
                {
                    int ecount = 0;
                    foreach (var err in ReturnStatus?.error_report?.table3.errors)
                    {
                        ecount++;
                        Table3_AmountLiableToPayDetails.ErrorMessage = Table3_AmountLiableToPayDetails.ErrorMessage +
                        ecount.ToString() + ". " +
                        err.err_cd + ":" + err.err_attr + ":" + err.err_msg + System.Environment.NewLine;
                        TabTable3.Foreground = System.Windows.Media.Brushes.Red;
                        DocTable3Error.Visibility = Visibility.Visible;
                    }

                }
                else
                {
                    TabTable3.Foreground = System.Windows.Media.Brushes.Black;
                    DocTable3Error.Visibility = Visibility.Collapsed;
                }




            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces DataSourceReturnStatus with the stored CMP08 status rows for this client and
        /// filing period. It returns without loading when there is no context, period or view mode,
        /// though the query itself does not filter by view mode.
        /// </summary>
        public void LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                Logger.Debug("Entered LoadReturnStatusData");

                // Reads FilingPeriod as two month digits followed by four year characters. A
                // period starting "04" shows as the current culture's abbreviation for the fourth
                // month, a hyphen, and characters three to six.
                var FilingPeriodTxt = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt32(FilingPeriod.Substring(0, 2))) + "-" + FilingPeriod.Substring(2, 4);

                ProgressPanel.progressText = "Loading .. " + FilingPeriodTxt + "";
                InProgress = true;

                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                // The list is emptied before the query, so a failed query leaves an empty list
                // rather than the previous period's records.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                var dt = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => (s.ClientId) == TaxPayerID && (s.FilingPeriod) == FilingPeriod && (s.FormName) == "CMP08").ToList());
                if (dt != null)
                {
                    DataSourceReturnStatus = dt;
                }


                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Cleared on both paths, but the early return above skips it and leaves InProgress as
            // it was.
            InProgress = false;
        }

        /// <summary>
        /// Replaces the current statement with one read from a chosen JSON file. The import is
        /// refused for a filed return, a cancelled dialog, a GSTIN or period that does not match,
        /// or a declined confirmation whose default is No.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                System.Windows.Forms.OpenFileDialog OFD = new System.Windows.Forms.OpenFileDialog();
                OFD.Filter = "Json File(*.json) | *.json";
                OFD.Title = "Select CMP08 Json File For Import";
                if (OFD.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;


                CMP08Json cmp08Data = JsonConvert.DeserializeObject<CMP08Json>(System.IO.File.ReadAllText(OFD.FileName), EvviTo.API.APITools.jsonSettings);


                // Both identity checks run before any stored data is touched, so a file for
                // another taxpayer or period changes nothing.
                if ((cmp08Data?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((cmp08Data?.ret_period ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?",
                    "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }


                // The new statement takes its key fields from the control, not from the file, so
                // it is stored under the current client, period and view mode.
                var dsGetCMP08 = new CMP08();
                dsGetCMP08.FilingPeriod = FilingPeriod;
                dsGetCMP08.GSTIN = GSTIN;
                dsGetCMP08.ViewMode = ViewMode;
                dsGetCMP08.ClientId = TaxPayerID;


                if (cmp08Data != null)
                {
                    // Stays set while the import rebuilds data. It is cleared, and totals are
                    // recalculated, after the try block, which runs after a caught exception but
                    // not after the early returns.
                    blnFormLoad = true;

                    CMP08Tool.ExtractDetailFromJson(cmp08Data, dsGetCMP08);

                    // The old row's removal and the new statement's insertion are both left
                    // pending in the context and committed together by SaveCMP08Data.
                    var dbData = await DatabaseContext.dbCMP08.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (dbData != null)
                        DatabaseContext.dbCMP08.Remove(dbData);

                    // Runs before DataSource is assigned, so every detail collection already has a
                    // row when the bindings refresh.
                    LoadDatasourceDependentObject(dsGetCMP08);
                    DataSource = dsGetCMP08;


                    // CMP08ID follows the imported statement's identifier.
                    CMP08ID = DataSource.Cmp08Id;
                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                    SaveDataBegin?.Invoke(this, null);

                    await SaveCMP08Data();

                    SaveDataCompleted?.Invoke(this, null);
                    // A failed save is only logged and leaves the statement Added.
                    if (DatabaseContext.Entry(DataSource).State != System.Data.Entity.EntityState.Added)
                        MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            blnFormLoad = false;
            CallAllTotalEvent();
        }
    }
}
