/*
 * Drives the GSTR-4 annual screen's load, JSON-generation and upload-flag actions. Loading awaits
 * the data load and then the return-status load, raising begin and completed events around each.
 * Generating first saves the data, then gathers the checked schedule names into
 * lstGenerateSchedules and copies DataSource into _DataSource; GenerateGSTR4AnnualJson reads both,
 * fills one GSTR4AnnualJson per selected schedule, writes it to a user-chosen file and checks it
 * against the schema. The mark and unmark handlers refuse to run while ReturnStatus shows the
 * return as filed or submitted, change the upload flag for the chosen schedules, then save.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.JsonModels;
using System.Windows.Forms;
using static EvviTo.API.APITools;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic forGSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Requests the status of an earlier upload identified by RetStatus.RefID, using the form
        /// code "GSTR4X" and the GSTIN and FillingPeriod arguments. The result is a new
        /// ReturnStatusModel that copies the identity fields from RetStatus and adds the status
        /// code and remark from the reply.
        /// </summary>
        async public Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string FillingPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as success with an empty outcome. If an exception is caught below, the caller
            // gets IsSuccess false with a null RespObj.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel> { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // TransID is taken from the current session's transaction ID; RetStatus.TransID is
                // used only in the progress text.
                ResStatusModel.TransID = GstSession.TxnID;
                
                var txnResp = await SharedAPI.GetReturnStatusAsync<Gstr4AnnualReturnStatusJson>(ApiSession, "GSTR4X", GSTIN, FillingPeriod, RetStatus.RefID,LogUploadDownloadJson);
                var rsp = txnResp;

                // A missing reply or status gives an empty code. The code is then looked up in
                // SharedLists.StatusCodeList, and any name found is appended, so a code "ABC"
                // named "Done" becomes "ABC-Done". An unknown code stays bare.
                String ststusCode = rsp?.RespObj?.status_cd ?? "";
                var Status = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (Status != null) { ststusCode += "-" + Status; }
                ResStatusModel.StatusCode = ststusCode;
                // rsp is dereferenced here without a null check, so a null reply throws inside the
                // try and ends in the catch, which returns IsSuccess false.
                ResStatusModel.Remark = rsp.TxnOutcome;
                // Rows are flagged in the data source through MarkErrorInDataSource only when the
                // reply carries an error_report.
                if(rsp.RespObj!=null && rsp.RespObj.error_report!=null)
                {
                    MarkErrorInDataSource(rsp.RespObj);
                }

                
                // The call's success flag and outcome pass through unchanged, so the filled model
                // is returned even when IsSuccess is false.
                dbTxnResp.IsSuccess = rsp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = rsp.TxnOutcome;
                
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }
           
            return dbTxnResp;
        }
        
        /// <summary>
        /// Any exception stops the chain and is only logged. A failed data load therefore skips the
        /// status load, and its completed events are not raised.
        /// </summary>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);

                await LoadGSTR4AnnualData();
                
                LoadDataCompleted?.Invoke(this, null);

                LoadReturnStatusDataBegin.Invoke(this, null);

                await LoadReturnStatusData();
                
                LoadReturnStatusDataCompleted.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }


        // btn Adv (Drop Down) - Json Generate for Selected Schedules
        async private void btnGenerateGSTR4AnnualJSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Three license checks run before anything is saved, and any failure shows a
                // message and returns. The first blocks a session flagged as an existing license
                // user when LicenseVersion is false. The second asks
                // Shared.CheckFYLicenseAvailable whether LicenseYear covers FY. The third treats
                // an empty LicenseYear, or one containing "Demo", as an expired free license.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion) 
                {
                    MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Contoso Tax Software - 000-0000000",FY));
                    return;
                }
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Contoso Tax Software - 000-0000000", FY));
                    return;
                }
                if(!LicenseVersion) {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        MessageBox.Show("Your Free License Version Expired. Contact Contoso Tax Software. 000-0000000");
                        return;
                    }
                }
                MessageBoxResult mbr = MessageBox.Show("Do you want to Generate Json file for GSTR4Annual for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSRTR4Annual Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (mbr == MessageBoxResult.Yes)
                {
                    // The data is saved first, and schedule collection and generation start only
                    // after the save completes.
                    SaveDataBegin?.Invoke(sender, e);

                    await SaveGSTR4AnnualData();

                    SaveDataCompleted?.Invoke(sender, e);

                    // The list is rebuilt from the drop-down's checked items on every call. The
                    // item texts must match the literals tested in GenerateGSTR4AnnualJson, such
                    // as "B2BOR" or "IMPS", or they are silently ignored.
                    lstGenerateSchedules = new List<string>();
                    var items = ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems;

                    foreach (CheckListBoxItem item in items)
                    {
                        lstGenerateSchedules.Add(item.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // GenerateGSTR4AnnualJson reads _DataSource and lstGenerateSchedules, so both
                    // must be set before it is called.
                    _DataSource = DataSource;
                    await GenerateGSTR4AnnualJson();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // This line is reached after the Yes or No path and after a caught exception. The
            // early license returns leave from inside the try and skip it.
            InProgress = false;
        }


        /// <summary>
        /// Requires _DataSource and lstGenerateSchedules to be set. After a file is chosen, it
        /// fills the header fields, runs each selected schedule's assignment on a worker thread,
        /// serializes the result, writes the file and validates the JSON.
        /// </summary>
        async public Task GenerateGSTR4AnnualJson()
        {
            try
            {
                // filter files by extension  
                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.Filter = "GSRTR4Annual JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The default file name joins the GSTIN and the filing period with an underscore,
                // so GSTIN "X" and period "Y" give "X_Y".
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;

                DialogResult Result = SaveDialog.ShowDialog();

                // Cancel returns before any JSON object is built and only leaves a note in the
                // progress panel.
                if (Result == DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                GSTR4AnnualJson jGSTR4Annual = new GSTR4AnnualJson();
                StringBuilder strError = new StringBuilder();

                jGSTR4Annual.gstin = _DataSource.GSTIN;
                jGSTR4Annual.version = "4.0";
                jGSTR4Annual.isnil = _DataSource?.IsNil??"";
                jGSTR4Annual.isreset = _DataSource?.IsReset ?? "";
                // Turnover is cast to int, which drops any fraction; a missing data source or
                // turnover gives 0.
                jGSTR4Annual.agg_turnover = (int)(_DataSource?.AggregateTurnover ?? 0);
                // fp takes the control's FilingPeriod, while the default file name uses
                // _DataSource.FilingPeriod.
                jGSTR4Annual.fp = FilingPeriod;

                // Schedules are awaited one after another, so the assignments into jGSTR4Annual
                // never overlap. A schedule that throws is logged and its name is appended to
                // strError; failures in B2BR and IMPS, for example, give "B2BR, IMPS, ". The
                // remaining schedules still run and the file is still written.
                if (lstGenerateSchedules.Contains("B2BOR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BOR...";
                    try
                    {
                        await Task.Run(() => GSTR4AnnualTool.AssignB2BORtoJson(_DataSource, jGSTR4Annual));
                    }
                    catch (Exception ex) { Logger.Error(ex); strError.Append("B2BOR, "); }
                }

                if (lstGenerateSchedules.Contains("B2BR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BR...";
                    try
                    {
                        await Task.Run(() => GSTR4AnnualTool.AssignB2BRtoJson(_DataSource, jGSTR4Annual));
                    }
                    catch (Exception ex) { Logger.Error(ex); strError.Append("B2BR, "); }
                }
                
                if (lstGenerateSchedules.Contains("B2BUR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BUR...";
                    try
                    {
                        await Task.Run(() => GSTR4AnnualTool.AssignB2BURtoJson(_DataSource, jGSTR4Annual));
                    }
                    catch (Exception ex) { Logger.Error(ex); strError.Append("B2BUR, "); }
                }

                if (lstGenerateSchedules.Contains("IMPS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for IMPS...";
                    try
                    {
                        await Task.Run(() => GSTR4AnnualTool.AssignIMPStoJson(_DataSource, jGSTR4Annual));
                    }
                    catch (Exception ex) { Logger.Error(ex); strError.Append("IMPS, "); }
                }
               
                if (lstGenerateSchedules.Contains("OUTSUPPLY"))
                {
                    ProgressPanel.progressText = "Checking and Generating for OUTSUPPLY...";
                    try
                    {
                        await Task.Run(() => GSTR4AnnualTool.AssignOutSupplytoJson(_DataSource, jGSTR4Annual));
                    }
                    catch (Exception ex) { Logger.Error(ex); strError.Append("OUTSUPPLY, "); }
                }
                
                string jsonData;

                // The JSON is serialized indented, with the shared settings from
                // APITools.jsonSettingsWithDoubleConverter.
                jsonData = JsonConvert.SerializeObject(jGSTR4Annual, Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);


                int fsReturn = 1;

                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR4_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR4_Json");
                }
                // The file is written to the path chosen in the dialog, and an existing file there
                // is overwritten.
                File.WriteAllText(SaveDialog.FileName, jsonData);

                // fsReturn is 1 at this point, so the choice of message rests only on whether
                // strError is empty. A non-empty strError lists the failed schedules.
                if (fsReturn > 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-4 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "GSTR-4 Json Generated Successfully except for schedule " + strError.ToString();
                }
                // Validation runs after the file is written, so an invalid file stays on disk.
                // Earlier schema errors are cleared first, and new ones are bound to the ErrorList
                // grid only when the validator returns a list.
                var rsp = Shared.ValidateJson("GSTR4Annual", jsonData);

                if (SchemaErrorList != null) { SchemaErrorList.Clear(); }
                if (!rsp.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-4Annual. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");
                    if (rsp.ErrorList != null)
                    {
                        this.SchemaErrorList = rsp.ErrorList;

                        this.ErrorList.ItemsSource = this.SchemaErrorList;
                    }
                }
                else
                {
                    // GenerateJsonCompleted is raised only when the JSON passes schema validation.
                    GenerateJsonCompleted?.Invoke(this, new EventArgs());
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Refused while ReturnStatus contains "Return Filed" or "Submitted"; a null status lets
        /// the action proceed. After Yes, SetUploadFlag is awaited with the checked schedule names
        /// before the data is saved, so the saved data includes the new flags.
        /// </summary>
        async private void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {

                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }


                lstMarkAsUploadedSchedules = new List<string>();
                var items = ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems;

                foreach (CheckListBoxItem item in items)
                {
                    lstMarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                MessageBoxResult mbr = MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (mbr == MessageBoxResult.Yes)
                {
                    await SetUploadFlag(lstMarkAsUploadedSchedules, true, false);

                    SaveDataBegin?.Invoke(sender, e);

                    await SaveGSTR4AnnualData();

                    SaveDataCompleted?.Invoke(sender, e);
                }

                // These lines run after the prompt whichever answer was given. InProgress is set
                // back to false straight after the try block.
                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        /// <summary>
        /// Uses the same status guard and schedule collection as the mark handler, but clears the
        /// flag through UnmarkUploadFlag before saving.
        /// </summary>
        async private void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                lstUnmarkAsUploadedSchedules = new List<string>();
                var items = ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems;

                foreach (CheckListBoxItem item in items)
                {
                    lstUnmarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                MessageBoxResult mbr = MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (mbr == MessageBoxResult.Yes)
                {
                    // UnmarkUploadFlag is called without await, and the save begins once it
                    // returns.
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);

                    SaveDataBegin?.Invoke(sender, e);

                    await SaveGSTR4AnnualData();

                    SaveDataCompleted?.Invoke(sender, e);
                }

                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }
    }
}
