/*
 * Handles the grid context-menu actions, clipboard paste, financial-year selection and the load,
 * save and JSON import of one GSTR-2B record for the current taxpayer and filing period. Load
 * finds or creates the record, sets Gstr2BID and DataSource, then binds the grids. Import replaces
 * any stored record for the same client and period with one built from a downloaded JSON file.
 * Both import and Save go through the shared DatabaseContext, so whatever is pending in it is
 * saved together. Progress text and InProgress bracket each database call, and errors are logged
 * to the progress panel rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// Builds a report heading from the filing period and the grid's Tag, with an empty string
        /// if the Tag is null, and passes it to the shared preview routine along with taxpayer
        /// details.
        /// </summary>
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu item's parent context menu was opened on a grid, so its PlacementTarget
                // gives the grid whose sheet is being previewed.
                var Item = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                Tools.SharedMethod.OnPreviewSheetClick(sender
                      , new ReportHeaderDetailsEventArgs
                      {
                          ReportHeading = $"GSTR-2B - {FilingPeriod} - {Item?.Tag ?? ""}",
                          GSTIN = GSTIN,
                          TaxpayerName = TaxPayerName,
                          TradeName = TradeName
                      });
            }
            catch (Exception ex) { Logger.Error(ex); }

        }

        /// <summary>
        /// Export goes straight to the shared helper, which receives the original sender to work
        /// out which grid to export.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Tools.SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Tools.SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Adds blank rows of the grid's row type before the paste is applied, so pasted lines have
        /// rows to fill.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting on newlines and subtracting one counts line breaks: "a\nb\n" splits
                // into three pieces, so two rows are added.
                int PasteRows = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;
                var grid = (sender as SfDataGrid);
                // The items source is typed dynamic so Add can be called on whatever collection
                // the grid is bound to.
                dynamic CurrFirstRow = grid.ItemsSource;
                var rowType = grid.CurrentItem.GetType();
                for (int i = 0; i < PasteRows; i++)
                {
                    // Each new row copies the type of the current item and is tied to the loaded
                    // record through Gstr2BId; with no current item this throws and is only
                    // logged.
                    dynamic newRow = Activator.CreateInstance(rowType);
                    newRow.Gstr2BId = Gstr2BID;
                    CurrFirstRow.Add(newRow);
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        public async Task SaveGSTR2BData()
        {
            try
            {
                Logger.Debug($"Entered {nameof(SaveGSTR2BData)}");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // Saves everything pending in the shared context, including removals and additions
                // queued by the import.
                await DatabaseContext.SaveChangesAsync();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "Local: GSTR2B Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug($"Exited {nameof(SaveGSTR2BData)}");
                // Runs only after a successful save, so schedule markers reflect stored data.
                MarkSchedulesWithData(DataSource);
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Outside the try block, so the busy flag is cleared whether or not the save failed.
            InProgress = false;
        }

        public async Task LoadGSTR2BData()
        {
            try
            {
                // A month of "00" skips the record lookup, but the schedules are still marked and
                // the grids rebound with the current DataSource.
                if (Month != "00")
                {
                    if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod))
                        return;

                    Logger.Debug($"Entered {nameof(LoadGSTR2BData)}");

                    ProgressPanel.progressText = "Loading...";
                    InProgress = true;
                    var PreloadGstr2B = await DatabaseContext.dbGstr2B.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod);
                    var getGstr2B = PreloadGstr2B;
                    if (getGstr2B == null)
                    {
                        var newGstr2B = DatabaseContext.dbGstr2B.Create();
                        newGstr2B.ClientId = TaxPayerID;
                        newGstr2B.FilingPeriod = FilingPeriod;
                        newGstr2B.GSTIN = GSTIN;
                        DatabaseContext.dbGstr2B.Add(newGstr2B);
                        // Saved at once so the database supplies the generated Gstr2BId that
                        // pasted rows and child data use.
                        await DatabaseContext.SaveChangesAsync();
                        Gstr2BID = newGstr2B.Gstr2BId;
                        ProgressPanel.dbLastAction = $"GSTR2B Created for {FilingPeriod}";
                        getGstr2B = newGstr2B;
                    }
                    else
                    {
                        Gstr2BID = getGstr2B.Gstr2BId;
                        ProgressPanel.dbLastAction = $"GSTR2B Loaded for {FilingPeriod}";
                    }
                    // The loaded record takes the current GSTIN, which changes the tracked entity
                    // and marks the form's context as dirty until the next save.
                    getGstr2B.GSTIN = GSTIN;
                    DataSource = getGstr2B;
                    // A null or default date shows as blank; otherwise 5 March 2024 would display
                    // as "05-03-2024".
                    if (DataSource != null && DataSource.GenerationDate != null && (DataSource.GenerationDate) != default(DateTime))
                        GenerationDate = ((DateTime)DataSource.GenerationDate).ToString("dd-MM-yyyy");
                    else
                        GenerationDate = "";
                }
                MarkSchedulesWithData(DataSource);
                await AssignItemSourceToGrid();
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            InProgress = false;
        }

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            { 
                // For an unlicensed or demo copy, a year whose first four digits are earlier than
                // the previous FY's start year is reset to the current FY. For example, "2021-22"
                // against a previous FY starting 2023 is reset, since 2021 < 2023.
                if (!string.IsNullOrEmpty(FY))
                    if (string.IsNullOrEmpty(LicenseYear) || (LicenseYear?.ToUpper()?.Contains("DEMO") ?? false))
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                        {
                            MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Sample Vendor Co., Sampletown at 0000-0000000");
                            FY = Shared.GetCurrFY();
                            FYChanged?.Invoke(sender, e);
                            return;
                        }
            }
            catch {}
            // FYChanged is raised exactly once on every path, including after a swallowed parsing
            // error.
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Imports a downloaded GSTR-2B JSON file, refusing files whose GSTIN or return period
        /// differ from the open taxpayer's.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select Downloaded Json File of GSTR-2B";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                var dataJson = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonModels.GSTR2BJson>(System.IO.File.ReadAllText(openFileDialog.FileName), API.APITools.jsonSettings);
                // A file that fails to deserialize gives an empty GSTIN here, so it is rejected by
                // this check.
                if ((dataJson?.data?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((dataJson?.data?.rtnprd ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                var dsGetGstr2B = new Gstr2B();
                dsGetGstr2B.FilingPeriod = FilingPeriod;
                dsGetGstr2B.GSTIN = GSTIN;
                dsGetGstr2B.ClientId = TaxPayerID;
                if (dataJson != null)
                {
                    // The presence of the e-commerce block under non-reverse-charge supplies
                    // selects the newer summary layout.
                    if (dataJson?.data?.itcsumm?.itcavl?.nonrevsup?.ecom != null)
                    {
                        GSTR2BTools.ExtractSummaryFromJSonJan2024Onwards(dataJson, dsGetGstr2B);
                    }
                    else
                    {
                        GSTR2BTools.ExtractSummaryFromJSon(dataJson, dsGetGstr2B);
                    }
                    // Every stored record for this client and period is removed, so after saving
                    // only the imported record remains.
                    var existingData =await DatabaseContext.dbGstr2B.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod).ToListAsync();
                    if (existingData != null)
                        foreach (var item in existingData)
                        {
                            DatabaseContext.dbGstr2B.Remove(item);
                        }

                    DataSource = dsGetGstr2B;
                    // Marking the new record Added means the removals and this insert are sent in
                    // the same SaveChanges call.
                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;

                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR2BData();
                    SaveDataCompleted?.Invoke(this, null);
                    if (DataSource != null && DataSource.GenerationDate != null && (DataSource.GenerationDate) != default(DateTime))
                        GenerationDate = ((DateTime)DataSource.GenerationDate).ToString("dd-MM-yyyy");
                    else
                        GenerationDate = "";
                    // SaveGSTR2BData logs failures instead of throwing, so an entity still in the
                    // Added state means the save did not happen and no success message is shown.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    // The id is read after the save so it holds the value the database generated.
                    Gstr2BID = DataSource.Gstr2BId;
                    MessageBox.Show("Imported Successfully");
                }

            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
    }
}
