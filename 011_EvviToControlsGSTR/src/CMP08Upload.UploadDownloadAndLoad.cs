/*
 * Handles the CMP08 form's upload, download and local load for one taxpayer and filing period,
 * along with the grid context-menu and keyboard actions. Upload saves the form through the
 * control's database context and turns DataSource into a CMP08Json. It checks that JSON against
 * the CMP08 schema before sending it, then records a return-status row and saves again. Download
 * fetches the return, maps it into a new CMP08 record stored under the "Download Data" view mode,
 * and makes that record the DataSource. The handlers share InProgress, ProgressPanel and
 * DataSource, and download and load also raise blnFormLoad while DataSource is replaced, then
 * recalculate totals.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Data.Extensions;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using EvviTo.Controls.GSTR.Tools;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    public partial class CMP08Upload : ApiUCBase
    {
        /// <summary>
        /// Upload Data 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a licence for FY, or when the status contains "Return Filed", the
                // handler returns before any save or API call, and before InProgress is set.
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false) return;
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // SaveDataBegin and SaveDataCompleted bracket every SaveCMP08Data call, so
                    // subscribers get the same start and end notices as for an ordinary save.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveCMP08Data();   // Save Form locally before uploading it
                    SaveDataCompleted?.Invoke(sender, e);

                    // apiLastAction is cleared so an older outcome is not shown during the
                    // request; it is then set to TxnOutcome whether the upload succeeds or fails.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    var txnResp = await UplaodDataAsync(GstSession, FilingPeriod);

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    // A portal warning is shown even when the upload succeeded, before the success
                    // branch runs.
                    if (!string.IsNullOrEmpty(txnResp.WarningMsg))
                    {
                        MessageBox.Show(txnResp.WarningMsg, "EvviTo API - Warning from Portal", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    await Task.Delay(50);
                    // Only success changes state: ReturnStatus becomes "Data Uploaded", which does
                    // not contain "Return Filed", so the upload and download guards still let the
                    // user act again.
                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";

                        // The status row is keyed by TaxPayerID, GSTIN, FilingPeriod and form name
                        // CMP08 and carries the portal reference; TransID ends up as
                        // GstSession.TxnID because the later assignment replaces the value taken
                        // from the response.
                        var retstatusdata = new ReturnStatusModel();
                        retstatusdata.ClientId = TaxPayerID;
                        retstatusdata.GSTIN = GSTIN;
                        retstatusdata.TransID = txnResp.TransactionID;
                        retstatusdata.FilingPeriod = FilingPeriod;
                        retstatusdata.FormName = "CMP08";
                        retstatusdata.RefID = txnResp.ReferenceID;
                        retstatusdata.TransID = GstSession.TxnID;
                        // The status row is added to the list, when there is one, before it is
                        // saved, so SaveReturnStatusData persists the new reference.
                        DataSourceReturnStatus?.Add(retstatusdata);
                        selectedTabIndex = 1;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveCMP08Data();  // Save Form locally again after update the reference number
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged to the progress panel and execution falls through to the
                // reset below, so an error does not leave the busy flag on.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Download Data 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            // This status check runs before the try, and the licence check returns before
            // InProgress is set, so neither early exit leaves the busy flag on.
            if (ReturnStatus?.Contains("Return Filed") == true)
            {
                MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                return;
            }
            try
            {
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false) return;
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                // The downloaded record is only built in memory here; nothing is written to the
                // database until the success branch below.
                var txnResp = await GetCMP08FullDataAsync(GstSession, GSTIN, FilingPeriod,false);

                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess)
                {
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    selectedTabIndex = 4;
                    if (txnResp.RespObj != null)
                    {
                        // Only one downloaded copy per client and period is kept: any existing
                        // "Download Data" row is removed and the new object is attached as Added,
                        // so the next SaveCMP08Data deletes the old row and inserts the new one
                        // together.
                        var FormData = DatabaseContext.dbCMP08.Where(x => x.ClientId == TaxPayerID &&
                                                    x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (FormData != null)
                        {
                            DatabaseContext.dbCMP08.Remove(FormData);
                        }
                        // blnFormLoad stays true while DataSource is replaced and saved; it is
                        // reset after the try, followed by a totals recalculation, on success and
                        // failure alike.
                        blnFormLoad = true;
                        DataSource = txnResp.RespObj;
                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                        SaveDataBegin?.Invoke(this, null);
                        await SaveCMP08Data();

                        SaveDataCompleted?.Invoke(this, null);
                        LoadDatasourceDependentObject(txnResp.RespObj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, without progress-panel text, and the flag and
                // totals reset below still run.
                Logger.Error(ex);
            }
            blnFormLoad = false;
            CallAllTotalEvent();
            InProgress = false;
        }

        #region Data Access Methods ---------------------------
        /// <summary>
        /// Upload and get transaction data.
        /// </summary>
        /// <param name="ApiSesssion"></param>
        /// <param name="ReturnPeriod"></param>
        /// <returns></returns>
        public async virtual Task<TxnRespWithTransAndRefID> UplaodDataAsync(API.APISession ApiSesssion, string ReturnPeriod)
        {
            // The JSON takes gstin from the control, ret_period from the ReturnPeriod argument,
            // isnil from the form, and the table details from DataSource through CMP08Tool.
            CMP08Json cmp08Json = new CMP08Json();
            try
            {
                cmp08Json.gstin = GSTIN;
                cmp08Json.ret_period = ReturnPeriod;
                // Any failure while filling the JSON is logged and the upload stops, so a partly
                // filled object is never validated or sent.
                cmp08Json.isnil = DataSource.IsNil;
                CMP08Tool.AssignDetailstoJson(DataSource, cmp08Json);
            } catch (Exception ex) { Logger.APIError(ex, ProgressPanel); return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message }; }

            // The object is serialized indented with APITools.jsonSettings and the text is
            // validated against the "CMP08" schema; the cmp08Json object itself, not this string,
            // is what gets sent later.
            string jsonstring = JsonConvert.SerializeObject(cmp08Json, Formatting.Indented, APITools.jsonSettings);
            ProgressPanel.progressText = "Validation Json with Schema...";
            JSonValidatorResponse jSonValidatorResponse = Shared.ValidateJson("CMP08", jsonstring);
            // Errors from an earlier attempt are cleared before the new result is applied, so a
            // valid upload leaves the list empty.
            if (SchemaErrorList != null) { SchemaErrorList.Clear(); }
            if (jSonValidatorResponse.Valid == false)
            {
                // When JSON logging is on, the rejected text is written to a CMP08_Json folder
                // under the application base directory, named from GSTIN, FilingPeriod and a
                // ddMMyyyy_hhmmss timestamp; the folder is created on first use.
                if (this.LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "CMP08_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "CMP08_Json");
                    }
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "CMP08_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonstring);
                }
                // The validation tab and error grid are shown only when the validator returns an
                // error list, but a failed response is returned either way, so an invalid payload
                // is never sent.
                if (jSonValidatorResponse.ErrorList != null)
                {
                    ValidationTab = Visibility.Visible;
                    SchemaErrorList = jSonValidatorResponse.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            else { ValidationTab = Visibility.Hidden; }
            // Only a schema-valid payload reaches the API; it is sent with the control's
            // GstSession and FilingPeriod rather than the ApiSesssion and ReturnPeriod arguments,
            // and the API's response goes straight back to the caller.
            ; ProgressPanel.progressText = "Communicating with server...";
            return await API.CMP08API.SaveCMP08Async(GstSession, FilingPeriod, cmp08Json, LogUploadDownloadJson);
        }
        /// <summary>
        /// Download Data from server.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="GSTIN"></param>
        /// <returns></returns>
        public async Task<TxnRespWithObj<CMP08>> GetCMP08FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, bool blnAuto)
        {
            // The response starts as a failure with empty outcome text, so an exception, which is
            // only logged, returns IsSuccess false with no RespObj.
            TxnRespWithObj<CMP08> allTxnResp = new TxnRespWithObj<CMP08>() { IsSuccess = false, TxnOutcome = "" };
            try
            {
                // The new record is given the period, GSTIN and TaxPayerID keys before the portal
                // data is mapped into it.
                CMP08 dsGetCMP08 = new CMP08();

                dsGetCMP08.FilingPeriod = ReturnPeriod;
                dsGetCMP08.GSTIN = GSTIN;
                dsGetCMP08.ClientId = TaxPayerID;
                dsGetCMP08.ViewMode = "DownLoad Data";


                ProgressPanel.progressText = "Requesting OUt Supply Details Data...";
                var txnResp = await API.CMP08API.GetCMP08DataScheduleAsync(ApiSession, " Get CMP08 Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);

                // On success CMP08Tool fills dsGetCMP08 from the response object, which then
                // becomes RespObj; on failure the portal's outcome text is passed through.
                if (txnResp.IsSuccess)
                {
                    CMP08Tool.ExtractDetailFromJson(txnResp.RespObj, dsGetCMP08);

                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetCMP08;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }

                else
                {
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
            }

            catch (Exception ex) { Logger.APIError(ex, ProgressPanel); }

            return allTxnResp;
        }
        #endregion

        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Validating any row in a schedule grid marks the form as changed.
            IsFormDataChanged = true;
        }
        #region Grid Events
        /// <summary>
        /// Delete selected row from the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is reached through the menu item's ContextMenu and its PlacementTarget;
                // any other placement makes a cast throw, and the exception is logged.
                SfDataGrid grd = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                dynamic lstel = grd.ItemsSource;
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // SelectedItems is copied with ToList so the loop does not enumerate a
                    // collection it changes. Rows with Id above zero are marked Deleted in the
                    // context and removed from the database on the next save; rows with Id zero or
                    // less only leave the list.
                    foreach (var row in grd.SelectedItems.ToList())
                    {
                        dynamic obje = row;
                        bool addstate = false;
                        if (obje.Id > 0) { addstate = true; }
                        if (addstate) { DatabaseContext.Entry(row).State = System.Data.Entity.EntityState.Deleted; }
                        lstel.Remove(obje);
                    }

                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// This method is to Print the sheet in the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The settings fit all columns onto one landscape page with stacked headers before
                // the preview opens; they are applied on every click and remain on the grid.
                SfDataGrid grd = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                grd.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                grd.PrintSettings.AllowPrintByDrawing = true;
                grd.PrintSettings.AllowPrintStyles = true;
                grd.PrintSettings.CanPrintStackedHeaders = true;
                grd.PrintSettings.PrintPageOrientation = Syncfusion.UI.Xaml.Grid.PrintOrientation.Landscape;
                grd.PrintSettings.PrintScaleOption = Syncfusion.UI.Xaml.Grid.PrintScaleOptions.FitAllColumnsonOnePage;
                grd.PrintSettings.PrintPageFooterHeight = 0.5;
                grd.PrintSettings.PrintPageMargin = new Thickness(0.25);
                grd.PrintSettings.PrintPageHeaderHeight = 30;
                grd.ShowPrintPreview();
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
        /// <summary>
        /// This method is to Export the sheet in the data grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // SharedMethod receives the same sender and event args and resolves the grid
                // itself; any exception is logged.
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// This method is to Export the sheet in the data grid.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // One new item of the current row's type is appended to the end of the list per
                // line break in the clipboard text, so the grid has rows to take the pasted lines:
                // "a\nb\n" splits into three pieces and adds two rows, while "a\nb" adds one. With
                // no current item, GetType throws and the exception is logged.
                int lstrowcnt = Regex.Split(Clipboard.GetText(), "\\n").Count() - 1;
                SfDataGrid grd = (SfDataGrid)sender;
                dynamic lstel = grd.ItemsSource;
                Type type1 = grd.CurrentItem.GetType();
                for (int i = 0; i < lstrowcnt; i++)
                {
                    var obje = Activator.CreateInstance(type1);
                    lstel.Add(obje);
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                // Delete clears only the current cell, setting its mapped property to null when it
                // holds a value; the row stays in the list.
                if (e.Key == Key.Delete)
                {
                    SfDataGrid grd = (SfDataGrid)sender;
                    // The row is the grid's current item, the row of the current cell, so
                    // filtering and selection do not change which record is cleared.
                    var rec = grd.CurrentItem;
                    if (grd.View.GetPropertyAccessProvider().GetValue(rec, grd.CurrentColumn.MappingName) != null)
                    {
                        string strgrdcol = grd.CurrentColumn.MappingName;
                        grd.View.GetItemProperties().SetValue(rec, null, strgrdcol);

                    }
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        #endregion

        #region Database access Methods
        public async void LoadCMP08Data()
        {
            try
            {
                blnFormLoad = true;
                // Loading needs a database context, a filing period and a view mode; without any
                // one of them nothing is loaded.
                if (DatabaseContext == null || (string.IsNullOrEmpty(FilingPeriod) == true) || (string.IsNullOrEmpty(ViewMode) == true)) { return; }
                Logger.Debug("Entered LoadCMP08Data");
                ProgressPanel.progressText = "Loading...";
                InProgress = true;
                if (!string.IsNullOrEmpty(FY))
                {
                    // The first four characters of FY are parsed as an integer, and && binds
                    // tighter than ||. Above 2026 the 3.1(a) and 3.1(b) rows are shown; at 2026
                    // they are shown only for FilingPeriod "122026" or "032027"; lower values hide
                    // them. For example, an FY starting "2026" with period "092026" takes the else
                    // branch. An FY shorter than four characters throws, and the exception is
                    // logged.
                    if (Convert.ToInt32(FY.Substring(0, 4)) > 2026 || Convert.ToInt32(FY.Substring(0, 4)) == 2026 && (FilingPeriod == "122026" || FilingPeriod == "032027"))
                    {
                        txtTable3_1Desc.Text = "Outward supplies of Goods (including exempt supplies)";
                        txtTable3_1a.Visibility = Visibility.Visible;
                        txtTable3_1aDesc.Visibility = Visibility.Visible;
                        txtTable3_1aTaxableValue.Visibility = Visibility.Visible;
                        txtTable3_1aCgst.Visibility = Visibility.Visible;
                        txtTable3_1aSgst.Visibility = Visibility.Visible;
                        txtTable3_1b.Visibility = Visibility.Visible;
                        txtTable3_1bDesc.Visibility = Visibility.Visible;
                        txtTable3_1bTaxableValue.Visibility = Visibility.Visible;
                        txtTable3_2Desc.Text = "Tax payable (1+1(a)+2)";
                    }
                    else
                    {
                        txtTable3_1Desc.Text = "Outward Supplies (including exempt supplies)";
                        txtTable3_1a.Visibility = Visibility.Collapsed;
                        txtTable3_1aDesc.Visibility = Visibility.Collapsed;
                        txtTable3_1aTaxableValue.Visibility = Visibility.Collapsed;
                        txtTable3_1aCgst.Visibility = Visibility.Collapsed;
                        txtTable3_1aSgst.Visibility = Visibility.Collapsed;
                        txtTable3_1b.Visibility = Visibility.Collapsed;
                        txtTable3_1bDesc.Visibility = Visibility.Collapsed;
                        txtTable3_1bTaxableValue.Visibility = Visibility.Collapsed;
                        txtTable3_2Desc.Text = "Tax payable (1+2)";
                    }
                }
                else
                {
                    // With no FY the form uses the same layout as the else branch above.
                    txtTable3_1Desc.Text = "Outward Supplies (including exempt supplies)";
                    txtTable3_1a.Visibility = Visibility.Collapsed;
                    txtTable3_1aDesc.Visibility = Visibility.Collapsed;
                    txtTable3_1aTaxableValue.Visibility = Visibility.Collapsed;
                    txtTable3_1aCgst.Visibility = Visibility.Collapsed;
                    txtTable3_1aSgst.Visibility = Visibility.Collapsed;
                    txtTable3_1b.Visibility = Visibility.Collapsed;
                    txtTable3_1bDesc.Visibility = Visibility.Collapsed;
                    txtTable3_1bTaxableValue.Visibility = Visibility.Collapsed;
                    txtTable3_2Desc.Text = "Tax payable (1+2)";
                }
                // FirstOrDefault takes the first record matching client, period and view mode.
                // When none exists, an empty record with those keys is created and saved at once,
                // so Cmp08Id is filled before the form binds to it.
                var ds = DatabaseContext.dbCMP08.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
                if (ds != null) { CMP08ID = ds.Cmp08Id; ProgressPanel.dbLastAction = "CMP08 Loaded for " + FilingPeriod; }
                else
                {
                    ds = DatabaseContext.dbCMP08.Create();
                    ds.ClientId = TaxPayerID; ds.FilingPeriod = FilingPeriod; ds.GSTIN = GSTIN;
                    ds.ViewMode = ViewMode;
                    DatabaseContext.dbCMP08.Add(ds);
                    await DatabaseContext.SaveChangesAsync();
                    CMP08ID = ds.Cmp08Id;
                }

                // GSTIN is refreshed from the control even on an existing record, and dependent
                // objects are loaded from ds before it becomes DataSource; LoadReturnAckNo is
                // raised last with a null sender and null args.
                ds.GSTIN = GSTIN;
                LoadDatasourceDependentObject(ds);
                DataSource = ds;
                LoadReturnAckNo?.Invoke(null, null);
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // After a normal load or a logged exception, the busy and load flags are reset and all
            // totals are recalculated from the loaded data.
            InProgress = false;
            blnFormLoad = false;
            CallAllTotalEvent();
        }
        #endregion
    }
}
