/*
 * Runs the GSTR2X upload screen of a partial user control. It loads data and return status, builds
 * a portal upload JSON file, and sets or clears the software upload flag on chosen schedules.
 * Button handlers first check licence or return status and ask a Yes/No question, then save the
 * grid through SaveGSTR2XData and hand off to the worker methods. GenerateGSTR2XJson reads the
 * _DataSource field, so a caller must set that field before it runs, as the generate handler does.
 * The status query fills one ReturnStatusModel row and marks any portal error report back into the
 * data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR {
  public partial class GSTR2XUpload : ApiUCBase {

    /// <summary>
    /// Builds a status row for one filing from RetStatus, then asks the portal for its current
    /// status. Exceptions are logged and returned as IsSuccess false with the exception message as
    /// TxnOutcome.
    /// </summary>
    public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string FillingPeriod, ReturnStatusModel RetStatus) {
      // Starts as success with an empty outcome; the portal result or the catch block overwrites
      // both fields.
      TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
      try {
        ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
        ReturnStatusModel ResStatusModel = new ReturnStatusModel();
        ResStatusModel.ClientId = TaxPayerID;
        ResStatusModel.GSTIN = RetStatus.GSTIN;
        ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
        ResStatusModel.FormName = RetStatus.FormName;
        ResStatusModel.RefID = RetStatus.RefID;
        ResStatusModel.TransID = GstSession.TxnID;
        // The query uses the RefID of the given row; a null response or null RespObj leaves the
        // status code empty below.
        TxnRespWithObj<Gstr2XReturnStatusJson> statusResp = await SharedAPI.GetReturnStatusAsync<Gstr2XReturnStatusJson>(ApiSession, "GSTR2X", GSTIN, FillingPeriod, RetStatus.RefID, LogUploadDownloadJson);
        string statusCode = statusResp?.RespObj?.status_cd ?? "";
        // If the portal returns code A and StatusCodeList has an entry with Code A and Name B,
        // StatusCode becomes "A-B"; an unlisted code stays bare, and a missing code stays an empty
        // string.
        string statusName = SharedLists.StatusCodeList.Where(x => x.Code == statusCode).Select(x => x.Name).FirstOrDefault();
        if (statusName != null) {
          statusCode = statusCode + "-" + statusName;
        }
        ResStatusModel.StatusCode = statusCode;
        ResStatusModel.Remark = statusResp.TxnOutcome;
        // Rows are flagged through MarkErrorInDataSource only when the portal sends an error
        // report, so a clean response leaves the data source as it was.
        if (statusResp.RespObj != null && statusResp.RespObj.error_report != null) {
          MarkErrorInDataSource(statusResp.RespObj);
        }
        dbTxnResp.IsSuccess = statusResp.IsSuccess;
        dbTxnResp.RespObj = ResStatusModel;
        dbTxnResp.TxnOutcome = statusResp.TxnOutcome;
      } catch (Exception exp) {
        Logger.APIError(exp, ProgressPanel);
        dbTxnResp.IsSuccess = false;
        dbTxnResp.TxnOutcome = exp.Message;
      }
      return dbTxnResp;
    }

    /// <summary>
    /// Loads grid data first, then return status, each wrapped in its begin and completed events so
    /// listeners can track progress; any exception stops the chain and is only logged.
    /// </summary>
    private async void btnLoad_Click(object sender, RoutedEventArgs e) {
      try {
        LoadDataBegin?.Invoke(this, null);
        await LoadGSTR2XData();
        LoadDataCompleted?.Invoke(this, null);

        LoadReturnStatusDataBegin(this, null);
        await LoadReturnStatusData();
        LoadReturnStatusDataCompleted(this, null);
      } catch (Exception exp) {
        Logger.Error(exp);
      }
    }

    private async void btnGenerateGSTR2XJSon_DropDownClosed(object sender, RoutedEventArgs e) {
      try {
        // Comparing with true treats a null session as not an existing licence holder; an existing
        // holder without a current licence gets the renewal message, while others are blocked only
        // when LicenseYear is empty or contains "Demo".
        if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false) {
          MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Bluefield Tax Software Co. - 555-0100", FY));
          return;
        } else if (LicenseVersion == false) {
          if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo")) {
            MessageBox.Show("Your Free License Version Expired. Contact Bluefield Tax Software Co. 555-0100");
            return;
          }
        }
        // Only on Yes is the grid saved first, so the generated file reflects the current edits.
        if (MessageBox.Show("Do you want to Generate Json file for GSTR2X for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR2X Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
          SaveDataBegin?.Invoke(sender, e);
          await SaveGSTR2XData();
          SaveDataCompleted?.Invoke(sender, e);
          ProgressPanel.apiLastAction = "";
          InProgress = true;
          // GenerateGSTR2XJson reads _DataSource rather than DataSource, so this copy must be made
          // before it runs.
          _DataSource = DataSource;
          await GenerateGSTR2XJson();
        }
      } catch (Exception exp) {
        Logger.DBError(exp, ProgressPanel);
      }
      // Reached after success, a cancelled prompt or a logged error alike, so the progress state
      // is always reset.
      InProgress = false;
    }


    public async Task GenerateGSTR2XJson() {
      try {

        // The default file name is GSTIN_FilingPeriod; cancelling returns before any JSON is built
        // and only sets the last-action text.
        System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
        SaveDialog.Filter = "GSTR2X JSon Files (*.json)|*.json";
        SaveDialog.FilterIndex = 1;
        SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
        if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {
          ProgressPanel.apiLastAction = "File Generation Cancel";
          return;
        }

        GSTR2XJson jGSTR2X = new GSTR2XJson();
        StringBuilder strError = new StringBuilder();

        jGSTR2X.gstin = _DataSource.GSTIN;
        jGSTR2X.req_time = _DataSource?.RequestTime ?? "";
        // The filing period comes from the control's FilingPeriod property, not from _DataSource.
        jGSTR2X.fp = FilingPeriod;

        ProgressPanel.progressText = "Checking and Generating for TDS...";
        // Each schedule is filled on a worker thread inside its own try, so a failing schedule is
        // logged and its name appended while later schedules still run; the file is written with
        // whatever was assigned.
        try {
          await Task.Run(() => GSTR2XTool.AssignTDStoJson(_DataSource, jGSTR2X));
        } catch (Exception exp) {
          Logger.Error(exp);
          strError.Append("TDS, ");
        }
        ProgressPanel.progressText = "Checking and Generating for TDSA...";
        try {
          await Task.Run(() => GSTR2XTool.AssignTDSAtoJson(_DataSource, jGSTR2X));
        } catch (Exception exp) {
          Logger.Error(exp);
          strError.Append("TDSA, ");
        }
        ProgressPanel.progressText = "Checking and Generating for TCS...";
        try {
          await Task.Run(() => GSTR2XTool.AssignTCStoJson(_DataSource, jGSTR2X));
        } catch (Exception exp) {
          Logger.Error(exp);
          strError.Append("TCS, ");
        }
        ProgressPanel.progressText = "Checking and Generating for TCSA...";
        try {
          await Task.Run(() => GSTR2XTool.AssignTCSAtoJson(_DataSource, jGSTR2X));
        } catch (Exception exp) {
          Logger.Error(exp);
          strError.Append("TCSA, ");
        }
        string jsonData = JsonConvert.SerializeObject(jGSTR2X, Formatting.Indented, APITools.jsonSettings);

        int iResult = 1;

        if (System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR2X_Json") == false) {
          System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR2X_Json");
        }
        // Writes to the path chosen in the dialog, replacing any existing file there.
        System.IO.File.WriteAllText(SaveDialog.FileName, jsonData);



        // If TDS and TCSA throw, strError holds "TDS, TCSA, " and the last action reads "...except
        // for schedule TDS, TCSA, ".
        if (iResult != 0 && strError.ToString() == "") {
          ProgressPanel.apiLastAction = "GSTR-2X Json Generated Successfully";
        } else {
          ProgressPanel.apiLastAction = "GSTR-2X Json Generated Successfully except for schedule " + strError.ToString();
        }

        // Schema validation runs after the file is written, so an invalid result still leaves the
        // file on disk; earlier errors are cleared first so the list shows only this run.
        var v = Shared.ValidateJson("GSTR2X", jsonData);
        if (SchemaErrorList != null) {
          SchemaErrorList.Clear();
        }
        if (!v.Valid) {
          MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-2X. Check Schema Validation Error Tab");
          if (v.ErrorList != null) {
            SchemaErrorList = v.ErrorList;
            ErrorList.ItemsSource = SchemaErrorList;
            // Switches the view to the tab at index 7, where the schema errors are bound.
            selectedTabIndex = 7;
          }
        } else {
          MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
        }
      } catch (Exception exp) {
        Logger.DBError(exp, ProgressPanel);
      }
    }

    private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e) {
      try {
        // Flag changes are refused once the return status text contains "Return Filed" or
        // "Submitted".
        if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true) {
          MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
          return;
        }
        lstMarkAsUploadedSchedules = new List<string>();
        // Schedule names come from the checked items of the dropdown's CheckListBox; the list is
        // rebuilt on every close, so earlier selections do not carry over.
        foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem chkitem in ((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems) {
          lstMarkAsUploadedSchedules.Add(chkitem.Content.ToString());
        }
        if (MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
          // The flag is set in memory and lasts only once SaveGSTR2XData has saved it; answering
          // No changes nothing.
          await SetUploadFlag(lstMarkAsUploadedSchedules, true, false);
          SaveDataBegin?.Invoke(sender, e);
          await SaveGSTR2XData();
          SaveDataCompleted?.Invoke(sender, e);
        }
        ProgressPanel.apiLastAction = "";
        InProgress = true;
      } catch (Exception exp) {
        Logger.DBError(exp, ProgressPanel);
      }
      InProgress = false;
    }

    private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e) {
      try {
        if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true) {
          MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
          return;
        }
        lstUnmarkAsUploadedSchedules = new List<string>();
        foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem chkitem in ((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems) {
          lstUnmarkAsUploadedSchedules.Add(chkitem.Content.ToString());
        }
        if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
          // Clears the flag for the chosen schedules, then saves in the same order as the mark
          // handler.
          UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);
          SaveDataBegin?.Invoke(sender, e);
          await SaveGSTR2XData();
          SaveDataCompleted?.Invoke(sender, e);
        }
        ProgressPanel.apiLastAction = "";
        InProgress = true;
      } catch (Exception exp) {
        Logger.DBError(exp, ProgressPanel);
      }
      InProgress = false;
    }
  }
}
