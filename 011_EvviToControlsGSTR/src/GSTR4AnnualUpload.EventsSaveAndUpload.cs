/*
 * Holds the events, dependency-property wrappers and save/upload handlers of the GSTR4 annual
 * upload control. Saving runs in a fixed order. Return status rows are written in one transaction,
 * then schedule data is saved through DatabaseContext after RemoveBlankRows, then row totals are
 * recomputed and the grids are padded with blank entry rows again. Uploading saves first and
 * refuses when ReturnStatus reads as filed or submitted. It then collects the checked schedules,
 * asks for confirmation and calls UplaodDataAsync. On success it records a new "GSTR4X" status
 * row, saves both stores again and starts a return-status check. The methods share DataSource,
 * DataSourceReturnStatus, InProgress and ProgressPanel.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Syncfusion.Windows.Tools;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Shared;
using System.Windows.Controls.Primitives;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml.Serialization;
using static EvviTo.Core.SharedModel;
using System.Windows.Threading;
using Syncfusion.UI.Xaml.ScrollAxis;
using System.Security.AccessControl;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Every raise in this file uses the null-conditional invoke, so attaching handlers is
        /// optional. The code here raises only the data-save pair, the return-status-save pair and
        /// UploadDataCompleted.
        /// </summary>
        public event EventHandler SendWhatsApp = null;
        public event EventHandler SaveDataBegin = null;
        public event EventHandler SaveDataCompleted = null;
        public event EventHandler LoadDataBegin = null;
        public event EventHandler LoadDataCompleted = null;
        public event EventHandler FYChanged = null;
        public event EventHandler CheckReturnStatusCompleted = null;
        public event EventHandler SaveReturnStatusDataBegin = null;
        public event EventHandler SaveReturnStatusDataCompleted = null;
        public event EventHandler LoadReturnStatusDataBegin = null;
        public event EventHandler LoadReturnStatusDataCompleted = null;
        public event EventHandler DownloadDataCompleted = null;
        public event EventHandler GenerateJsonCompleted = null;
        public event EventHandler GetITCCashBalanceCompleted = null;
        public event EventHandler UploadDataCompleted = null;
        public event EventHandler FileGstr4AnnualDataCompleted = null;
        public event EventHandler SubmitGSTR4AnnualDataCompleted = null;
        #endregion

        #region GSTR4A
        /// <summary>
        /// The text is tested by ordinal, case-sensitive substring search for "Return Filed" or
        /// "Submitted", both in ReturnStatusCallBack and before an upload.
        /// </summary>
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }
        /// <summary>
        /// Locks or unlocks editing on the six schedule grids from the status text. For example,
        /// "Return Filed" or "Submitted for filing" locks all six. A null status, "Data Uploaded"
        /// or "return filed" in lower case unlocks them, because Contains here is case-sensitive.
        /// The direct cast throws if d is not a GSTR4AnnualUpload. The null-conditional operators
        /// only guard a null d or a null status.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR4AnnualUpload ddg = (GSTR4AnnualUpload)d;
            bool IsFiled = (ddg?.ReturnStatus?.Contains("Return Filed") ?? false) || (ddg?.ReturnStatus?.Contains("Submitted") ?? false);
            if (IsFiled == true)
            {
                ddg.sfB2bor.AllowEditing = false;
                ddg.sfB2br.AllowEditing = false;
                ddg.sfB2bur.AllowEditing = false;
                ddg.sfImps.AllowEditing = false;
                ddg.sfOutwardSupply.AllowEditing = false;
                ddg.sfInwardSupply.AllowEditing = false;

            }
            else
            {
                ddg.sfB2bor.AllowEditing = true;
                ddg.sfB2br.AllowEditing = true;
                ddg.sfB2bur.AllowEditing = true;
                ddg.sfImps.AllowEditing = true;
                ddg.sfOutwardSupply.AllowEditing = true;
                ddg.sfInwardSupply.AllowEditing = true;

            }
        }

        /// <summary>
        /// Its value is recomputed in LicenseYearCallBack, which also passes the current value into
        /// the check.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Replaces LicenseVersion with the result of Shared.CheckFYLicenseAvailable, given
        /// LicenseYear, FY and the present LicenseVersion. Whatever FY holds at the moment
        /// LicenseYear changes is used.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR4AnnualUpload ddg = (GSTR4AnnualUpload)d;
            ddg.LicenseVersion = Shared.CheckFYLicenseAvailable(ddg.LicenseYear, ddg.FY, ddg.LicenseVersion);
        }
        /// <summary>
        /// In this file it is set to false only in SaveReturnStatusData after a successful commit.
        /// SaveGSTR4AnnualData does not change it.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }
        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set
            {
                SetValue(HideTaxPayerActionProperty, value);
            }
        }

        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        /// <summary>
        /// This is a plain auto-property, not a dependency property. Assigning a new collection
        /// raises no change notification, so bindings only follow changes made inside the existing
        /// collection.
        /// </summary>
        public ObservableCollection<ErrorModelNewReturn> ValidationErrorList { get; set; }

        #endregion

        #region Functions
        /// <summary>
        /// Replaces all stored status rows for this taxpayer under both form names "GSTR4X" and
        /// "GSTR4Annual" with the rows now in DataSourceReturnStatus; rows of other forms are left
        /// alone. The delete and the re-adds run in one transaction committed at the end.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            // Declared outside the try so that it can be disposed after the catch on both paths.
            // Disposing it without a commit rolls back the delete and any adds already saved.
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();

                // Only status rows of this taxpayer under either form name are loaded, with ToList
                // running the query before RemoveRange.
                var objReturnStatus = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && (s.FormName == "GSTR4X" || s.FormName == "GSTR4Annual")).ToList());
                if (objReturnStatus != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(objReturnStatus);
                    // The deletion is saved inside the transaction, so it is undone if an add
                    // fails later.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Each status row is queued together with its error details, then saved before the
                // next row. A failure on any row leaves the transaction uncommitted. If
                // DataSourceReturnStatus is empty, the old rows are removed and none are added, so
                // the taxpayer ends with no stored rows for either form name. If
                // DataSourceReturnStatus is null, the foreach throws and the delete is rolled
                // back.
                foreach (var value in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(value);
                    if (value.ReturnStatusErrorDetails != null)
                    {
                        foreach (var errorDetails in value.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(errorDetails);
                        }
                    }
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // After the per-row saves this call normally finds nothing pending, but it also
                // runs when the loop had no rows.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // The flag is cleared only after the commit, so a failed save leaves the form
                // marked as changed.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR4Annual" + " Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // Errors are reported through ProgressPanel and not rethrown. Callers such as
                // btnSave_Click carry on with their next step.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and failure, so the transaction is released and the busy
            // state is cleared either way.
            tx?.Dispose();
            InProgress = false;
        }
        /// <summary>
        /// Calls RemoveBlankRows, then saves whatever DatabaseContext is tracking. The short delay
        /// yields before this synchronous work begins. Exceptions are logged through ProgressPanel
        /// and not rethrown, and InProgress is reset on both paths.
        /// </summary>
        public async Task SaveGSTR4AnnualData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR4AnnualData");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                await Task.Delay(100);
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR4Annual" + " Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR4AnnualData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Saves return status first, then schedule data, each wrapped in its Begin/Completed
        /// events. It then recomputes totals and pads the grids. AddBlankRows comes last because
        /// the data save calls RemoveBlankRows first. Both save methods catch their own errors, so
        /// a failed status save does not stop the data save. The outer catch mainly sees exceptions
        /// thrown by event handlers.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR4AnnualData();
                SaveDataCompleted?.Invoke(sender, e);
                LoadTotal(this);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        
        
        /// <summary>
        /// Copies FilingPeriod and FY into GstSession when the control loads. The upload later
        /// passes this session to UplaodDataAsync. Values changed after loading are not copied
        /// here.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }

        /// <summary>
        /// Recomputes TotalAmount in memory for every row with Id greater than zero in each
        /// schedule. Rows with Id zero, such as fresh blank rows, are skipped. Missing amounts
        /// count as zero. For example, a B2BR row with taxable value 1000, IGST 180 and no other
        /// tax gets a total of 1180. Imps rows add only taxable value, IGST and cess. The changes
        /// reach the database only with a later save.
        /// </summary>
        private static void LoadTotal(GSTR4AnnualUpload gstr4annualupload)
        {
            try
            {
                if (gstr4annualupload.DataSource.B2BOR != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.B2borInvoices Dr in gstr4annualupload.DataSource.B2BOR)
                    {
                        if (Dr.Id > 0)
                            Dr.TotalAmount = (Dr?.TaxableValue ?? 0) + (Dr?.IgstAmount ?? 0) + (Dr?.CgstAmount ?? 0) + (Dr?.SgstAmount ?? 0) + (Dr?.CessAmount ?? 0);
                    }
                }
                if (gstr4annualupload.DataSource.B2BR != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.B2brInvoices Dr in gstr4annualupload.DataSource.B2BR)
                    {
                        if (Dr.Id > 0)
                            Dr.TotalAmount = (Dr?.TaxableValue ?? 0) + (Dr?.IgstAmount ?? 0) + (Dr?.CgstAmount ?? 0) + (Dr?.SgstAmount ?? 0) + (Dr?.CessAmount ?? 0);
                    }
                }
                if (gstr4annualupload.DataSource.B2BUR != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.B2burInvoices Dr in gstr4annualupload.DataSource.B2BUR)
                    {
                        if (Dr.Id > 0)
                            Dr.TotalAmount = (Dr?.TaxableValue ?? 0) + (Dr?.IgstAmount ?? 0) + (Dr?.CgstAmount ?? 0) + (Dr?.SgstAmount ?? 0) + (Dr?.CessAmount ?? 0);
                    }
                }
                if (gstr4annualupload.DataSource.Imps != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.ImpsInvoices Dr in gstr4annualupload.DataSource.Imps)
                    {
                        if (Dr.Id > 0)
                            Dr.TotalAmount = (Dr?.TaxableValue ?? 0) + (Dr?.IgstAmount ?? 0) + (Dr?.CessAmount ?? 0);
                    }
                }
                
                // For outward supply rows, CGST and SGST are first derived from the rate. Each is
                // taxable value times Rate divided by 100 times 0.5, rounded to two decimals. The
                // total then adds those two to taxable value, IGST and cess. Any CGST or SGST
                // typed into these rows is overwritten.
                if (gstr4annualupload.DataSource.OutSupply != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.OutwardSupply Dr in gstr4annualupload.DataSource.OutSupply)
                    {
                        if (Dr.Id > 0)
                        {
                            var cgstAmount = Dr?.TaxableValue??0;
                            Dr.CgstAmount = Math.Round(cgstAmount * ((Dr?.Rate??0) / 100) * 0.5, 2);
                            var sgstAmount = Dr?.TaxableValue??0;
                            Dr.SgstAmount = Math.Round(sgstAmount *((Dr?.Rate??0) / 100) * 0.5, 2);
                            Dr.TotalAmount = (Dr?.TaxableValue??0) + (Dr?.IgstAmount??0) + (Dr?.CgstAmount??0) + (Dr?.SgstAmount??0) + (Dr?.CessAmount??0);
                        }
                    }
                }
                if (gstr4annualupload.DataSource.InSupply != null)
                {
                    foreach (EvviTo.Core.GSTR4Annual.InwardSupply Dr in gstr4annualupload.DataSource.InSupply)
                    {
                        if (Dr.Id > 0)
                            Dr.TotalAmount = (Dr?.TaxableValue ?? 0) + (Dr?.IgstAmount ?? 0) + (Dr?.CgstAmount ?? 0) + (Dr?.SgstAmount ?? 0) + (Dr?.CessAmount ?? 0);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs MarkSchedulesWithData first; its errors are logged and do not stop the padding. It
        /// then appends blank rows to B2BOR, B2BUR, B2BR, Imps and OutSupply, in that order. A null
        /// collection is created and gets 10 rows, an empty one gets 10, and a non-empty one gets 5
        /// more. For example, a B2BR list holding 3 rows grows to 8. Each blank row carries
        /// DataSource.Gstr4AnnualId.
        /// </summary>
        private static void AddBlankRows(GSTR4AnnualUpload gstr4annualupload)
        {
            int TotalRow;
            try
            {
                gstr4annualupload.MarkSchedulesWithData(gstr4annualupload.DataSource);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            try
            {
                

                // Each schedule repeats the same pattern: create the collection if it is missing,
                // choose 10 or 5 rows, then append them.
                if (gstr4annualupload.DataSource.B2BOR == null)
                {
                    gstr4annualupload.DataSource.B2BOR = new ObservableCollection<EvviTo.Core.GSTR4Annual.B2borInvoices>();
                    TotalRow = 10;
                }
                else
                {
                    TotalRow = (gstr4annualupload.DataSource.B2BOR.Count > 0 ? 5 : 10);
                }
                for (int i = 0; i < TotalRow; i++)
                {
                    EvviTo.Core.GSTR4Annual.B2borInvoices dr = new EvviTo.Core.GSTR4Annual.B2borInvoices();
                    dr.Gstr4AnnualId = gstr4annualupload.DataSource.Gstr4AnnualId;
                    gstr4annualupload.DataSource.B2BOR.Add(dr);
                }

                if (gstr4annualupload.DataSource.B2BUR == null)
                {
                    gstr4annualupload.DataSource.B2BUR = new ObservableCollection<EvviTo.Core.GSTR4Annual.B2burInvoices>();
                    TotalRow = 10;
                }
                else
                {
                    TotalRow = (gstr4annualupload.DataSource.B2BUR.Count > 0 ? 5 : 10);
                }

                for (int i = 0; i < TotalRow; i++)
                {
                    EvviTo.Core.GSTR4Annual.B2burInvoices dr = new EvviTo.Core.GSTR4Annual.B2burInvoices();
                    dr.Gstr4AnnualId = gstr4annualupload.DataSource.Gstr4AnnualId;
                    gstr4annualupload.DataSource.B2BUR.Add(dr);
                }

                if (gstr4annualupload.DataSource.B2BR == null)
                {
                    gstr4annualupload.DataSource.B2BR = new ObservableCollection<EvviTo.Core.GSTR4Annual.B2brInvoices>();
                    TotalRow = 10;
                }
                else
                {
                    TotalRow = (gstr4annualupload.DataSource.B2BR.Count > 0 ? 5 : 10);
                }
                for (int i = 0; i < TotalRow; i++)
                {
                    EvviTo.Core.GSTR4Annual.B2brInvoices dr = new EvviTo.Core.GSTR4Annual.B2brInvoices();
                    dr.Gstr4AnnualId = gstr4annualupload.DataSource.Gstr4AnnualId;
                    gstr4annualupload.DataSource.B2BR.Add(dr);
                }

                if (gstr4annualupload.DataSource.Imps == null)
                {
                    gstr4annualupload.DataSource.Imps = new ObservableCollection<EvviTo.Core.GSTR4Annual.ImpsInvoices>();
                    TotalRow = 10;
                }
                else
                {
                    TotalRow = (gstr4annualupload.DataSource.Imps.Count > 0 ? 5 : 10);
                }
                for (int i = 0; i < TotalRow; i++)
                {
                    EvviTo.Core.GSTR4Annual.ImpsInvoices dr = new EvviTo.Core.GSTR4Annual.ImpsInvoices();
                    dr.Gstr4AnnualId = gstr4annualupload.DataSource.Gstr4AnnualId;
                    gstr4annualupload.DataSource.Imps.Add(dr);
                }

                // A failure part way through this block is swallowed without logging, and rows
                // already appended stay in place.
                if (gstr4annualupload.DataSource.OutSupply == null)
                {
                    gstr4annualupload.DataSource.OutSupply = new ObservableCollection<EvviTo.Core.GSTR4Annual.OutwardSupply>();
                    TotalRow = 10;
                }
                else
                {
                    TotalRow = (gstr4annualupload.DataSource.OutSupply.Count > 0 ? 5 : 10);
                }
                for (int i = 0; i < TotalRow; i++)
                {
                    EvviTo.Core.GSTR4Annual.OutwardSupply dr = new EvviTo.Core.GSTR4Annual.OutwardSupply();
                    dr.Gstr4AnnualId = gstr4annualupload.DataSource.Gstr4AnnualId;
                    gstr4annualupload.DataSource.OutSupply.Add(dr);
                }

                

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the data before anything else, even when the upload is then refused because the
        /// status shows filed or submitted. The sender must be a DropDownButtonAdv whose content is
        /// a CheckListBox. Otherwise the null dereference is caught and logged through
        /// ProgressPanel.
        /// </summary>
        private async void btnUploadGSTR4Annual_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR4AnnualData();

                SaveDataCompleted?.Invoke(sender, e);

                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("You can not upload data now because your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }
                var dropDownButton = sender as DropDownButtonAdv;
                CheckListBox checkDataToFetch = dropDownButton.Content as CheckListBox;
                if (checkDataToFetch.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }
                // Rebuilt on every attempt from the Content text of each checked item, so stale
                // selections from an earlier upload are not carried over.
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem list in checkDataToFetch.SelectedItems)
                {
                    lstUploadSchedules.Add(list.Content.ToString());
                }
                _DataSource = DataSource;
                // Declining at this prompt ends the handler after the first save, with no API
                // call.
                if (MessageBox.Show("Do you want to upload the data?. Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Saves a second time so that edits are stored before the API call.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4AnnualData();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // The call uses GstSession, which ApiUCBase_Loaded filled with FilingPeriod
                    // and FY. Its outcome text is shown whether it succeeds or not.
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod);


                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    await Task.Delay(50);
                    // When the upload fails, only the outcome text is shown. No status row is
                    // recorded and no further saves run.
                    if (txnResp.IsSuccess)
                    {
                        // The response object itself is passed as the event arguments, so handlers
                        // can cast e to TxnRespWithTransAndRefID to read the IDs.
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";


                        // Builds the status row for this upload under form name "GSTR4X". TransID
                        // is assigned twice, and the final value is GstSession.TxnID because that
                        // assignment comes last.
                        ReturnStatusModel objReturnStatus = new ReturnStatusModel();
                        objReturnStatus.ClientId = TaxPayerID;
                        objReturnStatus.GSTIN = GSTIN;
                        objReturnStatus.TransID = txnResp.TransactionID;
                        objReturnStatus.FilingPeriod = FilingPeriod;
                        objReturnStatus.FormName = "GSTR4X";
                        objReturnStatus.RefID = txnResp.ReferenceID;
                        objReturnStatus.TransID = GstSession.TxnID;
                        // The new row joins the in-memory list, and SaveReturnStatusData then
                        // replaces every stored row for this taxpayer with that whole list. If
                        // DataSourceReturnStatus is null, the row is dropped here.
                        DataSourceReturnStatus?.Add(objReturnStatus);
                        selectedTabIndex = 1;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4AnnualData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // Called directly rather than through a click, reusing the same sender and
                        // arguments, once both stores are saved.
                        btnCheckReturnStatus_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Not reached after the two early returns above. By then SaveGSTR4AnnualData has
            // already reset InProgress.
            InProgress = false;
        }

        private async Task ValidateData(bool ValidationFromUploadDropdown = false)
        {
            await Task.Delay(10);
        }

        /// <summary>
        /// Handles only the schedules named in lstSchedule. The exact, case-sensitive keys are
        /// "B2BOR", "B2BR", "B2BUR", "IMPS" and "OUTSUPPLY". Rows already flagged "U" are left as
        /// they are. Every other row has its error code, message and validation flags cleared, then
        /// gets "U" on success or "" on failure. For example, flags "U", "X", "" with IsSuccess
        /// false become "U", "", "". A failed upload therefore never un-marks a row that is already
        /// marked.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess, bool IsDataUploadedNow = false)
        {
            try
            {
                await Task.Delay(100);
                // B2BOR resets the most flags, including place of supply and CTIN. OutSupply
                // resets only the rate and taxable value flags.
                if (lstSchedule.Contains("B2BOR"))
                {
                    if (DataSource?.B2BOR != null)
                    {
                        foreach (var value in DataSource?.B2BOR)
                        {
                            if (value.ctlUploadFlag != "U")
                            {
                                value.ErrorCode = "";
                                value.ErrorMessage = "";
                                value.PlaceOfSupplyValidationFlag = 0;
                                value.CtinValidationFlag = 0;
                                value.TaxableValueValidationFlag = 0;
                                value.RateValidationFlag = 0;
                                value.IgstAmountValidationFlag = 0;
                                value.CgstAmountValidationFlag = 0;
                                value.SgstAmountValidationFlag = 0;
                                value.CessAmountValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    value.ctlUploadFlag = "";
                                }
                                else
                                {
                                    value.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }

                }
                if (lstSchedule.Contains("B2BR"))
                {
                    if (DataSource?.B2BR != null)
                    {
                        foreach (var value in DataSource?.B2BR)
                        {
                            if (value.ctlUploadFlag != "U")
                            {
                                value.ErrorCode = "";
                                value.ErrorMessage = "";
                                value.RateValidationFlag = 0;
                                value.IgstAmountValidationFlag = 0;
                                value.CgstAmountValidationFlag = 0;
                                value.SgstAmountValidationFlag = 0;
                                value.CessAmountValidationFlag = 0;
                                value.TaxableValueValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    value.ctlUploadFlag = "";
                                }
                                else
                                {
                                    value.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }

                }
                if (lstSchedule.Contains("B2BUR"))
                {
                    if (DataSource?.B2BUR != null)
                    {
                        foreach (var value in DataSource?.B2BUR)
                        {
                            if (value.ctlUploadFlag != "U")
                            {
                                value.ErrorCode = "";
                                value.ErrorMessage = "";
                                value.RateValidationFlag = 0;
                                value.IgstAmountValidationFlag = 0;
                                value.CgstAmountValidationFlag = 0;
                                value.SgstAmountValidationFlag = 0;
                                value.CessAmountValidationFlag = 0;
                                value.TaxableValueValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    value.ctlUploadFlag = "";
                                }
                                else
                                {
                                    value.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }

                }
                if (lstSchedule.Contains("IMPS"))
                {
                    if (DataSource?.Imps != null)
                    {
                        foreach (var value in DataSource?.Imps)
                        {
                            if (value.ctlUploadFlag != "U")
                            {
                                value.ErrorCode = "";
                                value.ErrorMessage = "";
                                value.RateValidationFlag = 0;
                                value.IgstAmountValidationFlag = 0;
                                value.CessAmountValidationFlag = 0;
                                value.TaxableValueValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    value.ctlUploadFlag = "";
                                }
                                else
                                {
                                    value.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }

                }
                
                
                if (lstSchedule.Contains("OUTSUPPLY"))
                {
                    if (DataSource?.OutSupply != null)
                    {
                        foreach (var value in DataSource?.OutSupply)
                        {
                            if (value.ctlUploadFlag != "U")
                            {
                                value.ErrorCode = "";
                                value.ErrorMessage = "";
                                value.RateValidationFlag = 0;
                                value.TaxableValueValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    value.ctlUploadFlag = "";
                                }
                                else
                                {
                                    value.ctlUploadFlag = "U";
                                }
                            }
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
        /// Clears ctlUploadFlag on every row of the named schedules, including rows marked "U", so
        /// a later SetUploadFlag handles them again. Error fields and validation flags are not
        /// touched. The keys compared exactly here are "B2BOR", "B2BR", "B2BUR", "IMPS" and
        /// "OutwardSupply".
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                if (lstSchedule.Contains("B2BOR"))
                {
                    if (DataSource?.B2BOR != null)
                    {
                        foreach (var value in DataSource?.B2BOR)
                        {
                            value.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BR"))
                {
                    if (DataSource?.B2BR != null)
                    {
                        foreach (var value in DataSource?.B2BR)
                        {
                            value.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BUR"))
                {
                    if (DataSource?.B2BUR != null)
                    {
                        foreach (var value in DataSource?.B2BUR)
                        {
                            value.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPS"))
                {
                    if (DataSource?.Imps != null)
                    {
                        foreach (var value in DataSource?.Imps)
                        {
                            value.ctlUploadFlag = "";
                        }
                    }
                }
                // This key is "OutwardSupply", while SetUploadFlag tests "OUTSUPPLY" for the same
                // collection, so the same list does not select OutSupply in both methods.
                if (lstSchedule.Contains("OutwardSupply"))
                {
                    if (DataSource?.OutSupply != null)
                    {
                        foreach (var value in DataSource?.OutSupply)
                        {
                            value.ctlUploadFlag = "";
                        }
                    }
                }
                            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        #endregion
    }
}
