/*
 * Builds a GSTR-4 JSON file from the schedules chosen on this control, and lets the user set or
 * clear the software upload flag on records, saving after each change. GenerateGstr4Json first
 * asks for a target path. It then fills one shared Gstr4Json object schedule by schedule from
 * DataSource, writes the file, validates it against the GSTR-4 schema and shows any errors in the
 * ErrorList grid. Four click and drop-down handlers confirm with the user and call SetUploadFlag
 * or UnmarkUploadFlag on a schedule list. They then raise SaveDataBegin, await SaveGSTR4Data and
 * raise SaveDataCompleted, in that order. Three of them first refuse to act once ReturnStatus
 * shows the return was filed or submitted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Synchronous from start to finish: the dialog, the schedule steps, the file write and
        /// validation all block until done. The names in lstGenerateSchedules decide which sections
        /// are attempted, and a name matched by none of the branches below is ignored.
        /// </summary>
        public void GenerateGstr4Json()
        {
            try
            {
                // A WinForms dialog is used from this WPF control, and its FileName property
                // carries the full chosen path that File.WriteAllText uses later.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "GSTR-4 JSon Files (*.json)|*.json";
                saveFileDialog.FilterIndex = 1;
                // The default name joins GSTIN, the month combo text and FilingPeriod with
                // underscores.
                saveFileDialog.FileName = GSTIN + "_" + cboMonth.Text + "_" + FilingPeriod;
                

                // Only an explicit Cancel aborts. Any other result continues with the chosen path,
                // and since nothing has been built yet there is nothing to undo.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }
                // The same object is passed to every schedule step, so whatever each step adds
                // accumulates into the single document that is serialized later.
                Gstr4Json objGstr4Json = new Gstr4Json();
                // Collects the names of schedules whose step threw, each followed by a comma and
                // space. For example, B2B and CDNR failing gives "B2B, CDNR, " in the final status
                // text.
                StringBuilder errorSection = new StringBuilder();
               
                objGstr4Json.gstin = GSTIN;
                // fp takes ReturnPeriodForFiling, not the FilingPeriod used in the default file
                // name.
                objGstr4Json.fp = ReturnPeriodForFiling;
                
                

                // Every schedule block has the same shape: set the progress text, call its
                // GSTR4Tools step with DataSource and the shared object, and on failure record the
                // name instead of stopping. Later schedules therefore still run, and the file is
                // still written.
                if (lstGenerateSchedules.Contains("B2B"))
                {
                    // Progress text is set before each step, so the panel shows which schedule is
                    // being processed while a slow or failing step runs.
                    ProgressPanel.progressText = "Checking and Generating for B2B...";
                    try
                    {
                        GSTR4Tools.AssignB2BtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed here, so the user learns of it
                        // only through the schedule name in the final status text.
                        Logger.Error(ex);
                        errorSection.Append("B2B, ");
                    }
                }

                if (lstGenerateSchedules.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BA...";
                    try
                    {
                        GSTR4Tools.AssignB2BAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("B2BA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("B2BUR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BUR...";
                    try
                    {
                        GSTR4Tools.AssignB2BURtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("B2BUR, ");
                    }
                }

                if (lstGenerateSchedules.Contains("B2BURA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BURA...";
                    try
                    {
                        GSTR4Tools.AssignB2BURAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("B2BURA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("IMPS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for IMPS...";
                    try
                    {
                        GSTR4Tools.AssignIMPStoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("IMPS, ");
                    }
                }


                if (lstGenerateSchedules.Contains("IMPSA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for IMPSA...";
                    try
                    {
                        GSTR4Tools.AssignIMPSAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("IMPSA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNR...";
                    try
                    {
                        // The CDNR entry calls AssignCDNtoJson, so the list text and the method
                        // name differ; changing either side must keep this pairing.
                        GSTR4Tools.AssignCDNtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("CDNR, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNRA...";
                    try
                    {
                        GSTR4Tools.AssignCDNAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("CDNRA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNUR"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNUR...";
                    try
                    {
                        GSTR4Tools.AssignCdnUrtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("CDNUR, ");
                    }
                }

                if (lstGenerateSchedules.Contains("CDNURA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNURA...";
                    try
                    {
                        GSTR4Tools.AssignCdnUrAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("CDNURA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("TXOS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TXOS...";
                    try
                    {
                        GSTR4Tools.AssignTXOStoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("TXOS, ");
                    }
                }

                if (lstGenerateSchedules.Contains("TXOSA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TXOSA...";
                    try
                    {
                        GSTR4Tools.AssignTXOSAtoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("TXOSA, ");
                    }
                }

                // This branch runs only when the list contains this full label. The amendment
                // labels below add the suffixes _ATA and _ATAADJ, and the schedule list must use
                // the same text.
                if (lstGenerateSchedules.Contains("Advance Paid Reverse Charge"))
                {
                    ProgressPanel.progressText = "Checking and Generating for Advance Paid Reverse Charge...";
                    try
                    {
                        GSTR4Tools.AssignAdvPaidOnReverseChargetoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("Advance Paid Reverse Charge, ");
                    }
                }

                if (lstGenerateSchedules.Contains("Advance Paid Reverse Charge_ATA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for Advance Paid Reverse Charge Amedment...";
                    try
                    {
                        GSTR4Tools.AssignAdvPaidOnReverseChargeAmedmenttoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("Advance Paid Reverse Charge_ATA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("Advance Adjusted"))
                {
                    ProgressPanel.progressText = "Checking and Generating for Advance Adjusted...";
                    try
                    {
                        GSTR4Tools.AssignAdvAdjustedForReverseChargetoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("Advance Adjusted, ");
                    }
                }

                if (lstGenerateSchedules.Contains("Advance Adjusted_ATAADJ"))
                {
                    ProgressPanel.progressText = "Checking and Generating for Advance Adjusted Amedment...";
                    try
                    {
                        GSTR4Tools.AssignAdvAdjustedForReverseChargeAmedmenttoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("Advance Adjusted_ATAADJ, ");
                    }
                }

                if (lstGenerateSchedules.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TDS...";
                    try
                    {
                        GSTR4Tools.AssignTDStoJson(DataSource, objGstr4Json);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        errorSection.Append("TDS, ");
                    }
                }

                
                // Serialized with indented formatting and the shared APITools.jsonSettings, so
                // whatever rules those settings carry apply to the written file.
                var json = JsonConvert.SerializeObject(objGstr4Json, Formatting.Indented, APITools.jsonSettings);

                var isSaveFile = 1;
                // Creates a GSTR_4_Json folder under the application base directory when absent;
                // the write below still goes to the path chosen in the dialog.
                if (!Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "GSTR_4_Json"))
                {
                    Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "GSTR_4_Json");
                }

                // Overwrites any file at the chosen path. The file is written even when some
                // schedule steps failed or the JSON later fails schema validation.
                File.WriteAllText(saveFileDialog.FileName, json);
                
                // The plain success text appears only when no schedule step threw; otherwise the
                // collected names are appended.
                if (isSaveFile != 0 && errorSection.ToString()=="")
                    {
                        ProgressPanel.apiLastAction = "GSTR-4 Json Generated Successfully";
                    }
                    else
                    {
                        ProgressPanel.apiLastAction = "GSTR-4 Json Generated Successfully except for schedule " + errorSection.ToString();
                    }

                    // Validation runs on the exact string that was written, so its result
                    // describes the file on disk.
                    var valRes = Shared.ValidateJson("GSTR4", json);

                    // Clearing first stops errors from an earlier run from remaining in the list
                    // when this run validates cleanly; the null check skips clearing when no list
                    // exists.
                    if (SchemaErrorList != null)
                    {
                        SchemaErrorList.Clear();
                    }

                    if (!valRes.Valid)
                    {
                        // The invalid file stays on disk, and the message points the user to the
                        // schema error tab.
                        MessageBox.Show(
                            "File Generated Successfully. But it is not valid as per Json Schema of GSTR-4. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");
                        // If validation fails but supplies no error list, the grid keeps showing
                        // the just-cleared list.
                        if (valRes.ErrorList != null)
                        {
                            // The validation list replaces SchemaErrorList and becomes the grid
                            // source, so the next run's Clear acts on this list.
                            SchemaErrorList = valRes.ErrorList;
                            ErrorList.ItemsSource = SchemaErrorList;
                        }

                    }
                    else
                    {
                        MessageBox.Show(
                            "File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                    }
            }
            catch (Exception ex)
            {
                // Failures outside the per-schedule blocks, such as in serialization, the file
                // write or validation, end here and are logged with the progress panel. No success
                // message is shown in that case.
                Logger.DBError(ex , ProgressPanel);
            }
        }
        

        

        /// <summary>
        /// Acts on every schedule in lstGenerateSchedules, the same list that drives JSON
        /// generation.
        /// </summary>
        private async void btnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both checks false, so the action is allowed when the
                // status is unknown. The test is a substring match, so any status text containing
                // either phrase blocks it.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                    (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your return status is  " + ReturnStatus ?? "");
                    return;
                }

                if (MessageBox.Show(
                        "Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?",
                        "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                    MessageBoxResult.Yes)
                {

                    // Flags are set before saving so that SaveGSTR4Data persists them.
                    // SaveDataBegin and SaveDataCompleted bracket the save; if the save throws,
                    // Completed is not raised and the catch logs the error.
                    await SetUploadFlag(lstGenerateSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }


        }

        /// <summary>
        /// Counterpart of the mark-all handler that clears the flag on all schedules in
        /// lstGenerateSchedules, behind the same return-status guard.
        /// </summary>
        private async void btnUnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                    (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your return status is  " + ReturnStatus ?? "");
                    return;
                }

                if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?",
                        "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                    MessageBoxResult.Yes)
                {
                    // Flags are cleared before the save, so the cleared state is what gets
                    // persisted.
                    UnmarkUploadFlag(lstGenerateSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
                    

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        /// <summary>
        /// Runs when the schedule drop-down closes, and acts only on the schedules checked in its
        /// list rather than on lstGenerateSchedules.
        /// </summary>
        private async void
        btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                    (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your return status is  " + ReturnStatus ?? "");
                    return;
                }
                
                // A fresh list on each close keeps selections from earlier closes out of this run.
                lstMarkAsUploadedSchedules = new List<string>();
                // If the sender is not a DropDownButtonAdv holding a CheckListBox, the collection
                // is null. The foreach then throws, and the catch below logs and reports it.
                foreach (CheckListBoxItem o in (((sender as DropDownButtonAdv)?.Content as CheckListBox)?.SelectedItems))
                {
                    // Each checked item's Content text becomes a schedule name. With nothing
                    // checked the list is empty, yet the confirmation still appears.
                    lstMarkAsUploadedSchedules.Add(o.Content.ToString());
                }

                if (MessageBox.Show(
                        "Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?",
                        "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                    MessageBoxResult.Yes)
                {

                    await SetUploadFlag(lstMarkAsUploadedSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);

                }

                // Reached whether the user answered Yes or No, so the status text is cleared in
                // both cases.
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
        /// Drop-down counterpart of the unmark-all handler. It reads the checked schedules the same
        /// way, and no return-status check runs before flags are cleared.
        /// </summary>
        private async void
        btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                lstUnmarkAsUploadedSchedules = new List<string>();
                foreach (CheckListBoxItem o in (((sender as DropDownButtonAdv)?.Content as CheckListBox)?.SelectedItems))
                {
                    lstUnmarkAsUploadedSchedules.Add(o.Content.ToString());
                }

                if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?",
                        "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                    MessageBoxResult.Yes)
                {
                    // Only the schedules checked in the drop-down are cleared, then saved between
                    // the same begin and completed events.
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);

                }

                ProgressPanel.apiLastAction = "";
                InProgress = true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // InProgress always ends false here, on both the success path and the
            // logged-exception path.
            InProgress = false;

        }






    }
}
