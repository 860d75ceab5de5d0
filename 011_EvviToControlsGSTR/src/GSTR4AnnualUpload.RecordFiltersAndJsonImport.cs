/*
 * Lets the user switch each of six invoice and supply grids between showing every row and showing
 * only rows whose ctlUploadFlag is "V". It also replaces the stored GSTR-4 annual record with one
 * built from a chosen JSON file, and it reloads the summary. The filter handlers share one
 * sequence: drop any grouping, clear existing filters, optionally add a single equality predicate,
 * then refresh the view. The import reads the file, checks that its gstin and fp match the current
 * taxpayer, and picks one of two JSON shapes. It then fills a new model, removes the stored
 * record, makes the new model the DataSource, and saves it as an insert.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region B2BOR

        /// <summary>
        /// Button Click to Show only Those Records which have some Data Validation Error.
        /// Validation Error can be of any field.
        /// Check the Information Icon of ctlUploadFlag Column to see the reason of Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnB2BORErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            // The whole body sits in a try block so a grid or filter exception is logged through
            // Logger.DBError instead of escaping the async void handler.
            try
            {
                // blnDataValidationCompleted is the shared flag for a finished validation run;
                // when it is false the user gets a reminder to run Validate Data.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping and earlier filters are cleared first, so the predicate added next is
                // the only one on the grid.
                sfB2bor.GroupColumnDescriptions.Clear();
                sfB2bor.ClearFilters();
                // An Equals predicate on ctlUploadFlag with value "V" keeps only rows whose flag
                // is exactly "V", which the summary above ties to rows with validation errors.
                this.sfB2bor.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                // Predicates added to a column only reach the displayed rows when the view's
                // filter is refreshed.
                this.sfB2bor.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Undoes the error-only view on the B2BOR grid by removing grouping and every column
        /// filter, so all rows show again.
        /// </summary>
        private async void btnB2BORAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfB2bor.GroupColumnDescriptions.Clear();
                sfB2bor.ClearFilters();
                    // With no predicates left, this refresh brings back every row in the view.
                    this.sfB2bor.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion

        #region B2BR

        /// <summary>
        /// Shows only B2BR rows whose ctlUploadFlag equals "V", using the same clear, add predicate
        /// and refresh steps as the B2BOR grid.
        /// </summary>
        private async void btnB2BRErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Clearing first stops a "V" predicate from piling up beside an older one when the
                // button is pressed repeatedly.
                sfB2br.GroupColumnDescriptions.Clear();
                sfB2br.ClearFilters();
                this.sfB2br.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                this.sfB2br.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full B2BR list by clearing grouping and all filters, then refreshing the
        /// view.
        /// </summary>
        private async void btnB2BRAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfB2br.GroupColumnDescriptions.Clear();
                sfB2br.ClearFilters();
                this.sfB2br.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion

        #region B2BUR

        /// <summary>
        /// Button Click to Show only Those Records which have some Data Validation Error.
        /// Validation Error can be of any field.
        /// Check the Information Icon of ctlUploadFlag Column to see the reason of Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnB2BURErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // The B2BUR grid gets the same reset before its flag predicate is added.
                sfB2bur.GroupColumnDescriptions.Clear();
                sfB2bur.ClearFilters();
                this.sfB2bur.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                this.sfB2bur.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Brings back every B2BUR row once the error-only filter is no longer needed.
        /// </summary>
        private async void btnB2BURAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfB2bur.GroupColumnDescriptions.Clear();
                sfB2bur.ClearFilters();
                this.sfB2bur.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
        #endregion

        #region IMPS

        /// <summary>
        /// Button Click to Show only Those Records which have some Data Validation Error.
        /// Validation Error can be of any field.
        /// Check the Information Icon of ctlUploadFlag Column to see the reason of Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnIMPSErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Same pattern for the IMPS grid: reset grouping and filters, then filter
                // ctlUploadFlag on "V".
                sfImps.GroupColumnDescriptions.Clear();
                sfImps.ClearFilters();
                    this.sfImps.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                this.sfImps.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the IMPS grid so all its rows are visible again.
        /// </summary>
        private async void btnIMPSAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfImps.GroupColumnDescriptions.Clear();
                sfImps.ClearFilters();
                    this.sfImps.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion

        #region OutwardSupply

        /// <summary>
        /// Button Click to Show only Those Records which have some Data Validation Error.
        /// Validation Error can be of any field.
        /// Check the Information Icon of ctlUploadFlag Column to see the reason of Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnOutwardSupplyErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // The OutwardSupply grid is reset the same way before only its "V" rows are shown.
                sfOutwardSupply.GroupColumnDescriptions.Clear();
                sfOutwardSupply.ClearFilters();
                    this.sfOutwardSupply.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                this.sfOutwardSupply.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every OutwardSupply row again by removing all filters and grouping.
        /// </summary>
        private async void btnOutwardSupplyAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfOutwardSupply.GroupColumnDescriptions.Clear();
                sfOutwardSupply.ClearFilters();
                    this.sfOutwardSupply.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion

        #region InwardSupply

        /// <summary>
        /// Button Click to Show only Those Records which have some Data Validation Error.
        /// Validation Error can be of any field.
        /// Check the Information Icon of ctlUploadFlag Column to see the reason of Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnInwardSupplyErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show(@"First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // The InwardSupply grid follows the same steps, so its error view matches the
                // other five grids.
                sfInwardSupply.GroupColumnDescriptions.Clear();
                sfInwardSupply.ClearFilters();
                    this.sfInwardSupply.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                this.sfInwardSupply.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        /// <summary>
        /// Returns the InwardSupply grid to its unfiltered, ungrouped state.
        /// </summary>
        private async void btnInwardSupplyAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfInwardSupply.GroupColumnDescriptions.Clear();
                sfInwardSupply.ClearFilters();
                    this.sfInwardSupply.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }


        #endregion

        #region ImportJSON

        /// <summary>
        /// Replaces the stored GSTR-4 annual data for the current client, filing period and view
        /// mode with the contents of a chosen JSON file. It stops early on a licence or
        /// return-status block, a cancelled dialog, a GSTIN or filing-period mismatch, or a No at
        /// the confirmation prompt.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A licensed session whose LicenseVersion is false gets a renewal notice naming
                // FY, and nothing is imported.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Ledger Works Ltd - 0000-0000000");
                    return;
                }
                // A ReturnStatus containing "Return Filed" or "Submitted" blocks the import; a
                // null status passes, because each null-conditional check falls back to false.
                if ((this.ReturnStatus?.Contains("Return Filed") ?? false) || 
                   (this.ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show($"This action not allowed as your Return Status is {this.ReturnStatus}");
                    return;
                }

                // These section keys go to SetUploadFlag when the user says the file is already on
                // the portal. Besides the six grid sections, the list also holds TDSTCS and CMP.
                List<string> lstImportJsonUloadFlag = new List<string>() { "B2BOR", "B2BR", "B2BUR", "IMPS", "OutwardSupply", "InwardSupply", "TDSTCS", "CMP" };



                // Although the variable is named saveFileDialog, it is an open-file dialog limited
                // to .json files; only a Cancel result ends the handler here.
                System.Windows.Forms.OpenFileDialog saveFileDialog = new System.Windows.Forms.OpenFileDialog();
                saveFileDialog.Filter = "Json File(*.json) | *.json";
                saveFileDialog.Title = "Select GSTR4Annual Json File For Import";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                // The whole file is read into memory and deserialized with APITools.jsonSettings
                // into the full GSTR-4 annual shape.
                JsonModels.GSTR4AnnualJson jsonData = JsonConvert.DeserializeObject<GSTR4AnnualJson>(System.IO.File.ReadAllText(saveFileDialog.FileName), APITools.jsonSettings);
                // A null result or a null gstin is compared as an empty string, and any mismatch
                // with the taxpayer GSTIN stops the import before anything changes.
                if ((jsonData?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((jsonData?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                // The new model uses the same client id, filing period and view mode that the
                // lookup of the stored record uses further down.
                GSTR4Annual dsGetGSTR4AnnualModel = new GSTR4Annual();
                dsGetGSTR4AnnualModel.FilingPeriod = FilingPeriod;
                dsGetGSTR4AnnualModel.GSTIN = GSTIN;
                dsGetGSTR4AnnualModel.ViewMode = ViewMode;
                dsGetGSTR4AnnualModel.ClientId = TaxPayerID;

                // Header values default when absent: isnil and isreset to an empty string,
                // agg_turnover to 0.
                dsGetGSTR4AnnualModel.IsNil = jsonData?.isnil ?? "";
                dsGetGSTR4AnnualModel.IsReset = jsonData?.isreset ?? "";
                dsGetGSTR4AnnualModel.AggregateTurnover = jsonData?.agg_turnover ?? 0;

                try
                {
                    // When none of the six invoice or supply sections is present, the file is read
                    // a second time as the TDS/TCS and CMP-08 summary shape. For example, a file
                    // holding only TDS/TCS and CMP-08 data takes this branch, and one with a b2bor
                    // array takes the other.
                    if (jsonData.b2bor == null && jsonData.b2br == null && 
                        jsonData.b2bur == null && jsonData.imps == null && 
                        jsonData.insupply == null && jsonData.outsupply == null)
                    {
                        GSTR4AnnualTdsTcsCmp08SummaryJson oJsonData = JsonConvert.DeserializeObject<GSTR4AnnualTdsTcsCmp08SummaryJson>
                            (System.IO.File.ReadAllText(saveFileDialog.FileName), APITools.jsonSettings);
                        // The second deserialization is checked again, because it is a separate
                        // object from jsonData.
                        if ((oJsonData?.gstin ?? "") != GSTIN)
                        {
                            MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                            return;
                        }
                        if ((oJsonData?.fp ?? "") != FilingPeriod)
                        {
                            MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                            return;
                        }
                        // The prompt defaults to No, and answering No returns before the stored
                        // record is touched.
                        if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?",
                            "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                            return;

                        if (oJsonData != null)
                        {
                            // Both extractors write into the same model, so the CMP summary and
                            // the TDS/TCS data end up together in one record.
                            GSTR4AnnualTool.ExtractCmpSmryFromJSon(oJsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractTdsTcsFromJSon(oJsonData, dsGetGSTR4AnnualModel);
                        }
                    }
                    else
                    {
                        // The same GSTIN and filing-period checks run on jsonData for files that
                        // hold invoice or supply sections.
                        if ((jsonData?.gstin ?? "") != GSTIN)
                        {
                            MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                            return;
                        }
                        if ((jsonData?.fp ?? "") != FilingPeriod)
                        {
                            MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                            return;
                        }
                        if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?",
                            "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                            return;

                        if (jsonData != null)
                        {
                            // Each extractor fills one section of the shared model from the
                            // matching part of jsonData.
                            GSTR4AnnualTool.ExtractB2borFromJSon(jsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractB2brFromJSon(jsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractB2burFromJSon(jsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractImpsFromJSon(jsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractOutSupplyFromJSon(jsonData, dsGetGSTR4AnnualModel);
                            GSTR4AnnualTool.ExtractInSupplyFromJSon(jsonData, dsGetGSTR4AnnualModel);
                        }
                    }


                    // Finds the record stored for this client, filing period and view mode; Remove
                    // only marks it in the context, and the deletion goes to the database with the
                    // save below.
                    var add = await DatabaseContext.dbGstr4Annual
                        .Where(s => s.ClientId == TaxPayerID
                        && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    var o = add;
                    DatabaseContext.dbGstr4Annual.Remove(o);

                    // Dependent objects are prepared from the new model, and the model then
                    // becomes DataSource, which later steps read.
                    LoadDatasourceDependentObject(dsGetGSTR4AnnualModel);
                    DataSource = dsGetGSTR4AnnualModel;
                    // This prompt also defaults to No; Yes passes the section list above to
                    // SetUploadFlag before the save.
                    if (MessageBox.Show("Whether Json File you are importing is already uploaded on GST Portal?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        await SetUploadFlag(lstImportJsonUloadFlag, true, false);
                    }
                    // The new model is attached as Added, so the save inserts it as a new record
                    // in place of the removed one.
                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                    // SaveDataBegin and SaveDataCompleted are raised around the save; the
                    // null-conditional calls let the import run with no subscribers.
                    this.SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR4AnnualData();
                    this.SaveDataCompleted?.Invoke(this, null);

                    // The save logs its own errors, so a model still Added was not stored and
                    // no success message is shown.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
                catch (Exception ex)
                {
                    // Failures during extraction, removal or saving are logged here, and no
                    // success message is shown.
                    Logger.DBError(ex, this.ProgressPanel);
                }


            }
            catch (Exception ex)
            {
                // Catches failures from the licence check, the file dialog, reading or
                // deserializing the file, and the first header checks.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Rebuilds the summary display by calling LoadSummary; any exception is logged rather than
        /// thrown to the UI.
        /// </summary>
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion


    }
}
