/*
 * Imports a GSTR-1A JSON file chosen by the user and replaces the stored return for the current
 * taxpayer, filing period and view mode. The import handler checks the return status, the file's
 * GSTIN and filing period, and the user's confirmation, in that order. It then builds a new Gstr1
 * from the file's schedules, swaps it in for the existing row, and saves through SaveGSTR1AData. A
 * second handler reloads the summary using the three checkbox filters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// The whole body sits in one try block, so a file read, JSON parse or database error after
        /// any await is logged rather than escaping this async void handler.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus passes this check, so import is blocked only when the status
                // text contains "Return Filed" or "Submitted".
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                EvviTo.JsonModels.Gstr1AJson gstr1AJson;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select GSTR-1A Json File For Import";
                // Only Cancel stops here; any other dialog result goes on to read the selected
                // file name.
                var result = openFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                string text = File.ReadAllText(openFileDialog.FileName);
                gstr1AJson = JsonConvert.DeserializeObject<EvviTo.JsonModels.Gstr1AJson>(text, APITools.jsonSettings);
                // A file whose gstin is missing or different from the taxpayer's GSTIN is rejected
                // before any data is touched.
                if ((gstr1AJson?.gstin ?? string.Empty) != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((gstr1AJson?.fp ?? string.Empty) != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                // The default button is No, so pressing Enter keeps the current data.
                var restl = MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (restl == MessageBoxResult.No)
                {
                    return;
                }
                // The new return carries the same client, form, filing period and view mode values
                // that the query below uses to find the row it replaces.
                Gstr1 dsGetGstr1A = new Gstr1();
                dsGetGstr1A.FilingPeriod = FilingPeriod;
                dsGetGstr1A.GSTIN = GSTIN;
                dsGetGstr1A.FormName = "GSTR1A";
                dsGetGstr1A.ViewMode = ViewMode;
                dsGetGstr1A.ClientId = TaxPayerID;
                if (gstr1AJson != null)
                {
                    // Each extract call is given the parsed file and the new return. They all run
                    // before the database is queried, so the existing row is only marked for
                    // removal after extraction has finished.
                    GSTR1ATools.ExtractB2BFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractB2BAFromJSon(gstr1AJson, dsGetGstr1A);

                    GSTR1ATools.ExtractB2CLFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractB2CLAFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractB2CSFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractB2CSAFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractNilFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractExpFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractExpaFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractATFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractATAFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractTXPDFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractTXPDAmedmentFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractHSNFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractDocIssuedFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractCDNRFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractCDNRAFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractCDNURFromJSon(gstr1AJson, dsGetGstr1A);
                    GSTR1ATools.ExtractCDNURAFromJSon(gstr1AJson, dsGetGstr1A);
                    // The e-commerce schedules are extracted only when both flags are set.
                    // Otherwise those parts of the file are not passed to any extract call.
                    if (this.IsCorporateVersion && IsEcomScheduleVisible)
                    {
                        GSTR1ATools.ExtractSupecoSec52FromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractSupecoSec9Of5FromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractSupecoASec52FromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractSupecoASec9Of5FromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomB2BFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomB2BAFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomB2CFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomB2CAFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomUrp2BAFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomUrp2BFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomUrp2CFromJSon(gstr1AJson, dsGetGstr1A);
                        GSTR1ATools.ExtractEcomUrp2CAFromJSon(gstr1AJson, dsGetGstr1A);
                    }
                    IQueryable<Gstr1> dsGstr1 = from s in DatabaseContext.dbGstr1
                                                where s.ClientId == TaxPayerID && s.FormName == "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode
                                                select s;
                    // FirstOrDefaultAsync returns at most one row, so only one matching row is
                    // marked for removal.
                    var dr = await dsGstr1.FirstOrDefaultAsync();
                    if (dr != null)
                    {
                        // Remove only marks the row as Deleted; the row stays in the database
                        // until the context is saved.
                        DatabaseContext.dbGstr1.Remove(dr);
                    }
                    // DataSource is set before the save so that the later schedule marking and
                    // transaction count work on the imported return.
                    DataSource = dsGetGstr1A;
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    // The begin and completed events bracket the save. The save logs its own
                    // errors without throwing; a failed save leaves the new return Added, and no
                    // success message is shown.
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(this, null);
                    // The schedule marks and the transaction count are refreshed even when the
                    // save failed.
                    MarkSchedulesWithData(DataSource);
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                    if (DatabaseContext.Entry(DataSource).State == EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Any exception from the summary reload is logged in the same way as in the import
        /// handler.
        /// </summary>
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The counter is incremented once for each refresh request, before LoadSummary is
                // called.
                SummaryLoadCallNo++;
                // A checkbox that is null is treated as unchecked, so each filter then defaults to
                // false.
                LoadSummary(chkIncludeRejectPending?.IsChecked ?? false, chkIncludeRCMRecord?.IsChecked ?? false, chkDataScheduleOnly?.IsChecked ?? false);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
