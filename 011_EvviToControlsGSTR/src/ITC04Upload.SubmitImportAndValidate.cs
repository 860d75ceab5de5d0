/*
 * Handles the ITC-04 screen's actions: "Select All" behaviour in check lists, downloading the
 * summary, submitting the return, importing a JSON file into a new Itc04 record, merging summary
 * grid cells and validating the data. The handlers share the control's state: InProgress and
 * ProgressPanel for feedback, DataSource and DatabaseContext for the record and its persistence,
 * selectedTabIndex for the visible tab, and ReturnStatus. Submission and validation both refuse to
 * run when ReturnStatus contains "Return Filed" or "Submitted", and a successful submission sets
 * it so later attempts are refused. ValidateData runs the manufacturer-to-job-worker check and
 * then tables 5A, 5B and 5C in that order, switching tabs as it goes; each check resets the row
 * flags and records failures through AddErrorToValidationErrorList.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be a CheckListBoxItem whose Parent is a CheckListBox; any other
                // type throws InvalidCastException, which the catch below logs.
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem itm= (Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender;
                Syncfusion.Windows.Tools.Controls.CheckListBox ctl = (Syncfusion.Windows.Tools.Controls.CheckListBox)itm.Parent ;
                // Selecting the "Select All" item, the only item this handler is wired to, selects
                // every other item in the same list.
                if (itm.IsSelected)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem checkListBoxItem in ctl.Items)
                    {
                        // Items are matched by their displayed text, so the "Select All" entry
                        // itself is left as the user set it.
                        if (checkListBoxItem.Content.ToString() != "Select All")
                        {
                            checkListBoxItem.IsSelected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem itm = (Syncfusion.Windows.Tools.Controls.CheckListBoxItem)sender;
                // Mirrors the Selected handler, but clears items instead of setting them.
                Syncfusion.Windows.Tools.Controls.CheckListBox ctl = (Syncfusion.Windows.Tools.Controls.CheckListBox)itm.Parent ;
                // Unselecting the "Select All" item clears every other item.
                if (!itm.IsSelected)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem checkListBoxItem in ctl.Items)
                    {
                        if (checkListBoxItem.Content.ToString() != "Select All")
                        {
                            checkListBoxItem.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        async private void btnDownloadSummary_Click(object sender, RoutedEventArgs e)
        {
            // The short await yields once to the UI dispatcher before the confirmation dialog
            // opens.
            await System.Threading.Tasks.Task.Delay(50);
            try
            {
                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";
                    // Fetches the summary for the current GSTIN and ReturnFilingPeriod through the
                    // shared GstSession.
                    TxnRespWithObj<EvviTo.JsonModels.Itc04SummaryJson.Itc04Summary> txnResp = await API.ITC04API.GetItc04SummaryAsync(GstSession, GSTIN, ReturnFilingPeriod, LogUploadDownloadJson);
                    // Raised before the success check, so listeners are told about failed
                    // downloads as well as successful ones.
                    DownloadDataCompleted?.Invoke(this, txnResp);

                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        // The summary is written only when the call succeeded and returned an
                        // object; it is then saved to the database and the view moves to tab index
                        // 7.
                        ITC04Tools.ExtractItc04SummaryFromJSon(txnResp.RespObj, Itc04Summary);
                        await DatabaseContext.SaveChangesAsync();
                        selectedTabIndex = 7;
                    }
                    // The outcome text is shown for both success and failure.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Reached after success, failure, a caught exception or a "No" answer, so the busy
            // state is always cleared.
            InProgress = false;
        }

        async private void btnSubmitGSTR4_Click(object sender, RoutedEventArgs e)
        {
            await System.Threading.Tasks.Task.Delay(50);
            // A filed or submitted return cannot be submitted again; InProgress has not been set
            // yet, so returning here leaves nothing to reset.
            if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
            {
                MessageBox.Show("You can not Submitt the Return because your Return Status is " + ReturnStatus ?? "");
                return;
            }
            try
            {
                if (MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed.", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // Submission goes through SubmitItc04Async, which derived controls may
                    // override because it is virtual.
                    TxnRespWithTransAndRefID txnResp = await SubmitItc04Async(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitITC04Completed?.Invoke(this, txnResp );
                        // This status contains "Submitted", which makes the guards in this handler
                        // and in ValidateData reject any later submission or validation.
                        ReturnStatus = "Submitted (Read Only)";
                        // A return-status row is built from the response and the session and added
                        // to DataSourceReturnStatus, if that collection exists.
                        ReturnStatusModel ReturnStatusRecord = new ReturnStatusModel();
                        ReturnStatusRecord.ClientId = TaxPayerID;
                        ReturnStatusRecord.GSTIN = GSTIN;
                        ReturnStatusRecord.TransID = txnResp.TransactionID;
                        ReturnStatusRecord.FilingPeriod = FilingPeriod;
                        ReturnStatusRecord.FormName = "ITC04";
                        ReturnStatusRecord.RefID = txnResp.ReferenceID;
                        ReturnStatusRecord.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(ReturnStatusRecord);
                        selectedTabIndex = 1;

                        // The return status is saved before the ITC-04 data, and each save is
                        // wrapped by its own begin and completed events.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveITC04Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // Also reached after an API error caught above, so the busy indicator is not left on.
            InProgress = false;
        }

        /// <summary>
        /// Builds the submit payload from the control's GSTIN and ReturnFilingPeriod fields and
        /// posts it under form name "ITC04" using GstSession; the reference ID comes back in the
        /// TxnRespWithTransAndRefID response.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> SubmitItc04Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR SubmitData = new SubmitGSTR();
            SubmitData.gstin = GSTIN;
            SubmitData.ret_period = ReturnFilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            TxnRespWithTransAndRefID txnResp = await SharedAPI.SubmitGSTRReturnWithRefIdAsync<SubmitGSTR>(GstSession, "ITC04", ReturnFilingPeriod, SubmitData, LogUploadDownloadJson);
            return txnResp;
        }

        async private void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // These flag values are passed to SetUploadFlag once the imported record becomes
                // the DataSource.
                List<string> lstImportJsonUloadFlag = new List<string> { "M2JW", "J2M" };
                System.Windows.Forms.OpenFileDialog ImportJson = new System.Windows.Forms.OpenFileDialog();
                ImportJson.Filter = "Json File(*.json) | *.json";
                ImportJson.Title = "Select Downloaded Json File of ITC-04";
                // Only Cancel aborts; the chosen file is then read whole and deserialized with the
                // shared API JSON settings.
                if (ImportJson.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                // File or JSON errors are caught below and logged through Logger.DBError; if
                // deserialization yields null, nothing is imported and no message appears.
                Itc04Json j1Json = Newtonsoft.Json.JsonConvert.DeserializeObject<Itc04Json>(System.IO.File.ReadAllText(ImportJson.FileName), API.APITools.jsonSettings);

                // Create New Itc04 record from downloaded Json
                Itc04 dsGetItc04 = new Itc04();
                // The new record takes its keys from the screen's current context rather than from
                // the file, so it replaces the data shown now.
                dsGetItc04.FilingPeriod = FilingPeriod;
                dsGetItc04.GSTIN = GSTIN;
                dsGetItc04.ViewMode = ViewMode;
                dsGetItc04.ClientId = TaxPayerID;

                if (j1Json != null)
                {
                    // Each extractor fills one section of the new record from the JSON:
                    // manufacturer-to-job-worker, job-worker-to-manufacturer, and tables 5A, 5B
                    // and 5C.
                    ITC04Tools.ExtractMaufacturetoJobworkerFromJSon(j1Json, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureFromJSon(j1Json, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5AFromJSon(j1Json, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5BFromJSon(j1Json, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5CFromJSon(j1Json, dsGetItc04);

                    // An existing record with the same client, period and view mode is only marked
                    // for deletion here; Entity Framework removes it when the context's changes
                    // are saved.
                    Itc04 objItc04 = await DatabaseContext.dbItc04.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (objItc04 != null)
                        DatabaseContext.dbItc04.Remove(objItc04);

                    DataSource = dsGetItc04;
                    await SetUploadFlag(lstImportJsonUloadFlag);
                    // The new record is explicitly marked Added so the following save inserts it.
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    this.SaveDataBegin?.Invoke(this, null);
                    await SaveITC04Data();
                    this.SaveDataCompleted?.Invoke(this, null);
                    AddBlankRows(this);

                    // An entity that is still Added after the save was not committed, so the
                    // success message is withheld.
                    if (DatabaseContext.Entry(DataSource).State == EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// When downloaded data is present, each odd-numbered row's first-column cell is merged
        /// with the row below it. For example, row 3 gets CoveredCellInfo(0, 0, 3, 4), so column 0
        /// spans rows 3 and 4, while even rows are left alone.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent)
                {
                    // Header positions (index -1) are never merged.
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }

                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Pending edits and the return status are saved first, so validation works on persisted
        /// data.
        /// </summary>
        async private void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            await SaveITC04Data();
            await SaveReturnStatusData();
            await ValidateData(false);
        }

        async Task ValidateData(bool ValidationFromUploadDropdown = false)
        {
            InProgress = true;
            ProgressPanel.progressText = "Validating Data...";

            try
            {
                // Reset first so the flag is true only when all four table checks finish without
                // an exception.
                blnDataValidationCompleted = false;
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    // The busy state is cleared before this early return because InProgress was
                    // already set above.
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus ?? "");
                    InProgress = false;
                    return;
                }
                ValidationErrorList.Clear();
                // Error numbering restarts at 1 for each validation run, matching the cleared
                // error list.
                ErrorSNo = 1;
                MessageBox.Show("This will validate data only for those records for which software upload flag is not U i.e. Uploaded. If it is invalid then it will mark the cell with red color. Validation done are standard validation and validation as per schema. GSTIN validation is only for structural validation and not for whether it exist or not.");
                ProgressPanel.progressText = "Validating Mfg_to_JW...";
                selectedTabIndex = 2;
                // Each table's tab is selected and given 200 ms to display before its rows are
                // checked; the order is Mfg_to_JW, 5A, 5B, 5C.
                await System.Threading.Tasks.Task.Delay(200);
                await ValidateMfgToJW();
                ProgressPanel.progressText = "Validating 5A_Rec_JW...";
                selectedTabIndex = 4;
                await System.Threading.Tasks.Task.Delay(200);
                await ValidateTable5A();
                ProgressPanel.progressText = "Validating 5B_Sent_JW_To_JW...";
                selectedTabIndex = 5;
                await System.Threading.Tasks.Task.Delay(200);
                await ValidateTable5B();
                ProgressPanel.progressText = "Validating 5C_Sold_From_JW...";
                selectedTabIndex = 6;
                await System.Threading.Tasks.Task.Delay(200);
                await ValidateTable5C();
                // After all four tables pass through without an exception, the view moves to tab
                // index 8 and completion is recorded.
                selectedTabIndex = 8;
                blnDataValidationCompleted = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        /// <summary>
        /// Validates manufacturer-to-job-worker rows, skipping any whose ctlUploadFlag is "U". Each
        /// row's flags and message are reset, then every failed check sets its field flag to 2,
        /// sets ctlUploadFlag to "V", appends to the row's ErrorMessage and adds an entry to the
        /// shared error list. A row with several faults therefore collects every message, while
        /// blnValid tracks the table as a whole.
        /// </summary>
        public async Task ValidateMfgToJW()
        {
            try
            {
                await Task.Delay(100);
                bool blnValid = true;
                int CurrentRecord = 0;

                // A missing or empty collection skips validation entirely, leaving the tab colour
                // and grouping as they were.
                if (DataSource?.MandufacturetoJobWorker?.Count > 0)
                {
                    foreach (var item in DataSource?.MandufacturetoJobWorker.Where(x=>x.ctlUploadFlag!= "U"))
                    {
                        string strErrMsg;
                        CurrentRecord++;
                        strErrMsg = "";

                        item.ActionFlagValidationFlag=0;
                        item.CessTaxValidationFlag=0;
                        item.CGSTTaxRateValidationFlag=0;
                        item.ChallanDateValidationFlag=0;
                        item.ChallanNumValidationFlag=0;
                        item.CTINValidationFlag=0;
                        item.DescriptionOfGoodsValidationFlag=0;
                        item.GoodsTypeValidationFlag=0;
                        item.IGSTTaxRateValidationFlag=0;
                        item.JobWorkerStateCodeValidationFlag=0;
                        item.QuantityValidationFlag=0;
                        item.SGSTTaxRateValidationFlag=0;
                        item.TaxableValueValidationFlag=0;
                        item.UnitofMeasureValidationFlag=0;
                        item.ErrorMessage = "";
                        // Clearing the upload flag means a row that now passes ends with an empty
                        // flag, and only a failing row ends with "V".
                        item.ctlUploadFlag = "";
                        #region Validation

                        // In a view mode containing "Save", the row's ActionFlag is cleared on
                        // every validation.
                        if (DataSource.ViewMode.Contains("Save"))
                        {
                            item.ActionFlag = "";
                        }

                        if (item.ChallanDate == null)
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ChallanDateValidationFlag = 2;
                            strErrMsg = "Challan Date Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }

                        if (string.IsNullOrEmpty(item.ChallanNum))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.ChallanNumValidationFlag = 2;
                            strErrMsg = "Challan No. Not Given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }
                        else
                        {
                            // The number must match the pattern and be at most 16 characters; for
                            // example "INV 01" fails because of the space, and a 17-letter value
                            // fails on length.
                            if (!Shared.checkPattern(item.ChallanNum, "^[a-zA-Z0-9-/]+$") || item.ChallanNum.Length > 16)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.ChallanNumValidationFlag = 2;
                                strErrMsg = "Invalid Challan No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                            }
                        }

                        #region GSTIN Validation
                        // The row fails only when both the GSTIN and the state code are blank;
                        // either one alone is enough to pass.
                        if (string.IsNullOrEmpty(item.CTIN) && string.IsNullOrEmpty(item.JobWorkerStateCode))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.JobWorkerStateCodeValidationFlag = 2;
                            item.CTINValidationFlag = 2;
                            strErrMsg = "GSTIN of Job Worker and State Code of Job Worker both can not be blank. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }
                        #endregion

                        #region DescriptionOfGoods Validation

                        if (string.IsNullOrEmpty(item.DescriptionOfGoods))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.DescriptionOfGoodsValidationFlag = 2;
                            strErrMsg = "Description of Goods Not given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }

                        #endregion

                        #region UQC Validation

                        if (string.IsNullOrEmpty(item.UnitofMeasure))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.UnitofMeasureValidationFlag = 2;
                            strErrMsg = "Unique Quantity Code [UQC] Not given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }
                        else
                        {
                            // The code must exactly equal a Code in SharedLists.UQCList; the
                            // comparison is ordinal, so case differences fail.
                            if (SharedLists.UQCList.Where(x => x.Code == item.UnitofMeasure).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.UnitofMeasureValidationFlag = 2;
                                strErrMsg = "Invalid Unique Quantity Code [UQC]. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                            }
                        }

                        #endregion

                        #region GoodsType Validation

                        if (string.IsNullOrEmpty(item.GoodsType))
                        {
                            blnValid = false;
                            item.ctlUploadFlag = "V";
                            item.GoodsTypeValidationFlag = 2;
                            strErrMsg = "Types of Goods Not given. ";
                            item.ErrorMessage = item.ErrorMessage + strErrMsg;
                            AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                        }
                        else
                        {
                            // Checked the same way against Itc04Lists.GoodsTypeLists.
                            if (Itc04Lists.GoodsTypeLists.Where(x => x.Code == item.GoodsType).Count() == 0)
                            {
                                blnValid = false;
                                item.ctlUploadFlag = "V";
                                item.GoodsTypeValidationFlag = 2;
                                strErrMsg = "Invalid Types of Goods. ";
                                item.ErrorMessage = item.ErrorMessage + strErrMsg;
                                AddErrorToValidationErrorList("Mfg_to_JW", item.CTIN, item.ChallanNum, item.JobWorkerStateCode , strErrMsg);
                            }
                        }

                        #endregion
                        // Every 100 validated rows, the progress text is updated and the method
                        // awaits 50 ms so the UI can refresh; with 250 rows, updates appear at 100
                        // and 200.
                        if (CurrentRecord % 100 == 0)
                        {
                            ProgressPanel.progressText = "Validating Mfg_to_JW... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                        #endregion
                    }

                    // On failure the tab header turns red, and the grid is grouped by
                    // ctlUploadFlag with groups collapsed except the last group in the view.
                    if (!blnValid)
                    {
                        tabmfgtojw.Foreground = Brushes.Red;
                        sfMfgtojw.ShowGroupDropArea = true;
                        sfMfgtojw.AutoExpandGroups = false;
                        sfMfgtojw.GroupColumnDescriptions.Clear();
                        sfMfgtojw.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription { ColumnName = "ctlUploadFlag" });

                        Syncfusion.Data.Group headerRow = null;
                        // Assumes grouping has produced at least one group; an empty Groups list
                        // would throw, and the catch below would log it.
                        headerRow = (this.sfMfgtojw.View.Groups[this.sfMfgtojw.View.Groups.Count - 1]) as Syncfusion.Data.Group;
                        sfMfgtojw.ExpandGroup(headerRow);
                        return;
                    }
                    else
                    {
                        // A clean pass restores the black header and removes the grouping applied
                        // by an earlier failed run.
                        tabmfgtojw.Foreground = Brushes.Black;
                        sfMfgtojw.GroupColumnDescriptions.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so ValidateData goes on to the next
                // table.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
