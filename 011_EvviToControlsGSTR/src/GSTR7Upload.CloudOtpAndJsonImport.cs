/*
 * Polls a cloud service for an OTP forwarded by email, and imports a GSTR-7 JSON file for the open
 * taxpayer and period. CheckForOTPonCloud runs one query per call and counts attempts. It stops
 * the timOTP timer once a six-character OTP is held, either from the reply or already in EVCOTP,
 * and otherwise reports the reply's error code and message. The import handler checks the file's
 * GSTIN and period against the open return and builds a new GSTR7 record from the file's TDS and
 * TDSA sections. It then replaces any stored record for the same client, period and view mode, and
 * saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using System.Data.Entity;
using System.IO;
using System.Dynamic;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = $"Querying for Forwarded OTP for TxnID {EvcOTPTxnID}...";
            ProgressPanel.inProgress = true;
            InProgress = true;
            // The counter goes up before the request, so the first failure message reports attempt
            // 1.
            FetchOTPAttempt++;
            string ResponseJson;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                ResponseJson = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ResponseJson = null;
            }
            // Either a reply of exactly six characters or an EVCOTP that already holds six
            // characters counts as success, so a longer reply such as error JSON goes to the else
            // branch.
            if ((!string.IsNullOrEmpty(ResponseJson) && ResponseJson.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                // EVCOTP is overwritten only when the reply itself is the OTP, so an OTP already
                // held is kept when the reply is empty.
                if (!string.IsNullOrEmpty(ResponseJson) && ResponseJson.Length == 6)
                    EVCOTP = ResponseJson;
            }
            else
            {
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(ResponseJson))
                {
                    RespErrPl ErrorDetails = null;
                    try
                    {
                        // A reply that is not valid error JSON is logged and leaves ErrorDetails
                        // null, so the message shows the attempt number followed by a bare ":".
                        ErrorDetails = JsonConvert.DeserializeObject<RespErrPl>(ResponseJson);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    // For example, the third failed attempt shows "Fetch OTP from eMail attempt:
                    // 3", a newline, then error_cd:message.
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt + Environment.NewLine +
                    ErrorDetails?.error?.error_cd + ":" + ErrorDetails?.error?.message;
                }
                else
                {
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }
            ProgressPanel.inProgress = false;
            InProgress = false;
        }

        #region ImportJson
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null status passes this check, because the null-conditional comparisons give
                // false.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus??"");
                    return;
                }
                // These section keys are passed to SetUploadFlag if the user confirms that the
                // file is already on the portal.
                List<string> lstImportJsonUloadFlag = new List<string> { "TDS", "TDSA" };
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "Json File(*.json) | *.json";
                ofd.Title = "Select GSTR-1 Json File For Import";
                if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    GSTR7Json resultJson = JsonConvert.DeserializeObject<GSTR7Json>(System.IO.File.ReadAllText(ofd.FileName), APITools.jsonSettings);
                    // A null result or a missing gstin is compared as an empty string. Any
                    // mismatch ends the import before stored data is touched.
                    if ((resultJson?.gstin ?? "") != GSTIN)
                    {
                        MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                        return;
                    }

                    if ((resultJson?.fp ?? "") != FilingPeriod)
                    {
                        MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                        return;
                    }

                    if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        return;
                    }

                    // The new record takes its keys from the open return, so it replaces the
                    // matching stored record.
                    GSTR7 dsGetGstr7 = new GSTR7();
                    dsGetGstr7.FilingPeriod = FilingPeriod;
                    dsGetGstr7.GSTIN = GSTIN;
                    dsGetGstr7.ViewMode = ViewMode;
                    dsGetGstr7.ClientId = TaxPayerID;

                    if (resultJson != null)
                    {
                        // Both sections are extracted into the same object.
                        GSTR7Tools.ExtractTDSDetailsFromJSon(resultJson, dsGetGstr7);
                        GSTR7Tools.ExtractTDSADetailsFromJSon(resultJson, dsGetGstr7);
                        // Remove only marks the stored record as Deleted in the EF context, and
                        // nothing is written until the changes are saved.
                        var ds = await DatabaseContext.dbGSTR7.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                        if (ds != null)
                            DatabaseContext.dbGSTR7.Remove(ds);
                        DataSource = dsGetGstr7;
                        if (MessageBox.Show("Whether Json File you are importing is already uploaded on GST Portal?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            await SetUploadFlag(lstImportJsonUloadFlag, true);
                        }

                        // The new record is marked Added so that the save inserts it rather than
                        // updating it.
                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR7Data();
                        SaveDataCompleted?.Invoke(this, null);
                        // If the entry is still Added after saving, the save is treated as not
                        // completed and the success message is skipped.
                        if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                            return;
                        MessageBox.Show("Imported Successfully");
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including reading the file or parsing the JSON, ends up here.
                Logger.DBError(exp, ProgressPanel);
            }
        }
        #endregion

    }
}
