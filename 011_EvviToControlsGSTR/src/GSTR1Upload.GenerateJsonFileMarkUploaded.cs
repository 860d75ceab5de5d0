/*
 * Builds a GSTR-1 JSON file from `_DataSource`, and marks or clears the software upload flag on
 * records. `GenerateGstr1Json` asks for a save path and fills one shared `Gstr1Json` object
 * schedule by schedule, for each schedule name found in `lstGenerateSchedules`. Each fill runs on
 * a background task and is awaited before the next starts, so only one fill touches the object at
 * a time. It then serializes and writes the file, checks it against a schema version picked from
 * the financial year and API settings, and shows any schema errors. The mark and unmark handlers
 * change flags for chosen schedules, then persist through `SaveGSTR1Data`, with `SaveDataBegin`
 * and `SaveDataCompleted` raised around the save.
 */
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase, IComponentConnector
    {
        /// <summary>
        /// Each schedule is isolated: a failing fill is logged and its name collected in
        /// `strError`, and generation goes on, so a partial file is still written. Exceptions
        /// outside those inner blocks, such as file writing or validation, reach the outer catch
        /// and go to `Logger.DBError`.
        /// </summary>
        public async Task GenerateGstr1Json()
        {
            try
            {
                // A Windows Forms dialog is used from this WPF control; its only job is to choose
                // the output path, which is later passed straight to `File.WriteAllText`.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-1 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The default name joins GSTIN and filing period with an underscore, so GSTIN "A"
                // and period "B" give "A_B", and the filter adds the .json extension.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                // Only Cancel aborts; the status text is set so the progress panel shows why
                // nothing was produced.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }
                // `jGSTR1` is the single object every Fill method below writes into, and
                // `strError` gathers the names of schedules whose fill threw.
                Gstr1Json jGSTR1 = new Gstr1Json();
                System.Text.StringBuilder strError = new System.Text.StringBuilder();

                jGSTR1.gstin = _DataSource.GSTIN;
                jGSTR1.fp = _DataSource.FilingPeriod;
                // A null turnover becomes 0; otherwise `GetValueOrDefault` returns the stored
                // value.
                jGSTR1.gt = _DataSource.GrossTurnOver == null ? 0 : _DataSource.GrossTurnOver.GetValueOrDefault();
                jGSTR1.cur_gt = _DataSource.CurrentGrossTurnOver == null ? 0 : _DataSource.CurrentGrossTurnOver.GetValueOrDefault();
                // `version` and `hash` are set to fixed literal strings, not computed from the
                // data.
                jGSTR1.version = "EvviTo";
                jGSTR1.hash = "hash";

                // The shared record counter is reset before any schedule is filled, so this run
                // starts from 0.
                CurrentProcessRecords = 0;

                // `Contains` is an exact string match, so a schedule runs only if its name appears
                // in `lstGenerateSchedules` exactly as written here.
                if (lstGenerateSchedules.Contains("B2B"))
                {
                    // The progress text is set on the UI thread before each background fill. After
                    // the await, execution resumes on the UI context, which lets the next block
                    // update the panel again.
                    ProgressPanel.progressText = "Checking and Generating for B2B...";
                    try
                    {
                        // `Task.Run` keeps the UI responsive while the fill runs. Awaiting it
                        // inside this try means the fill's exception is rethrown here and caught
                        // below, not lost.
                        await Task.Run(() => FillB2BRecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        // The trailing comma and space are kept in the final message. For example,
                        // B2B and HSN both failing gives "B2B, HSN, ".
                        strError.Append("B2B, ");
                    }
                }

                if (lstGenerateSchedules.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BA...";
                    try
                    {
                        await Task.Run(() => FillB2BARecord(jGSTR1));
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
                        await Task.Run(() => FillB2CLRecord(jGSTR1));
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
                        await Task.Run(() => FillB2CLARecord(jGSTR1));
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
                        await Task.Run(() => FillB2CSRecord(jGSTR1));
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
                        await Task.Run(() => FillB2CSARecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2CSA, ");
                    }
                }

                // The NIL, EXP, AT, TXPD and amendment blocks below all follow the same pattern:
                // set the progress text, fill in the background, and on an exception log it and
                // record the schedule name.
                if (lstGenerateSchedules.Contains("NIL"))
                {
                    ProgressPanel.progressText = "Checking and Generating for NIL...";
                    try
                    {
                        await Task.Run(() => FillNilRecord(jGSTR1));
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
                        await Task.Run(() => FillEXPRecord(jGSTR1));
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
                        await Task.Run(() => FillEXPARecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("EXPA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("AT"))
                {
                    ProgressPanel.progressText = "Checking and Generating for AT...";
                    try
                    {
                        await Task.Run(() => FillATRecord(jGSTR1));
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
                        await Task.Run(() => FillATARecord(jGSTR1));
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
                        await Task.Run(() => FillTXPDRecord(jGSTR1));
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
                        await Task.Run(() => FillTXPDARecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("TXPDA, ");
                    }
                }
                if (lstGenerateSchedules.Contains("HSN"))
                {
                    ProgressPanel.progressText = "Checking and Generating for HSN...";
                    try
                    {
                        // `&&` binds tighter than `||`. The HSN split layout is chosen when either
                        // (a) the FY start year is above 2024, the period is not "042025" and the
                        // production flag is on, or (b) the ASP name contains SANDBOX in any case
                        // and FY is "2023-2024" outside months 04 to 06, or the FY start year is
                        // above 2023. For example, sandbox with FY "2024-2025" takes the split
                        // path, while production with FY "2024-2025" uses `FillHSNRecord`.
                        if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction ||
                            (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                                    (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))

                        {
                            // This condition mirrors the schema choice made after writing, so the
                            // HSN layout produced matches the schema version the file is validated
                            // against.
                            await Task.Run(() => FillHSN_B2B_B2C_Record(jGSTR1));
                        }
                        else
                        {
                            // If `Convert.ToInt16` throws on a non-numeric year prefix, the
                            // exception is caught just below and HSN is reported as failed.
                            await Task.Run(() => FillHSNRecord(jGSTR1));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("HSN, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNR...";
                    try
                    {
                        await Task.Run(() => FillCDNRRecord(jGSTR1));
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
                        await Task.Run(() => FillCDNRARecord(jGSTR1));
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
                        await Task.Run(() => FillCDNURRecord(jGSTR1));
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
                        await Task.Run(() => FillCDNURARecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNURA, ");
                    }
                }

                // Document issue data is filled last among the standard schedules; the e-commerce
                // schedules that follow are conditional.
                if (lstGenerateSchedules.Contains("DOC_ISSUE"))
                {
                    ProgressPanel.progressText = "Checking and Generating for DOC_ISSUE...";
                    try
                    {
                        await Task.Run(() => FillDoc_IssueRecord(jGSTR1));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("DOC_ISSUE, ");
                    }
                }

                // The SUPECO, SUPECOA, ECOM and ECOMA schedules are skipped entirely, even if they
                // are listed, unless both the corporate version and the e-commerce schedule
                // visibility are on.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    if (lstGenerateSchedules.Contains("SUPECO"))
                    {
                        // SUPECO has two parts, each with its own try, so a Section 52 failure
                        // does not stop the Section 9(5) fill. The error label names the part, not
                        // the schedule.
                        ProgressPanel.progressText = "Checking and Generating for SUPECO - Section 52 Data...";
                        try
                        {
                            await Task.Run(() => FillSupEcoSec52Detail(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoSec52Detail, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for SUPECO - Section 9(5) Data...";
                        try
                        {
                            await Task.Run(() => FillSupEcoSec9Of5Detail(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoSec9Of5Detail, ");
                        }
                    }

                    // The amendment counterpart of the block above, with the same two independent
                    // parts and part-specific error labels.
                    if (lstGenerateSchedules.Contains("SUPECOA"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for SUPECOA - Section 52 Data...";
                        try
                        {
                            await Task.Run(() => FillSupEcoASec52Detail(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoASec52Detail, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for SUPECOA - Section 9(5) Data...";
                        try
                        {
                            await Task.Run(() => FillSupEcoASec9Of5Detail(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("SupEcoASec9Of5Detail, ");
                        }
                    }

                    // ECOM fills four sub-parts in turn. Each sub-part has its own try, so one
                    // failing leaves the others in the file.
                    if (lstGenerateSchedules.Contains("ECOM"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for ECOM-B2B Data...";
                        try
                        {
                            await Task.Run(() => FillEcomB2b(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2b, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOM-B2C Data...";
                        try
                        {
                            await Task.Run(() => FillEcomB2c(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2c, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOM-URP2B Data...";
                        try
                        {
                            await Task.Run(() => FillEcomUrpToB(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToB, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOM-URP2C Data...";
                        try
                        {
                            await Task.Run(() => FillEcomUrpToC(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToC, ");
                        }
                    }

                    // ECOMA fills the four amendment sub-parts in the same independent way as
                    // ECOM.
                    if (lstGenerateSchedules.Contains("ECOMA"))
                    {
                        ProgressPanel.progressText = "Checking and Generating for ECOMA-B2BA Data...";
                        try
                        {
                            await Task.Run(() => FillEcomB2ba(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2ba, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOMA-B2CA Data...";
                        try
                        {
                            await Task.Run(() => FillEcomB2ca(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomB2ca, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOMA-URP2BA Data...";
                        try
                        {
                            await Task.Run(() => FillEcomUrpToBa(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToBa, ");
                        }

                        ProgressPanel.progressText = "Checking and Generating for ECOMA-URP2CA Data...";
                        try
                        {
                            await Task.Run(() => FillEcomUrpToCA(jGSTR1));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            strError.Append("EcomUrpToCA, ");
                        }
                    }
                }

                // Serialization uses the shared `APITools.jsonSettings`. This string is both
                // written to disk and passed to the schema validator, so both see exactly the same
                // content.
                string jsonString = JsonConvert.SerializeObject(jGSTR1, Formatting.Indented, APITools.jsonSettings);
                // `iSaveFileFlag` is set to 1 here and not changed before the check below, so the
                // message depends only on whether `strError` is empty.
                int iSaveFileFlag = 1;
                // The `GSTR_1_Json` folder under the application base directory is created if
                // missing; it is the folder the open-folder button shows.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
                }

                // `File.WriteAllText` replaces any existing file at the chosen path. The file
                // exists on disk before validation runs, so an invalid result does not remove it.
                File.WriteAllText(SaveDialog.FileName, jsonString);

                // With no collected errors the plain success text is shown; otherwise the failed
                // schedule names are appended, for example "...except for schedule B2CL, ".
                if (iSaveFileFlag != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-1 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "GSTR-1 Json Generated Successfully except for schedule " + strError.ToString();
                }

                JSonValidatorResponse JSonValidatorResponse;
                // The schema choice repeats the HSN branch conditions. In sandbox, FY "2023-2024"
                // outside months 04 to 06, or any FY starting after 2023, uses "GSTR1-4.1"; other
                // sandbox years use "GSTR1". Outside sandbox, "GSTR1-4.1" needs a start year above
                // 2024, a period other than "042025" and the production flag.
                if (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                {
                    if (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023)
                    {
                        JSonValidatorResponse = Shared.ValidateJson("GSTR1-4.1", jsonString);
                    }
                    else
                    {
                        JSonValidatorResponse = Shared.ValidateJson("GSTR1", jsonString);
                    }
                }
                else if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                {
                    JSonValidatorResponse = Shared.ValidateJson("GSTR1-4.1", jsonString);
                }
                else
                {
                    JSonValidatorResponse = Shared.ValidateJson("GSTR1", jsonString);
                }

                // Errors from an earlier run are cleared before the new result is read, so a
                // now-valid file does not keep showing old errors in that list.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }

                // An invalid result still counts as a generated file; the user is told to check
                // the schema error tab rather than being stopped.
                if (JSonValidatorResponse.Valid == false)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-1. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");

                    if (JSonValidatorResponse.ErrorList != null)
                    {
                        // The validator's error list replaces the field, is bound to the
                        // `ErrorList` grid, and `selectedTabIndex` is set to 17 to switch tabs.
                        SchemaErrorList = JSonValidatorResponse.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                        selectedTabIndex = 17;
                    }
                    // `PayloadGenerationCompleteFlag` is set only on this invalid-schema path
                    // within this method.
                    PayloadGenerationCompleteFlag = true;
                }
                else
                {
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                // `Logger.DBError` receives the progress panel along with the exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Raises `UploadGstr1OnPortal` with this control as sender and null event args; what
        /// uploading involves is up to the subscriber.
        /// </summary>
        private void btnUploadGstr1JsonOnGSTPortal_Click(object sender, RoutedEventArgs e)
        {
            UploadGstr1OnPortal?.Invoke(this, null);
        }

        /// <summary>
        /// Opens Explorer on the same base-directory folder that `GenerateGstr1Json` creates. If
        /// the folder has not been created yet, Explorer is still started with that path.
        /// </summary>
        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("explorer.exe", AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
        }

        /// <summary>
        /// An `async void` event handler. The try/catch keeps exceptions from the awaited flag
        /// update and save inside the handler, logging them instead of letting them escape onto the
        /// dispatcher.
        /// </summary>
        private async void btnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A `Month` of "00" is rejected with a prompt to pick a month other than All, so
                // flags are only changed for one specific month.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                var result = MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Only an explicit Yes proceeds; No returns without touching flags or saving.
                if (result == MessageBoxResult.Yes)
                {
                    // The flag is set before the upload flags are changed. The schedules affected
                    // are the same `lstGenerateSchedules` used for JSON generation.
                    PayloadGenerationCompleteFlag = true;
                    await SetUploadFlag(lstGenerateSchedules, true);

                    // The begin and completed events bracket `SaveGSTR1Data`, so listeners see the
                    // save start and end. If the save throws, the completed event is not raised
                    // and the catch logs the error.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Mirrors the mark-all handler but clears the flags. `UnmarkUploadFlag` is called without
        /// await, and the save follows it.
        /// </summary>
        private async void btnUnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same "00" month guard as marking applies here.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                var result = MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Works on `lstGenerateSchedules`, the same schedule list JSON generation
                    // reads, not a separate selection.
                    UnmarkUploadFlag(lstGenerateSchedules); 
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs when the mark drop-down closes and marks only the schedules ticked in its check
        /// list, not the generation list.
        /// </summary>
        private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Marking is refused when the return status text contains "Return Filed" or
                // "Submitted". The null-conditional calls with `== true` treat a null status as
                // allowed.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // A new list replaces the field on every close, so ticks from an earlier close are
                // not carried over.
                lstMarkAsUploadedSchedules = new List<string>();
                // The sender is expected to be a `DropDownButtonAdv` whose content is a
                // `CheckListBox`. Each selected item's `Content` text becomes a schedule name, for
                // example an item showing "B2B" adds "B2B".
                var chkLst = ((sender as DropDownButtonAdv).Content as CheckListBox);
                foreach (CheckListBoxItem item in chkLst.SelectedItems)
                {
                    lstMarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                var result = MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Same sequence as mark-all: set `PayloadGenerationCompleteFlag`, update the
                    // flags for the chosen schedules, then save between the begin and completed
                    // events.
                    PayloadGenerationCompleteFlag = true;
                    await SetUploadFlag(lstMarkAsUploadedSchedules, true);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
                // The status text is cleared whether or not the user confirmed.
                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after both a normal finish and a caught exception, but the early returns above
            // skip it.
            InProgress = false;
        }

        /// <summary>
        /// The unmark counterpart of the drop-down handler. It builds its own list from the ticked
        /// items and clears flags for those schedules only.
        /// </summary>
        private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // The list is rebuilt from scratch on each close, the same as the mark list.
                lstUnmarkAsUploadedSchedules = new List<string>();
                var chkLst = ((sender as DropDownButtonAdv).Content as CheckListBox);
                foreach (CheckListBoxItem item in chkLst.SelectedItems)
                {
                    lstUnmarkAsUploadedSchedules.Add(item.Content.ToString());
                }

                var result = MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Flags are cleared for just the ticked schedules, then persisted through the
                    // same bracketed save used everywhere in this file.
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
                // The status text is cleared whether the user chose Yes or No.
                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // The same end-of-handler reset as the mark drop-down, which is also skipped by the
            // early month-guard return.
            InProgress = false;
        }
    }
}
