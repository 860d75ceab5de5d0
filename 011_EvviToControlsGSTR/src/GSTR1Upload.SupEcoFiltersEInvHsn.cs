/*
 * Handles events for several sections of a GSTR-1 upload screen: filter buttons for three
 * e-commerce supply grids, two buttons that open public GST portal pages in the shell, and two
 * autofill buttons that rebuild the HSN B2B or B2C summary from the e-invoice HSN summary
 * download. The filter handlers reset grouping and filters on one grid and may restrict it to rows
 * by ctlUploadFlag. Both autofill handlers use the same download helper and follow the same steps:
 * reject the all-months period, ask for confirmation, download, discard the existing summary rows,
 * then map each downloaded entry into a new row. They rely on state shared across the partial
 * class, such as DataSource, DatabaseContext, Gstr1ID, FilingPeriod and ProgressPanel.
 */
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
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
        #region E-Commerce Supplies

        #region Supplies Sec 9(5) and Sec 52

        /// <summary>
        /// Shows only the rows of sfSupEcoSec9Of5 whose ctlUploadFlag equals "V";
        /// blnDataValidationCompleted is read here but is set elsewhere by the validation step.
        /// </summary>
        private async void btnSupEcoSec9Of5ErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping and earlier filters are cleared first, so the predicate added next is
                // the only active one and the grid shows a flat list.
                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                sfSupEcoSec9Of5.ClearFilters();
                // The column is looked up by its mapping name, so the grid must define a
                // ctlUploadFlag column; if it does not, the access fails and the catch logs the
                // exception.
                sfSupEcoSec9Of5.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                // Re-applies the column predicates to the view so that the visible rows match the
                // filter just added.
                sfSupEcoSec9Of5.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full sfSupEcoSec9Of5 list by removing grouping and filters without adding
        /// any predicate.
        /// </summary>
        private async void btnSupEcoSec9Of5AllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                sfSupEcoSec9Of5.ClearFilters();
                sfSupEcoSec9Of5.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the same steps as the sfSupEcoSec9Of5 error view to the sfSupEcoASec52 grid,
        /// keeping only rows whose ctlUploadFlag equals "V".
        /// </summary>
        private async void btnSupEcoASec52ErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                sfSupEcoASec52.ClearFilters();
                sfSupEcoASec52.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfSupEcoASec52.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full sfSupEcoASec52 list by clearing grouping and filters.
        /// </summary>
        private async void btnSupEcoASec52AllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                sfSupEcoASec52.ClearFilters();
                sfSupEcoASec52.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the same "V" filter on ctlUploadFlag to the sfSupEcoASec9Of5 grid after clearing
        /// its grouping and filters.
        /// </summary>
        private async void btnSupEcoASec9Of5ErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                sfSupEcoASec9Of5.ClearFilters();
                sfSupEcoASec9Of5.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });
                sfSupEcoASec9Of5.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full sfSupEcoASec9Of5 list by clearing grouping and filters.
        /// </summary>
        private async void btnSupEcoASec9Of5AllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                sfSupEcoASec9Of5.ClearFilters();
                sfSupEcoASec9Of5.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        #endregion

        #region Advisory Notes

        /// <summary>
        /// Opens the advisory notes document through explorer.exe; any failure to start the process
        /// is only logged and is not shown to the user.
        /// </summary>
        private void btnAdvisoryNotes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PrivacyPolicy");
                Process.Start("explorer.exe", "https://tutorial.gst.gov.in/downloads/news/updated_advisory_new_table1415_cr23892_sj_10.01.2024.pdf");
                Logger.Debug("Exited PrivacyPolicy");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #region HSN Summary

        /// <summary>
        /// Replaces the HSN B2B summary with the b2b part of the e-invoice HSN summary for the
        /// current filing period, after the user confirms.
        /// </summary>
        private async void btnAutofillEInvHSNSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the All selection. The autofill needs a single filing month, so it stops
                // here before any state changes.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Only a Yes answer continues; on No the method skips to the InProgress reset with
                // nothing changed.
                if (MessageBox.Show("This will delete existing entries in HSN-B2B Summary and Autofill from e-Invoice HSN Summary. Do you want to Auto Fill e-Invoice HSN Summary.?", "Download e-Invoice HSN Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading e-Invoice HSN Summary...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    var res = await GetEInvHsnSummaryAsync(GstSession, GSTIN, FilingPeriod);
                    // Every level of the response down to hsn_b2b, and DataSource itself, must be
                    // non-null. Otherwise the existing summary is left as it is and only the
                    // outcome text is reported.
                    if (res.IsSuccess && res.RespObj != null && res.RespObj.hsn != null && res.RespObj.hsn.hsn_b2b != null && DataSource != null)
                    {
                        // Only rows with a positive HsnSumId are passed to RemoveRange on the
                        // context set; rows with an id of zero or less are simply dropped when the
                        // collection is replaced below.
                        if (DataSource?.HsnB2BSummary != null && DataSource?.HsnB2BSummary?.Where(x => x.HsnSumId > 0)?.Count() > 0)
                        {
                            DatabaseContext.dbGstr1HsnB2BSum.RemoveRange(DataSource.HsnB2BSummary.Where(x => x.HsnSumId > 0).ToList());
                        }

                        // Replacing the collection discards all earlier rows, so the summary
                        // afterwards holds exactly the downloaded entries.
                        DataSource.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();
                        foreach (var i in res.RespObj.hsn.hsn_b2b.ToList())
                        {
                            // Each downloaded entry becomes one row tied to the current Gstr1ID,
                            // with ActionFlag and ctlUploadFlag empty. Missing numeric values
                            // become 0 and a missing uqc becomes "", so an entry without qty or
                            // uqc gets Quantity 0 and UnitOfMeasure "".
                            Gstr1.HsnB2BSummaryDetail b2b = new Gstr1.HsnB2BSummaryDetail();
                            b2b.Gstr1Id = Gstr1ID;
                            b2b.ActionFlag = "";
                            b2b.CGSTAmt = i?.camt ?? 0;
                            b2b.CheckSum = i.chksum;
                            b2b.ctlUploadFlag = "";
                            b2b.Description = i.desc;
                            b2b.UserDescription = i.user_desc;
                            b2b.HsnSac = i.hsn_sc;
                            b2b.IGSTAmt = i?.iamt ?? 0;
                            b2b.InvCessAmt = i?.csamt ?? 0;
                            b2b.Quantity = i?.qty ?? 0;
                            b2b.Rate = (i?.rt ?? 0);
                            b2b.SGSTAmt = i?.samt ?? 0;
                            b2b.SNo = i?.num ?? 0;
                            b2b.TaxableValue = i?.txval ?? 0;
                            b2b.UnitOfMeasure = i.uqc ?? "";
                            DataSource.HsnB2BSummary.Add(b2b);
                        }
                    }

                    // The outcome is reported whether or not the response passed the checks above,
                    // so a failed download still shows its result.
                    ProgressPanel.apiLastAction = res.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after success, after the No answer, or after a logged exception; the early
            // return for month "00" happens before InProgress is ever set.
            InProgress = false;
        }

        /// <summary>
        /// Updates the progress text, then forwards the session and GSTIN, together with the
        /// class's FilingPeriod and LogUploadDownloadJson settings, to EInvoiceAPI and returns its
        /// response unchanged.
        /// </summary>
        private async Task<TxnRespWithObj<EvviTo.JsonModels.EinvHsnSummaryJson>> GetEInvHsnSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            ProgressPanel.progressText = "Converting Response....";
            return await EInvoiceAPI.GetEinvHsnSummaryAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
        }

        /// <summary>
        /// Opens the portal's HSN/SAC search page through explorer.exe; errors are only logged.
        /// </summary>
        private void btnSearchHSN_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered btnSearchHSN_Click");
                Process.Start("explorer.exe", "https://services.gst.gov.in/services/searchhsnsac");
                Logger.Debug("Exited btnSearchHSN_Click");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Works like the B2B autofill, but reads hsn_b2c, removes stored rows through
        /// dbGstr1HsnB2CSum and rebuilds HsnB2CSummary.
        /// </summary>
        private async void btnAutofillEInvHSNSummaryB2C_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                if (MessageBox.Show("This will delete existing entries in HSN-B2C Summary and Autofill from e-Invoice HSN Summary. Do you want to Auto Fill e-Invoice HSN Summary.?", "Download e-Invoice HSN Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading e-Invoice HSN Summary...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    var res = await GetEInvHsnSummaryAsync(GstSession, GSTIN, FilingPeriod);
                    // Requires the same chain of non-null checks as the B2B path, ending at
                    // hsn_b2c; if any check fails, HsnB2CSummary is left untouched.
                    if (res.IsSuccess && res.RespObj != null && res.RespObj.hsn != null && res.RespObj.hsn.hsn_b2c != null && DataSource != null)
                    {
                        // As in the B2B path, only rows with a positive HsnSumId go to RemoveRange
                        // before the collection is replaced.
                        if (DataSource?.HsnB2CSummary != null && DataSource?.HsnB2CSummary?.Where(x => x.HsnSumId > 0)?.Count() > 0)
                        {
                            DatabaseContext.dbGstr1HsnB2CSum.RemoveRange(DataSource.HsnB2CSummary.Where(x => x.HsnSumId > 0).ToList());
                        }

                        DataSource.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();
                        foreach (var i in res.RespObj.hsn.hsn_b2c.ToList())
                        {
                            // Uses the same field mapping and the same defaults of 0 and "" as the
                            // B2B rows, linked to the current Gstr1ID.
                            Gstr1.HsnB2CSummaryDetail b2c = new Gstr1.HsnB2CSummaryDetail();
                            b2c.Gstr1Id = Gstr1ID;
                            b2c.ActionFlag = "";
                            b2c.CGSTAmt = (i?.camt ?? 0);
                            b2c.CheckSum = i.chksum;
                            b2c.ctlUploadFlag = "";
                            b2c.Description = i.desc;
                            b2c.UserDescription = i.user_desc;
                            b2c.HsnSac = i.hsn_sc;
                            b2c.IGSTAmt = (i?.iamt ?? 0);
                            b2c.InvCessAmt = (i?.csamt ?? 0);
                            b2c.Quantity = (i?.qty ?? 0);
                            b2c.Rate = (i?.rt ?? 0);
                            b2c.SGSTAmt = (i?.samt ?? 0);
                            b2c.SNo = i?.num ?? 0;
                            b2c.TaxableValue = i?.txval ?? 0;
                            b2c.UnitOfMeasure = i.uqc ?? "";
                            DataSource.HsnB2CSummary.Add(b2c);
                        }
                    }

                    ProgressPanel.apiLastAction = res.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Clears the busy state on every path that set it, including the No answer and logged
            // exceptions.
            InProgress = false;
        }
        #endregion
    }
}
