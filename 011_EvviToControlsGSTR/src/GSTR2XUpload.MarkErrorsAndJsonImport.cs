/*
 * Imports a GSTR-2X JSON file into the screen's data model and marks rows that the GSTN server
 * rejected. The import handler validates the file against the current taxpayer, builds a fresh
 * Core.Gstr2x graph from its four schedules (TDS, TDSA, TCS, TCSA) and its summary, and swaps it
 * in as DataSource. It then marks any existing stored record for removal and saves the new graph
 * as Added. MarkErrorInDataSource walks a return-status error report, stamps the matching
 * DataSource rows with "E" and the error text, and regroups each schedule's grid so failed rows
 * stand apart. The two check-list handlers make one item select or clear the others in its list.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR2XJson;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2XUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        /// <summary>
        /// This Method Mark Errors in Data Source Recived After 
        /// GSTN Server Validation of Uploaded GSTR-2X
        /// </summary>
        /// <param name="ReturnStatus">Json Model of Return Status Recived from GSTN Server</param>
        void MarkErrorInDataSource(Gstr2XReturnStatusJson ReturnStatus)
        {
            try
            {
                // A null report returns before any tab or grid is touched, so colours and grouping
                // from an earlier status stay as they were.
                if (ReturnStatus == null) { return; }
                if (ReturnStatus?.error_report?.tds?.Count >0)
                {
                    // Rows are matched on Ctin alone, so one error entry marks every TDS row for
                    // that counterparty. If the report lists the same ctin twice, the later
                    // entry's code and message overwrite the earlier one.
                    foreach (TdsJson tds in ReturnStatus.error_report.tds)
                    {
                        List<Core.Gstr2x.TdsCreditReceived> tdsjson = DataSource.TDS.Where(x => x.Ctin == tds.ctin).ToList();
                        if (tdsjson!=null)
                        {
                            foreach (Core.Gstr2x.TdsCreditReceived TDS in tdsjson)
                            {
                                TDS.ErrorCode = tds.error_cd;
                                TDS.ErrorMessage = tds.error_msg;
                                TDS.ctlUploadFlag = "E";
                                // In a Save view the action flag is blanked on each failed row.
                                // ViewMode must be non-null here; otherwise the exception is
                                // caught and logged below, and the remaining schedules are left
                                // unmarked.
                                if (DataSource.ViewMode.Contains("Save"))
                                {
                                    TDS.ActionFlag = "";
                                }
                            }
                        }
                    }

                    // Grouping on ctlUploadFlag puts the "E" rows into their own group, and the
                    // red tab shows which schedule has errors.
                    TabTDS.Foreground = System.Windows.Media.Brushes.Red;
                    sfTds.ShowGroupDropArea = true;
                    sfTds.IsGroupDropAreaExpanded = true;
                    sfTds.AutoExpandGroups = true;
                    sfTds.GroupColumnDescriptions.Clear();
                    sfTds.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = "ctlUploadFlag"
                    });
                }
                else
                {
                    // When this schedule has no errors, grouping is cleared and the tab goes back
                    // to black, which undoes the marking from an earlier status.
                    sfTds.GroupColumnDescriptions.Clear();
                    TabTDS.Foreground = System.Windows.Media.Brushes.Black;
                }
                // TDSA follows the same steps as TDS, with Ctin as the only match key.
                if (ReturnStatus?.error_report?.tdsa?.Count > 0)
                {
                    foreach (TdsaJson tdsa in ReturnStatus.error_report.tdsa)
                    {
                        List<Core.Gstr2x.TdsaCreditReceived> tdsa1 = DataSource.TDSA.Where(x => x.Ctin == tdsa.ctin).ToList();
                        if (tdsa1 != null)
                        {
                            foreach (Core.Gstr2x.TdsaCreditReceived TDSA in tdsa1)
                            {
                                TDSA.ErrorCode = tdsa.error_cd;
                                TDSA.ErrorMessage = tdsa.error_msg;
                                TDSA.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                {
                                    TDSA.ActionFlag = "";
                                }
                            }
                        }
                    }

                    TabTDSA.Foreground = System.Windows.Media.Brushes.Red;
                    sfTdsa.ShowGroupDropArea = true;
                    sfTdsa.IsGroupDropAreaExpanded = true;
                    sfTdsa.AutoExpandGroups = true;
                    sfTdsa.GroupColumnDescriptions.Clear();
                    sfTdsa.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = "ctlUploadFlag"
                    });
                }
                else
                {
                    sfTdsa.GroupColumnDescriptions.Clear();
                    TabTDSA.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (ReturnStatus?.error_report?.tcs?.Count > 0)
                {
                    foreach (TcsJson tcs in ReturnStatus.error_report.tcs)
                    {
                        // TCS errors are matched on both Ctin and ReturnMonth. For example, an
                        // entry with ctin X and month M marks only X's rows for month M, not X's
                        // rows for other months.
                        List<Core.Gstr2x.TcsCreditReceived> tcssreq = DataSource.TCS.Where(x => x.Ctin == tcs.ctin && x.ReturnMonth == tcs.month).ToList();
                        if (tcssreq != null)
                        {
                            foreach (Core.Gstr2x.TcsCreditReceived TCS in tcssreq)
                            {
                                TCS.ErrorCode = tcs.error_cd;
                                TCS.ErrorMessage = tcs.error_msg;
                                TCS.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                {
                                    TCS.ActionFlag = "";
                                }
                            }
                        }
                    }
                    TabTCS.Foreground = System.Windows.Media.Brushes.Red;
                    sfTcs.ShowGroupDropArea = true;
                    sfTcs.IsGroupDropAreaExpanded = true;
                    // Unlike the other three grids, this block does not set AutoExpandGroups.
                    sfTcs.GroupColumnDescriptions.Clear();
                    sfTcs.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = "ctlUploadFlag"
                    });

                }
                else
                {
                    sfTcs.GroupColumnDescriptions.Clear();
                    TabTCS.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (ReturnStatus?.error_report?.tcsa?.Count > 0)
                {
                    foreach (TcsaJson tcsa in ReturnStatus.error_report.tcsa)
                    {
                        // TCSA, like TCS, matches on counterparty and return month together.
                        List<Core.Gstr2x.TcsaCreditReceived> tcsasreq = DataSource.TCSA.Where(x => x.Ctin == tcsa.ctin && x.ReturnMonth == tcsa.month).ToList();
                        if (tcsasreq != null)
                        {
                            foreach (Core.Gstr2x.TcsaCreditReceived TCSA in tcsasreq)
                            {
                                TCSA.ErrorCode = tcsa.error_cd;
                                TCSA.ErrorMessage = tcsa.error_msg;
                                TCSA.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                {
                                    TCSA.ActionFlag = "";
                                }
                            }
                        }
                    }

                    TabTCSA.Foreground = System.Windows.Media.Brushes.Red;
                    sfTcsa.ShowGroupDropArea = true;
                    sfTcsa.IsGroupDropAreaExpanded = true;
                    sfTcsa.AutoExpandGroups = true;
                    sfTcsa.GroupColumnDescriptions.Clear();
                    sfTcsa.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = "ctlUploadFlag"
                    });

                }
                else
                {
                    sfTcsa.GroupColumnDescriptions.Clear();
                    TabTCSA.Foreground = System.Windows.Media.Brushes.Black;

                }

            }
            catch (Exception ex)
            {
                // Every failure in the marking is only logged, with no message to the user.
                Logger.Error(ex);
            }


        }
        /// <summary>
        /// Selecting the item that raises this event selects every other item in the same
        /// CheckListBox, except the one whose content is "Select All".
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem item = sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem;
                // The parent is cast to CheckListBox, so the item must sit directly inside a
                // CheckListBox. A different parent gives null, and the loop below throws, which
                // the catch then logs.
                Syncfusion.Windows.Tools.Controls.CheckListBox chl = item.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;

                if (item.IsSelected == true)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem i in chl.Items)
                    {
                        if (i.Content.ToString() != "Select All")
                        {
                            // Items whose text ends in "A" (for example TDSA or TCSA) are
                            // deselected instead of selected when LicenseVersion is false, so a
                            // restricted licence can never bulk-select the amendment schedules.
                            if (i.Content.ToString().EndsWith("A") && !LicenseVersion)
                            {
                                i.IsSelected = false;
                            }
                            else
                            {
                                i.IsSelected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Mirror of the Selected handler: clearing the raising item clears every other item except
        /// "Select All", with no licence check.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem item = sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem;
                Syncfusion.Windows.Tools.Controls.CheckListBox chl = item.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox;
                if (item.IsSelected == false)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem i in chl.Items)
                    {
                        if (i.Content.ToString() != "Select All")
                        {
                            i.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
            }
        }
        /// <summary>
        /// This Method Import Json of GSTR-2X
        /// from System.This Method Executes on Action
        /// of Import Json Button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Args</param>
        async private void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import is blocked once the status string contains "Return Filed" or "Submitted".
                // A null status is allowed through.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                // These four names are passed to SetUploadFlag later, when the user says the file
                // is already on the portal.
                List<string> lstImportJsonUloadFlag = new List<string> { "TDS", "TDSA", "TCS", "TCSA" };
                System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
                dlg.Filter = "Json File(*.json) | *.json";
                dlg.Title = "Select GSTR2X Json File For Import";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) { return; }
                // The whole file is read into memory and deserialized with the shared APITools
                // settings. Malformed JSON throws, and the catch at the end logs it.
                GSTR2XJson Gstr2xJson = JsonConvert.DeserializeObject<GSTR2XJson>(File.ReadAllText(dlg.FileName), APITools.jsonSettings);
                // A missing gstin, or a file that deserializes to null, is compared as "". So it
                // fails this check unless the taxpayer GSTIN is also empty.
                if ((Gstr2xJson?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                // The filing period must match exactly, with a missing fp treated as "" the same
                // way as the GSTIN.
                if ((Gstr2xJson?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                // The default button is No, so pressing Enter cancels without changing anything.
                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }

                // The new graph takes its identity (period, GSTIN, view mode, client) from the
                // control, not from the file. Only req_time comes from the JSON.
                Core.Gstr2x dsGetGSTR2XModel = new Core.Gstr2x
                {
                    FilingPeriod = FilingPeriod,
                    GSTIN = GSTIN,
                    ViewMode = ViewMode,
                    ClientId = TaxPayerID,
                    RequestTime = Gstr2xJson?.req_time ?? ""
                };
                // Because of the checks above, this is false only when the JSON is null and both
                // GSTIN and FilingPeriod are empty. The method then ends with nothing imported.
                if (Gstr2xJson != null)
                {
                    // Each extractor fills one schedule of dsGetGSTR2XModel from the JSON.
                    Core.GSTR2XTool.ExtractTDSFromJSon(Gstr2xJson, dsGetGSTR2XModel);
                    Core.GSTR2XTool.ExtractTDSAFromJSon(Gstr2xJson, dsGetGSTR2XModel);
                    Core.GSTR2XTool.ExtractTCSFromJSon(Gstr2xJson, dsGetGSTR2XModel);
                    Core.GSTR2XTool.ExtractTCSAFromJSon(Gstr2xJson, dsGetGSTR2XModel);
                    
                    // The summary collection is always created, so it is empty rather than null
                    // when the file has no summary.
                    dsGetGSTR2XModel.Gstr2xSummary = new ObservableCollection<Core.GSTR2XSummary>();
                    if (Gstr2xJson.summary != null)
                    {
                        Core.GSTR2XSummary gstr2XSummaryModel = new Core.GSTR2XSummary
                        {
                            GSTIN = Gstr2xJson.summary.gstin,
                            Gstr2xId = this.DataSource.Gstr2xId
                        };
                        Core.Gstr2XSummaryTool.ExtractSummaryFromJSon(Gstr2xJson.summary, gstr2XSummaryModel);
                        dsGetGSTR2XModel.Gstr2xSummary.Add(gstr2XSummaryModel);
                    }
                    // Only the first record for this client, period and view mode is found. Remove
                    // only marks it deleted in the context, so the database row goes when the
                    // context is saved.
                    Core.Gstr2x GSTR2XDataToDelete = await DatabaseContext.dbGstr2x.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (GSTR2XDataToDelete != null)
                        DatabaseContext.dbGstr2x.Remove(GSTR2XDataToDelete);
                    // The grids now show the imported data even if the save later fails.
                    this.DataSource = dsGetGSTR2XModel;
                    MarkSchedulesWithData(DataSource);
                    // Answering Yes flags all four schedules as already uploaded before the save.
                    if (MessageBox.Show("Whether Json File you are importing is already uploaded on GST Portal?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        await SetUploadFlag(lstImportJsonUloadFlag, true);
                    }
                    // The whole new graph is attached as Added, so saving inserts it instead of
                    // updating the removed record.
                    this.DatabaseContext.Entry(this.DataSource).State = System.Data.Entity.EntityState.Added;
                    // The begin and completed events bracket the save so listeners can show and
                    // hide progress. The save logs its own errors; a failed save leaves the graph
                    // Added, and no success message is shown.
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR2XData();
                    SaveDataCompleted?.Invoke(this, null);
                    // If the graph is still Added after the save, it did not persist. The method
                    // returns without a message, and the earlier record's removal stays pending in
                    // the context.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception Ex)
            {
                // Any failure in reading, checking or saving the file is logged through the
                // progress panel.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
    }
}
