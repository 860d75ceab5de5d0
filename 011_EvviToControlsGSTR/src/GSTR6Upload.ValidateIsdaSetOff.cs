/*
 * Validates ISDA rows of a GSTR-6 return and switches each section grid between all rows and rows
 * flagged "V". It also fetches the cash ledger balance and sets late fees off against it, imports
 * a whole return from a JSON file, and merges cells in the summary grid. ValidateISDA writes
 * ctlUploadFlag "V" and collects messages through AddErrorToValidationErrorList into
 * ValidationErrorList, numbered by the shared ErrorSNo counter. The "Error Record" buttons filter
 * on that same flag. The balance button must await GetBalance, which saves the new balance and
 * reloads DataSource, before AutoSetOff reads DataSource.CashBalDetails.
 */
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvviTo.Core;
using Newtonsoft.Json;
using System.IO;
using EvviTo.API;
using Syncfusion.Windows.Shared;
using System.Data.Entity;
using System.IO.Compression;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR {
    public partial class GSTR6Upload : ApiUCBase {

        #region[ISDA]

        /// <summary>
        /// Rows already marked "U" are skipped, so their flags are kept. Every other ISDA row is
        /// reset and rechecked. Exceptions are logged through Logger.DBError rather than rethrown.
        /// </summary>
        public async Task ValidateISDA() {
            try {
                // The short delay yields to the dispatcher before the loop starts working on the
                // grid's data.
                await Task.Delay(100);
                bool Valflag = true;

                if (DataSource?.Isda?.Count > 0) {
                    // Each row's strerror is rebuilt from empty, so a row carries at most one
                    // message from this pass. If both GSTIN checks fail, the later "Invalid
                    // GSTIN." text replaces the earlier one.
                    foreach (Gstr6.ISDA tr in DataSource?.Isda.Where(x => x.ctlUploadFlag != "U")) {
                        string strerror = "";
                        tr.ErrorMessage = "";
                        // Clearing the flag and setting GSTINValidationFlag to 0 drops results
                        // from any earlier run before the checks below set them again.
                        tr.ctlUploadFlag = "";
                        tr.GSTINValidationFlag = 0;

                        // In a view mode containing "Save", the row's ActionFlag is blanked as
                        // part of revalidation.
                        if (DataSource.ViewMode.Contains("Save")) {
                            tr.ActionFlag = "";
                        }

                        // A missing GSTIN is an error only for rows whose TypeofUser is
                        // "Eligible"; other rows with no GSTIN pass with flag 0.
                        if (!string.IsNullOrEmpty(tr.GSTIN)) {
                            if (tr.GSTIN == GSTIN) {
                                tr.GSTINValidationFlag = 2;
                                tr.ctlUploadFlag = "V";
                                strerror = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                            }

                            // The checksum test runs after the same-GSTIN test, so its
                            // GSTINValidationFlag (1 or 2) is the value that remains.
                            if (GSTINValidator.validGstinWithCheckDigit(tr.GSTIN.ToString().Trim())) {
                                tr.GSTINValidationFlag = 1;
                            } else {
                                tr.ctlUploadFlag = "V";
                                tr.GSTINValidationFlag = 2;
                                strerror = "Invalid GSTIN. ";
                            }
                        } else if (tr.TypeofUser == "Eligible")
                        {
                            tr.ctlUploadFlag = "V";
                            tr.GSTINValidationFlag = 2;
                            strerror = "GSTIN Not Given. ";
                        }

                        // Only rows flagged "V" in this pass add their text to ErrorMessage and an
                        // entry to the shared error list under section "GSTIN". Any one such row
                        // turns Valflag false.
                        if (tr.ctlUploadFlag == "V") {
                            tr.ErrorMessage = tr.ErrorMessage + strerror;
                            Valflag = false;
                            AddErrorToValidationErrorList("GSTIN", tr.GSTIN, "", "", strerror);
                        }
                    }

                    // On failure, the tab is coloured red and the grid is grouped by ctlUploadFlag
                    // with auto-expand off. Only the group expanded below is opened.
                    if (!Valflag) {

                        TabISDA.Foreground = System.Windows.Media.Brushes.Red;
                        sfISDA.ShowGroupDropArea = true;
                        sfISDA.AutoExpandGroups = false;
                        sfISDA.GroupColumnDescriptions.Clear();
                        sfISDA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = nameof(Gstr6.ISDA.ctlUploadFlag) });
                        Group group = null;
                        // The last group in the view is the one expanded. Validation reaching here
                        // means at least one row exists, so the index is at least 0.
                        group = sfISDA.View.Groups[sfISDA.View.Groups.Count - 1] as Group;
                        sfISDA.ExpandGroup(group);

                    } else {

                        // When all rows pass, the tab colour and the grouping added by an earlier
                        // failed run are both reset.
                        TabISDA.Foreground = System.Windows.Media.Brushes.Black;
                        sfISDA.GroupColumnDescriptions.Clear();

                    }
                }
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        /// <summary>
        /// Builds one ErrorModel from the arguments and appends it to ValidationErrorList, numbered
        /// with ErrorSNo. HSN fields default to empty for sections that have none.
        /// </summary>
        public void AddErrorToValidationErrorList(string SectionName, string ErrorGSTIN, string InvNoteNo, string POS, string ValidationError, string HSN = "", string HSNDesc = "") {
            // An empty message adds nothing and leaves ErrorSNo unchanged, so serial numbers run
            // without gaps. For example, three errors get 1, 2 and 3 if ErrorSNo started at 1.
            if (!string.IsNullOrEmpty(ValidationError)) {
                EvviTo.Core.SharedModel.ErrorModel errorModel = new EvviTo.Core.SharedModel.ErrorModel();
                errorModel.GSTIN = ErrorGSTIN;
                errorModel.InvNoteNo = InvNoteNo;
                errorModel.POS = POS;
                errorModel.SectionName = SectionName;
                // ErrorSNo is read before it is incremented, so each entry gets the current value
                // and the next entry gets one more.
                errorModel.SNo = ErrorSNo;
                errorModel.ValidationError = ValidationError;
                errorModel.HSN = HSN;
                errorModel.HSNDescription = HSNDesc;
                ValidationErrorList.Add(errorModel);
                ErrorSNo++;
            }
        }

        #region[B2B]

        /// <summary>
        /// Shows only B2B rows whose ctlUploadFlag is "V". The notice about validating first is
        /// informational, and the filter is applied either way.
        /// </summary>
        private async void btnB2BErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and existing filters are cleared first, so the single Equals predicate
                // below is the only filter on the view.
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();
                // The "V" value must match the flag that validation writes on failing rows.
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfb2binv.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                // The view has to be refreshed for the newly added predicate to take effect.
                sfb2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every B2B row again by removing the grouping and all column filters set by
        /// validation or the error button.
        /// </summary>
        private async void btnB2BAllRecord_Click(object sender, RoutedEventArgs e) {
            try {
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2binv.ClearFilters();
                sfb2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region[B2BA]
        /// <summary>
        /// Same error-only filter as the B2B button, applied to the B2BA grid through its
        /// ctlUploadFlag column.
        /// </summary>
        private async void btnB2BAErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfb2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                sfb2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the B2BA grid so all rows are listed.
        /// </summary>
        private async void btnB2BAAllRecord_Click(object sender, RoutedEventArgs e) {
            try {
                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bainv.ClearFilters();
                sfb2bainv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        #region[CDNR]
        /// <summary>
        /// Same error-only filter, applied to the CDNR grid.
        /// </summary>
        private async void btnCDNRErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfcdninv.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the CDNR grid so all rows are listed.
        /// </summary>
        private async void btnCDNRAllRecord_Click(object sender, RoutedEventArgs e) {
            try {
                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region[CDNRA]
        /// <summary>
        /// Same error-only filter, applied to the CDNRA grid.
        /// </summary>
        private async void btnCDNRAErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfcdnainv.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the CDNRA grid so all rows are listed.
        /// </summary>
        private async void btnCDNRAAllRecord_Click(object sender, RoutedEventArgs e) {
            try {
                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region[ISD]

        /// <summary>
        /// Same error-only filter, applied to the ISD grid.
        /// </summary>
        private async void btnISDErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfISD.GroupColumnDescriptions.Clear();
                sfISD.ClearFilters();
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfISD.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                sfISD.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the ISD grid so all rows are listed.
        /// </summary>
        private async void btnISDAllRecord_Click(object sender, RoutedEventArgs e) {
            try {
                sfISD.GroupColumnDescriptions.Clear();
                sfISD.ClearFilters();
                sfISD.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion


        #region[ISDA]

        /// <summary>
        /// Same error-only filter, applied to the ISDA grid. It undoes the ctlUploadFlag grouping
        /// that a failed ValidateISDA pass leaves on this grid.
        /// </summary>
        private async void btnISDAErrorRecord_Click(object sender, RoutedEventArgs e) {
            try {
                if (!blnDataValidationCompleted) {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfISDA.GroupColumnDescriptions.Clear();
                sfISDA.ClearFilters();
                IPredicate predicate11 = new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" };
                sfISDA.Columns["ctlUploadFlag"].FilterPredicates.Add((FilterPredicate)predicate11);
                sfISDA.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears the ISDA grid's grouping, including any set by ValidateISDA, and all filters so
        /// every row is shown.
        /// </summary>
        private async void btnISDAAllRecord_Click(object sender, RoutedEventArgs e) {
            try {

                sfISDA.GroupColumnDescriptions.Clear();
                sfISDA.ClearFilters();
                sfISDA.View.RefreshFilter(false);
                await Task.Delay(100);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        //Account Balance Button and AutoSetOff
        private async void btnBalanceAndAutoSetOff_Click(object sender, RoutedEventArgs e)
        {
            // AutoSetOff runs only after the fetch and reload in GetBalance have finished.
            await GetBalance();
            AutoSetOff();
        }

        /// <summary>
        /// Fetches the balance, replaces the stored balance record for this return, and then always
        /// reloads the return data, even when the fetch fails. InProgress is set false after the
        /// catch, so it is cleared on errors as well.
        /// </summary>
        private async Task GetBalance()
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // The helper returns IsSuccess false with the API's outcome text when the ledger
                // call fails. In that case only the reload below runs.
                TxnRespWithObj<Gstr6.CashBalanceDetails> gstr6ITCCashBalanceDetailsResp = await GetCashBalanceDataAsync(GstSession, FilingPeriod);

                ProgressPanel.apiLastAction = gstr6ITCCashBalanceDetailsResp.TxnOutcome;

                if (gstr6ITCCashBalanceDetailsResp.IsSuccess == true)
                {
                    // Subscribers are notified of a successful fetch before the database is
                    // changed.
                    GetITCCashBalanceCompleted?.Invoke(this, gstr6ITCCashBalanceDetailsResp);

                    ProgressPanel.apiLastAction = gstr6ITCCashBalanceDetailsResp.TxnOutcome;

                    if (gstr6ITCCashBalanceDetailsResp.RespObj != null)
                    {
                        // The in-memory CashBalance entry is removed from the loaded list before
                        // the database row for this Gstr6Id is replaced.
                        if (DataSource.CashBalDetails != null)
                        {
                            DataSource.CashBalDetails.Remove(CashBalance);
                        }
                        // Only the first stored balance row for this Gstr6Id is removed before the
                        // new one is added.
                        var clearCashBalanceDetails = DatabaseContext.dbGstr6CashBalanceDetails.Where(x => x.Gstr6Id == DataSource.Gstr6Id).FirstOrDefault();
                        if (clearCashBalanceDetails != null)
                        {
                            DatabaseContext.dbGstr6CashBalanceDetails.Remove(clearCashBalanceDetails);
                        }
                        DatabaseContext.dbGstr6CashBalanceDetails.Add(gstr6ITCCashBalanceDetailsResp.RespObj);
                        await DatabaseContext.SaveChangesAsync();
                    }
                }

                // The reload refreshes DataSource, so AutoSetOff afterwards sees the balance just
                // saved.
                await LoadGSTR6Data();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Requests the cash balance for the filing period and maps it into a new balance record
        /// tagged with the loaded return's Gstr6Id; on failure RespObj stays null and the API's
        /// outcome text is passed through.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr6.CashBalanceDetails>> GetCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            // The result starts as a success and is switched to failure only if the ledger call
            // reports one.
            TxnRespWithObj<Gstr6.CashBalanceDetails> CashBalanceData = new TxnRespWithObj<Gstr6.CashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            Gstr6.CashBalanceDetails dataCashBalance = new Gstr6.CashBalanceDetails();
            dataCashBalance.Gstr6Id = DataSource.Gstr6Id;

            ProgressPanel.progressText = "Requesting Cash Balance Details Data...";
            // On success, the ledger response is mapped field by field into dataCashBalance, which
            // already carries the return's Gstr6Id.
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                GSTR6Tools.ExtractCashItcBalanceDetail(txnResp.RespObj, dataCashBalance);
                CashBalanceData.TxnOutcome = "Get / Download Cash Balance Details Data.";
                CashBalanceData.RespObj = dataCashBalance;
            }
            else
            {
                CashBalanceData.IsSuccess = false;
                CashBalanceData.TxnOutcome = txnResp.TxnOutcome;
            }
            return CashBalanceData;
        }

        /// <summary>
        /// Sets late fees off against the cash balance separately for CGST and SGST, using the
        /// first balance record. A head with a cash balance of zero or less is skipped, so its Paid
        /// and Remaining values are left as they were.
        /// </summary>
        private void AutoSetOff()
        {
            double existsCash_CgstFee = 0;
            double existsCash_SgstFee = 0;
            // With no balance record, both cash amounts stay 0, and neither head changes.
            var accountbalance = DataSource.CashBalDetails?.FirstOrDefault();
            if (accountbalance != null)
            {
                existsCash_CgstFee = accountbalance?.Cash_CgstFee ?? 0;
                existsCash_SgstFee = accountbalance?.Cash_SgstFee ?? 0;
            }

            // When cash exceeds the fee, Remaining holds the cash left over; when the fee exceeds
            // cash, it holds the unpaid fee. For example, cash 500 and fee 200 give paid 200 and
            // remaining 300.
            if (existsCash_CgstFee > 0)
            {
                if (existsCash_CgstFee > DataSource.latefeesCGST)
                {
                    DataSource.PaidCashCGST = DataSource.latefeesCGST;
                    DataSource.RemainingBallatefeesCGST = existsCash_CgstFee - DataSource.latefeesCGST;
                }
                else if (DataSource.latefeesCGST > existsCash_CgstFee)
                {
                    // Cash 100 against a fee of 250 pays 100 and leaves 150 of the fee outstanding
                    // in RemainingBallatefeesCGST.
                    DataSource.PaidCashCGST = existsCash_CgstFee;
                    DataSource.RemainingBallatefeesCGST = DataSource.latefeesCGST - existsCash_CgstFee;
                }
                else
                {
                    // The amounts are equal here, so the whole cash is paid and the remaining
                    // value works out to 0. For example, 300 against 300 gives paid 300 and
                    // remaining 0.
                    DataSource.PaidCashCGST = existsCash_CgstFee;
                    DataSource.RemainingBallatefeesCGST = existsCash_CgstFee - DataSource.latefeesCGST;
                }
            }

            // The SGST head follows the same three cases as CGST, using Cash_SgstFee against
            // latefeesSGST.
            if (existsCash_SgstFee > 0)
            {
                if (existsCash_SgstFee > DataSource.latefeesSGST)
                {
                    DataSource.PaidCashSGST = DataSource.latefeesSGST;
                    DataSource.RemainingBallatefeesSGST = existsCash_SgstFee - DataSource.latefeesSGST;
                }
                else if (DataSource.latefeesSGST > existsCash_SgstFee)
                {
                    DataSource.PaidCashSGST = existsCash_SgstFee;
                    DataSource.RemainingBallatefeesSGST = DataSource.latefeesSGST - existsCash_SgstFee;
                }
                else
                {
                    DataSource.PaidCashSGST = existsCash_SgstFee;
                    DataSource.RemainingBallatefeesSGST = existsCash_SgstFee - DataSource.latefeesSGST;
                }

            }
        }

        /// <summary>
        /// Replaces the stored return for this client, period and view mode with one built from a
        /// chosen JSON file. Each check or prompt that fails returns before anything is changed.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e) {
            try {

                // Import is blocked once the return status contains "Return Filed" or "Submitted".
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false)) {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                // Section names handed to SetUploadFlag when the user confirms the file was
                // already uploaded.
                List<string> lstImportJsonUloadFlag = new List<string>() {
                    "B2B",
                    "CDN",
                    "ISD",
                    "B2BA",
                    "CDNA",
                    "ISDA",
                    "ITC",
                    "LateFees"
                };


                // Create OpenFileDialog
                System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

                // Set filter for file extension and default file extension
                dlg.Filter = "Json File(*.json) | *.json";
                dlg.Title = "Select GSTR-6 Json File For Import";

                // Cancelling the file dialog ends the import without changes.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
                    return;
                }


                // A null result from deserialising fails the GSTIN check below, unless this GSTIN
                // is itself empty.
                EvviTo.JsonModels.Gstr6Json resJSon = JsonConvert.DeserializeObject<EvviTo.JsonModels.Gstr6Json>(File.ReadAllText(dlg.FileName), APITools.jsonSettings);

                // The file must belong to the same GSTIN and filing period as the open return,
                // compared as exact strings.
                if ((resJSon?.gstin ?? "") != this.GSTIN) {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }

                if ((resJSon?.fp ?? "") != this.FilingPeriod) {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No) {
                    return;
                }

                // A fresh Gstr6 is keyed with the current period, GSTIN, view mode and client, and
                // the Extract calls fill its sections.
                var dsGetGstr6 = new Gstr6();
                dsGetGstr6.FilingPeriod = FilingPeriod;
                dsGetGstr6.GSTIN = GSTIN;
                dsGetGstr6.ViewMode = ViewMode;
                dsGetGstr6.ClientId = this.TaxPayerID;

                if (resJSon != null) {

                    GSTR6Tools.ExtractB2BFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractB2BAFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractCDNFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractCDNAFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractISDFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractISDAFromJSon(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractITCFromJson(resJSon, dsGetGstr6);
                    GSTR6Tools.ExtractLateFeeFromJson(resJSon, dsGetGstr6);

                    // The existing row is only marked for removal here. The delete and the insert
                    // of the new object are committed together by the save below.
                    var ds = await DatabaseContext.dbGstr6.Where(s => s.ClientId == this.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefaultAsync();
                    if (ds != null)
                        DatabaseContext.dbGstr6.Remove(ds);
                    
                    // DataSource now points at the imported object, so SetUploadFlag and
                    // SaveGSTR6Data work on it.
                    DataSource = dsGetGstr6;

                    // Answering Yes marks the listed sections with upload flags, because their
                    // data is already on the portal.
                    if (MessageBox.Show("Whether Json File you are importing is already uploaded on GST Portal?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes) {
                        await SetUploadFlag(lstImportJsonUloadFlag);
                    }

                    // The new object is marked as added before saving so that SaveGSTR6Data
                    // inserts it in place of the removed one.
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR6Data();
                    SaveDataCompleted?.Invoke(this, null);
                    // Entity Framework moves an entry out of Added once a save commits. If the
                    // entry is still Added, the success message is skipped.
                    if (DatabaseContext.Entry(DataSource).State == EntityState.Added)
                        return;

                    MessageBox.Show("Imported Successfully");
                }
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Rebuilds the summary, including reject-pending rows only when that checkbox exists and
        /// is ticked.
        /// </summary>
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e) {
            try {
                LoadSummary(chkIncludeRejectPending?.IsChecked ?? false);
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Merges cells in the first column of the summary grid only while downloaded data is
        /// present.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e) {
            try {
                if (DownloadDataPresent) {

                    // An index of -1 in either direction is skipped, so only real data cells are
                    // merged.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                        return;

                    // Each odd row's first cell is merged with the row below it. For example, row
                    // 3 covers rows 3 to 4 in column 0.
                    if (e.RowColumnIndex.ColumnIndex == 0) {
                        // Even rows are not handled, so they fall under the merged range that
                        // starts on the odd row above.
                        if (e.RowColumnIndex.RowIndex % 2 > 0) {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }

                }
            } catch (Exception ex) {
                Logger.DBError(ex, ProgressPanel);
            }
        }


    }
}
