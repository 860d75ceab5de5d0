/*
 * Builds a GSTR-1A JSON return file from the loaded data, writes it to a path the user picks, and
 * checks it against a JSON schema; the other handlers set or clear the per-record upload flag and
 * then save. GenerateGstr1Json fills one Gstr1AJson model by calling a BulidPayload builder for
 * each schedule code found in lstGenerateSchedules. The builders run in a fixed order, each on a
 * worker thread and each awaited before the next starts. A builder that fails is logged and its
 * name collected, so the remaining schedules still run and the file is still written. The mark and
 * unmark handlers share one sequence: refuse month "00", ask the user to confirm, change the
 * flags, then raise SaveDataBegin, await SaveGSTR1AData and raise SaveDataCompleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.Controls.GSTR.Tools;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Gathers header fields from _DataSource and lets each selected schedule's builder add its
        /// section to the shared jGSTR1 model. It then serializes the model, writes it to the
        /// chosen file, picks a schema to validate against, and reports the result through
        /// ProgressPanel, message boxes and the error list. Any exception that escapes the
        /// per-schedule catches ends the run in the outer catch, so nothing after the failing step
        /// runs.
        /// </summary>
        public async Task GenerateGstr1Json()
        {
            try
            {
                // A Windows Forms save dialog is used from this WPF control; only its chosen
                // FileName and its Cancel result are read afterwards.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-1A JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The suggested name is the GSTIN and the filing period joined by an underscore,
                // so a period of "042025" gives a name ending in "_042025". The dialog's single
                // .json filter supplies the extension.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;

                // Only an explicit Cancel stops the run; the status text records the cancel and no
                // file or model is built.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                JsonModels.Gstr1AJson jGSTR1 = new JsonModels.Gstr1AJson();
                // Collects one "NAME, " label per failed schedule. An empty builder at the end is
                // the only signal that every selected schedule succeeded.
                System.Text.StringBuilder strError = new StringBuilder();

                jGSTR1.gstin = _DataSource.GSTIN;
                jGSTR1.fp = _DataSource.FilingPeriod;
                // Missing turnover values are written as 0 rather than null, so these two header
                // fields are always present in the JSON.
                jGSTR1.gt = _DataSource.GrossTurnOver ?? 0;
                jGSTR1.cur_gt = _DataSource.CurrentGrossTurnOver ?? 0;
                jGSTR1.version = "EvviTo";
                jGSTR1.hash = "hash";

                // Reset before the first builder. Each builder gets the counter by ref, so any
                // count one builder adds carries over into the next.
                CurrentProcessRecords = 0;

                #region Marked as JSONGenerate

                // Every schedule below follows the same pattern: test membership in
                // lstGenerateSchedules, show progress text, run the builder on a worker thread,
                // and on failure log and record the label. Codes that are not in the list are
                // skipped without any message.
                if (lstGenerateSchedules.Contains("B2B"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2B...";
                    try
                    {
                        // The lambda captures the local jGSTR1, so passing it by ref lets the
                        // builder change or replace the model. Because each Task.Run is awaited
                        // before the next starts, no two builders touch the model at the same
                        // time. After the await, WPF resumes on the UI thread, so the next
                        // progressText write happens there.
                        await Task.Run(() => BulidPayload.GSTR1ABulidRegB2BJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        // The exception is logged rather than rethrown, so later schedules still
                        // run. The label feeds the partial-success status message set after the
                        // file is written.
                        strError.Append("B2B, ");
                    }
                }

                if (lstGenerateSchedules.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidRegB2BAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2BA, ");
                    }
                }
                if (lstGenerateSchedules.Contains("B2CL"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2CL...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidB2CLJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2CL, ");
                    }
                }
                if (lstGenerateSchedules.Contains("B2CLA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2CLA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidB2CLAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2CLA, ");
                    }
                }
                if (lstGenerateSchedules.Contains("B2CS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2CS...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidB2CSJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2CS, ");
                    }
                }
                if (lstGenerateSchedules.Contains("B2CSA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2CSA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidB2CSAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2CSA, ");
                    }
                }
                // The NIL schedule code maps to the nil-rated builder; each schedule code is
                // paired with one builder by name.
                if (lstGenerateSchedules.Contains("NIL"))
                {
                    ProgressPanel.progressText = "Checking and Generating for NIL...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidNilRatedJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("NIL, ");
                    }
                }
                if (lstGenerateSchedules.Contains("EXP"))
                {
                    ProgressPanel.progressText = "Checking and Generating for EXP...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidExpJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("EXP, ");
                    }
                }
                if (lstGenerateSchedules.Contains("EXPA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for EXPA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidExpAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("EXPA, ");
                    }
                }

                // AT and ATA map to the ADVAT and ADVATA builders.
                if (lstGenerateSchedules.Contains("AT"))
                {
                    ProgressPanel.progressText = "Checking and Generating for AT...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidADVATJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("AT, ");
                    }
                }
                if (lstGenerateSchedules.Contains("ATA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for ATA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidADVATAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ATA, ");
                    }
                }
                if (lstGenerateSchedules.Contains("TXPD"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TXPD...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidTxpdJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("TXPD, ");
                    }
                }
                if (lstGenerateSchedules.Contains("TXPDA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TXPDA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidTxpdAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("TXPDA, ");
                    }
                }
                // HSN has two builders, and a date and environment test chooses between them.
                if (lstGenerateSchedules.Contains("HSN"))
                {
                    ProgressPanel.progressText = "Checking and Generating for HSN...";
                    try
                    {
                        // The V1_3 builder is used when the FY start year is above 2024, the
                        // period is not "042025" and
                        // IsHSNBifurcationInR1andR1AImplementedInProduction is set. It is also
                        // used when the ASP name contains "SANDBOX" (case-insensitive) and either
                        // FY is "2023-2024" with a month other than 04 to 06, or the start year is
                        // above 2023. Example: FY "2025-2026", period "052025", flag on gives 2025
                        // > 2024 and so V1_3. Sandbox with FY "2023-2024" and month "05" gives the
                        // older builder.
                        if ((Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && this.FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || Convert.ToInt16(this.FY.Substring(0, 4)) > 2023)))
                            await Task.Run(() => BulidPayload.GSTR1ABulidHsnBoJsonV1_3(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        else
                            await Task.Run(() => BulidPayload.GSTR1ABulidHsnJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        // A FY whose first four characters are not a number makes Convert.ToInt16
                        // throw inside this try. That failure is then reported as an HSN schedule
                        // failure.
                        strError.Append("HSN, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNR...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidCdnrJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNR, ");
                    }
                }
                if (lstGenerateSchedules.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNRA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidCdnrAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNRA, ");
                    }
                }
                if (lstGenerateSchedules.Contains("CDNUR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNUR...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidCdnUrJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNUR, ");
                    }
                }
                if (lstGenerateSchedules.Contains("CDNURA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNURA...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidCdnUrAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNURA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("DOC_ISSUE"))
                {
                    ProgressPanel.progressText = "Checking and Generating for DOC_ISSUE...";
                    try
                    {
                        await Task.Run(() => BulidPayload.GSTR1ABulidDocIssueJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("DOC_ISSUE, ");
                    }
                }

                // SUPECO, SUPECOA, ECOM and ECOMA are built only when both flags are true.
                // Otherwise these codes are ignored even if they are selected, and they do not
                // appear in strError.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Each e-commerce schedule is built in several parts, and each part has its
                    // own try. If one part fails, the others are still added.
                    if (lstGenerateSchedules.Contains("SUPECO"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for SUPECO - Section 52 Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoF52Json(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            // These failure labels name the sub-part, such as SupEcoSec52Detail,
                            // rather than the schedule code shown in the progress text. The status
                            // message therefore lists sub-parts here.
                            strError.Append("SupEcoSec52Detail, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for SUPECO - Section 9(5) Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoF9_5Json(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoSec9Of5Detail, ");
                        }
                    }
                    if (lstGenerateSchedules.Contains("SUPECOA"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for SUPECOA - Section 52 Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoAF52Json(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoASec52Detail, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for SUPECOA - Section 9(5) Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoAF9_5Json(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoASec9Of5Detail, ");
                        }
                    }
                    // ECOM is built as four separate sections, B2B, B2C, URP2B and URP2C, in that
                    // order.
                    if (lstGenerateSchedules.Contains("ECOM"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for ECOM-B2B Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomB2BJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2b, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOM-B2C Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomB2CJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2c, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOM-URP2B Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomURP2BJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToB, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOM-URP2C Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomURP2CJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToC, ");
                        }
                    }
                    // ECOMA mirrors ECOM with the amendment builders for the same four sections.
                    if (lstGenerateSchedules.Contains("ECOMA"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for ECOMA-B2BA Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAB2BAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2ba, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOMA-B2CA Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAB2CAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2ca, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOMA-URP2BA Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAURP2BAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToBa, ");
                        }
                        ProgressPanel.progressText = "Checking and Generating for ECOMA-URP2CA Data...";
                        try
                        {
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAURP2CAJson(FilingPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, int.MaxValue));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToCA, ");
                        }
                    }
                }
                #endregion

                // Serialized with indentation and the shared APITools.jsonSettings. The same
                // string is written to disk and passed to schema validation, so both see identical
                // content.
                string strGSTR1Json = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR1, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);

                // Creates the GSTR_1_Json folder under the application base directory, which is
                // the folder btnOpenFolder_Click opens. The file itself goes to the path picked in
                // the dialog.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
                }

                // File.WriteAllText replaces any existing file at that path. The file is written
                // even when some schedules failed, so it can lack those sections.
                File.WriteAllText(SaveDialog.FileName, strGSTR1Json);

                // The status depends only on whether any schedule label was recorded.
                if (jGSTR1 != null && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-1A Json Generated Successfully";
                }
                else
                {
                    // With B2CL and HSN failing, the status reads "...except for schedule B2CL,
                    // HSN, " with the trailing separator kept.
                    ProgressPanel.apiLastAction = "GSTR-1A Json Generated Successfully except for schedule " + strError.ToString();
                }

                JSonValidatorResponse JsonResponse;
                // This uses the same condition as the HSN builder choice, so a file built with the
                // V1_3 HSN layout is checked against "GSTR1A-1.1" and any other file against
                // "GSTR1A".
                if ((Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && this.FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || Convert.ToInt16(this.FY.Substring(0, 4)) > 2023)))
                    JsonResponse = Shared.ValidateJson("GSTR1A-1.1", strGSTR1Json);
                else
                    JsonResponse = Shared.ValidateJson("GSTR1A", strGSTR1Json);

                // Clears errors from a previous run before this result is read, so a valid file
                // leaves the list empty.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }

                // An invalid result does not remove the written file; the user is only warned.
                if (!JsonResponse.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-1A. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");

                    if (JsonResponse.ErrorList != null)
                    {
                        // When error details are present, the field and the ErrorList control are
                        // pointed at the new list, and tab index 17 is selected, which the message
                        // tells the user to check.
                        SchemaErrorList = JsonResponse.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                        this.selectedTabIndex = 17;
                    }

                    // This flag is set on the invalid-schema path only; the valid path leaves it
                    // as it was.
                    PayloadGenerationCompleteFlag = true;
                }
                else
                {
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, serialization, file write or validation are logged
                // through ProgressPanel instead of being thrown to the caller.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Raises UploadGstr1AOnPortal with this control as sender and null arguments. Nothing
        /// happens if no handler is attached.
        /// </summary>
        private void btnUploadGstr1JsonOnGSTPortal_Click(object sender, RoutedEventArgs e)
        {
            UploadGstr1AOnPortal?.Invoke(this, null);
        }

        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Opens Explorer on the same base-directory folder that GenerateGstr1Json creates.
            System.Diagnostics.Process.Start("explorer.exe", AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
        }

        /// <summary>
        /// Marks every record in the schedules of lstGenerateSchedules, the same list that
        /// generation uses, as uploaded. It then saves through the begin/save/completed sequence.
        /// As an async void handler, it must catch its own exceptions, because nothing awaits it.
        /// </summary>
        private async void btnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" stands for All, per the message, and flag changes are refused for it.
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                if (System.Windows.MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    // The flag is set before the flags are changed, and both happen only after the
                    // user answers Yes.
                    PayloadGenerationCompleteFlag = true;
                    // SetUploadFlag is awaited before SaveDataBegin is raised, so the save sees
                    // the updated flags.
                    await SetUploadFlag(lstGenerateSchedules, true);
                    // SaveDataBegin and SaveDataCompleted bracket the save. If SaveGSTR1AData
                    // throws, the completed event is not raised and the catch logs the error.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears the upload flag for the schedules in lstGenerateSchedules, then saves the same
        /// way as the mark handler.
        /// </summary>
        private async void btnUnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                if (System.Windows.MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    // UnmarkUploadFlag is called synchronously, so the flags are cleared before
                    // SaveDataBegin is raised.
                    UnmarkUploadFlag(lstGenerateSchedules);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Marks the schedules checked in the dropdown as uploaded when it closes. Unlike the
        /// mark-all handler, it also refuses returns already filed or submitted.
        /// </summary>
        private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // A null ReturnStatus makes both tests false, so the action is allowed.
                if ((this.ReturnStatus?.Contains("Return Filed") == true) || (this.ReturnStatus?.Contains("Submitted") == true))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + this.ReturnStatus + "'");
                    return;
                }

                // The list is rebuilt from the current check state on every close, so earlier
                // selections are not kept. If nothing is checked, the list is empty and the prompt
                // still appears.
                lstMarkAsUploadedSchedules = new List<string>();

                // Both casts use "as". A sender that is not a DropDownButtonAdv, or content that
                // is not a CheckListBox, causes a null dereference that the catch logs. Each
                // checked item's Content text is taken as the schedule code.
                foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem item in (((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems))
                {
                    lstMarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                // Same confirm, flag, and save sequence as the mark-all handler, but applied to
                // the dropdown's list.
                if (System.Windows.MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    PayloadGenerationCompleteFlag = true;
                    await SetUploadFlag(lstMarkAsUploadedSchedules, true);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(sender, e);
                }
                // The status text is cleared whether the user answered Yes or No.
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
        /// Clears the upload flag for the schedules checked in the dropdown. It has the month guard
        /// but no return-status guard.
        /// </summary>
        private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Built fresh from the checked items on each close, the same way as the mark
                // dropdown.
                lstUnmarkAsUploadedSchedules = new List<string>();
                foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem item in (((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems))
                {
                    lstUnmarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                // On Yes, flags are cleared synchronously, then the save runs between the begin
                // and completed events.
                if (System.Windows.MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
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
