/*
 * Imports a GSTR-1 JSON file chosen by the user and replaces the stored return for the current
 * client, filing period and view mode. The click handler first rejects filed or submitted returns,
 * then checks the file's GSTIN and period and asks for confirmation. It then fills a new Gstr1
 * through one GSTR1Tools extractor per schedule and swaps it in as DataSource before saving. After
 * the save it refreshes the schedule marks and the transaction count. A second handler reloads the
 * summary using the three checkbox options.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GenerateUDIN;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs the whole import in order: status gate, file pick, identity checks, confirmation,
        /// extraction, replacing the database row, save and refresh. Each early return leaves the
        /// stored data untouched.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null status makes both checks false, so the import is allowed; only statuses
                // containing those phrases block it.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                var gstr1ScheduleList = new List<string>();
                gstr1ScheduleList.Add("B2B");
                gstr1ScheduleList.Add("B2BA");
                gstr1ScheduleList.Add("B2CL");
                gstr1ScheduleList.Add("B2CLA");
                gstr1ScheduleList.Add("B2CS");
                gstr1ScheduleList.Add("B2CSA");
                gstr1ScheduleList.Add("NIL");
                gstr1ScheduleList.Add("EXP");
                gstr1ScheduleList.Add("EXPA");
                gstr1ScheduleList.Add("AT");
                gstr1ScheduleList.Add("ATA");
                gstr1ScheduleList.Add("TXPD");
                gstr1ScheduleList.Add("TXPDA");
                gstr1ScheduleList.Add("HSN");
                gstr1ScheduleList.Add("CDNR");
                gstr1ScheduleList.Add("CDNRA");
                gstr1ScheduleList.Add("CDNUR");
                gstr1ScheduleList.Add("CDNURA");
                gstr1ScheduleList.Add("DOC_ISSUE");


                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select GSTR-1 Json File For Import";
                // Only Cancel stops here; any other dialog result goes on to read the selected
                // file.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // If deserialization yields null, the null-conditional checks below compare an
                // empty string against GSTIN and FilingPeriod instead of throwing.
                Gstr1Json sourceData = JsonConvert.DeserializeObject<Gstr1Json>(File.ReadAllText(openFileDialog.FileName), APITools.jsonSettings);

                // The match is exact and ordinal, so a GSTIN that differs only in case or spacing
                // is rejected.
                if ((sourceData?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((sourceData?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                // The default button is No, so dismissing the box cancels before any data is
                // deleted.
                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }

                // The new return takes the same key fields that the lookup below uses to find the
                // old row, so the replacement sits in the same slot.
                Gstr1 dsGetGstr1 = new Gstr1();
                dsGetGstr1.FilingPeriod = FilingPeriod;
                dsGetGstr1.GSTIN = GSTIN;
                dsGetGstr1.ViewMode = ViewMode;
                dsGetGstr1.ClientId = TaxPayerID;
                dsGetGstr1.FormName = "GSTR1";
                if (sourceData != null)
                {
                    // Each extractor reads its schedule from sourceData and adds it to dsGetGstr1.
                    // The order of the calls only sets the order in which schedules are filled.
                    GSTR1Tools.ExtractB2BFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractB2BAFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractB2CLFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractB2CLAFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractB2CSFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractB2CSAFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractNilFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractExpFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractExpaFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractATFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractATAFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractTXPDFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractTXPDAmedmentFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractHSNFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractDocIssuedFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractCDNRFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractCDNRAFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractCDNURFromJSon(sourceData, dsGetGstr1);
                    GSTR1Tools.ExtractCDNURAFromJSon(sourceData, dsGetGstr1);

                    // E-commerce schedules are imported only when both flags are set; otherwise
                    // any such data in the file is skipped.
                    if (IsCorporateVersion && IsEcomScheduleVisible)
                    {
                        GSTR1Tools.ExtractSupecoSec52FromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractSupecoSec9Of5FromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractSupecoASec52FromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractSupecoASec9Of5FromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomB2BFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomB2BAFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomB2CFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomB2CAFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomUrp2BAFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomUrp2BFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomUrp2CFromJSon(sourceData, dsGetGstr1);
                        GSTR1Tools.ExtractEcomUrp2CAFromJSon(sourceData, dsGetGstr1);
                    }


                    // The FormName filter leaves a GSTR1A return for the same client and period in
                    // place. Only the first matching row is removed; if none exists, the import
                    // just adds the new one.
                    var ds = await DatabaseContext.dbGstr1.Where(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (ds != null)
                        DatabaseContext.dbGstr1.Remove(ds);
                    // The removal and the addition stay pending as tracked context changes until
                    // SaveGSTR1Data runs.
                    DataSource = dsGetGstr1;
                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                    // Listeners get the begin and completed events around the save so they can
                    // show and clear progress. The save logs its own errors without throwing; a
                    // failed save leaves the new return Added, and no success message is shown.
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(this, null);
                    // Schedule marks and the transaction count are rebuilt from the new DataSource
                    // even when the save did not go through.
                    MarkSchedulesWithData(DataSource);
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file or malformed JSON, is logged here. Because
                // the handler is async void, this catch stops an exception from escaping it.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        
        /// <summary>
        /// Reloads the summary with the current checkbox filters and logs any error instead of
        /// throwing.
        /// </summary>
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The call counter goes up before every load. A checkbox that is null counts as
                // unchecked, because each test compares against true.
                SummaryLoadCallNo++;
                LoadSummary(chkIncludeRejectPending?.IsChecked == true, chkIncludeRCMRecord?.IsChecked == true, chkDataScheduleOnly?.IsChecked == true);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
