/*
 * Resets and filters the Syncfusion data grids on the upload screen, and fetches the ITC and cash
 * balance for the filing period. Each grid has a handler that removes grouping and filters so
 * every row shows again. Most grids also have an error handler that does the same and then keeps
 * only rows whose ctlUploadFlag column equals "V". The error handlers read the shared
 * blnDataValidationCompleted flag, which is set elsewhere. The balance handler calls
 * GetItcCashBalanceDataAsync and raises GetITCCashBalanceCompleted. It then replaces the balance
 * record in the DataSource list and in the database table, and points ITCCashBalance at the list's
 * first entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Core;
 
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload
    {
        #region Grid Refresh
        /// <summary>
        /// Shows every row of sfimpsa again: grouping and all column filters are removed, then the
        /// view is refreshed so the displayed rows follow the cleared state.
        /// </summary>
        private async void btnIMPSAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfimpsa.GroupColumnDescriptions.Clear();
                sfimpsa.ClearFilters();
                sfimpsa.View.RefreshFilter(false);
                // This is only a 100 ms pause; nothing in the handler runs after it.
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                // Any failure in the grid calls is logged through ProgressPanel. Otherwise it
                // would escape the async void handler and reach the dispatcher unhandled.
                Logger.DBError(Ex, ProgressPanel);               
                return;
            }

        }
        /// <summary>
        /// Narrows sfcdninv to the rows flagged "V" in ctlUploadFlag; the same clear-then-filter
        /// steps are repeated for each grid's error button below.
        /// </summary>
        private async void btnCDNRErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When validation has not run yet, the user only gets a notice; the handler does
                // not return here and still applies the filter.
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and existing filters are cleared first so the "V" predicate is the only
                // one left. Without ClearFilters, each click would add another predicate to the
                // column on top of any filters the user had set.
                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                
                // An Equals predicate on the string "V" keeps only rows whose ctlUploadFlag
                // matches it exactly.
                sfcdninv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                // Re-evaluates the view against the new predicate set so the grid shows only the
                // matching rows.
                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }

        /// <summary>
        /// Undoes the error filter on sfcdninv: with grouping and all predicates gone, every row is
        /// shown again.
        /// </summary>
        private async void btnCDNRAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();

                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);               
                return;
            }
        }


        /// <summary>
        /// Same flow as the sfcdninv error button, applied to sfcdnainv.
        /// </summary>
        private async void btnCDNRAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                sfcdnainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
                return;
            }
        }
        /// <summary>
        /// Restores all rows of sfcdnainv by clearing grouping and filters.
        /// </summary>
        private async void btnCDNRAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();

                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }


        /// <summary>
        /// Error-only view for sfcdnurinv, using the same ctlUploadFlag equals "V" predicate.
        /// </summary>
        private async void btnCDNURErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();
                // The column is looked up by its name, so a rename of ctlUploadFlag in the grid
                // definition has to be matched in every error handler here.
                sfcdnurinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfcdnurinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }

        /// <summary>
        /// Returns sfcdnurinv to the unfiltered, ungrouped view.
        /// </summary>
        private async void btnCDNURAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();

                sfcdnurinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);               
                return;
            }
        }


        /// <summary>
        /// Error-only view for sfcdnurainv, following the same clear, filter and refresh order.
        /// </summary>
        private async void btnCDNURAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();
                sfcdnurainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfcdnurainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }
        /// <summary>
        /// Full view for sfcdnurainv.
        /// </summary>
        private async void btnCDNURAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();

                sfcdnurainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }
        /// <summary>
        /// Error-only view for sftxos.
        /// </summary>
        private async void btnTXOSErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sftxos.GroupColumnDescriptions.Clear();
                sftxos.ClearFilters();
                sftxos.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sftxos.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }

        /// <summary>
        /// Full view for sftxos.
        /// </summary>
        private async void btnTXOSAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sftxos.GroupColumnDescriptions.Clear();
                sftxos.ClearFilters();

                sftxos.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }


        /// <summary>
        /// Error-only view for sftxosa.
        /// </summary>
        private async void btnTXOSAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sftxosa.GroupColumnDescriptions.Clear();
                sftxosa.ClearFilters();
                sftxosa.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sftxosa.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
                return;
            }
        }
        /// <summary>
        /// Full view for sftxosa.
        /// </summary>
        private async void btnTXOSAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sftxosa.GroupColumnDescriptions.Clear();
                sftxosa.ClearFilters();

                sftxosa.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }


        /// <summary>
        /// Error-only view for sfAT.
        /// </summary>
        private async void btnATErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();
                sfAT.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfAT.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }

        /// <summary>
        /// Full view for sfAT.
        /// </summary>
        private async void btnATAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();

                sfAT.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
                return;
            }
        }


        /// <summary>
        /// Error-only view for sfATA.
        /// </summary>
        private async void btnATAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();
                sfATA.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfATA.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }
        /// <summary>
        /// Full view for sfATA.
        /// </summary>
        private async void btnATAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();

                sfATA.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);               
                return;
            }
        }



        /// <summary>
        /// Error-only view for sfAdadj.
        /// </summary>
        private async void btnATADJErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfAdadj.GroupColumnDescriptions.Clear();
                sfAdadj.ClearFilters();
                sfAdadj.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfAdadj.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
                return;
            }
        }

        /// <summary>
        /// Full view for sfAdadj.
        /// </summary>
        private async void btnATADJAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfAdadj.GroupColumnDescriptions.Clear();
                sfAdadj.ClearFilters();

                sfAdadj.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
                return;
            }
        }


        /// <summary>
        /// Error-only view for sfATAadj.
        /// </summary>
        private async void btnATAADJErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }


                sfATAadj.GroupColumnDescriptions.Clear();
                sfATAadj.ClearFilters();
                sfATAadj.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = "V" });

                sfATAadj.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex
            )
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }
        /// <summary>
        /// Full view for sfATAadj, the last grid handled in this region.
        /// </summary>
        private async void btnATAADJAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                sfATAadj.GroupColumnDescriptions.Clear();
                sfATAadj.ClearFilters();

                sfATAadj.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception Ex
            )
            {
                Logger.DBError(Ex, ProgressPanel);                
                return;
            }
        }

        #endregion
        

        /// <summary>
        /// Fetches the balance for ReturnPeriodForFiling and, on success, stores it in memory and
        /// in the database. InProgress is set true for the duration and reset after the try/catch,
        /// so it returns to false whether the call succeeds, fails or throws.
        /// </summary>
        private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blanked first so a message from an earlier action is not shown while the request
                // runs.
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // GetItcCashBalanceDataAsync catches its own exceptions, so a failed request
                // arrives here as a response object rather than an exception.
                var TxnOutcmpt = await GetItcCashBalanceDataAsync(GstSession, ReturnPeriodForFiling);
                // The outcome text is shown whether or not the call succeeded.
                ProgressPanel.apiLastAction = TxnOutcmpt.TxnOutcome;

                // Subscribers are notified on success before RespObj is checked for null, so they
                // can receive a successful response that carries no object.
                if (TxnOutcmpt.IsSuccess)
                {
                    // Raise ITC Cash Balance in common terms
                    GetITCCashBalanceCompleted?.Invoke(this, TxnOutcmpt);

                    ProgressPanel.apiLastAction = TxnOutcmpt.TxnOutcome;
                    // With no response object nothing is replaced, and the earlier balance stays
                    // in the list, the table and ITCCashBalance.
                    if (TxnOutcmpt.RespObj != null)
                    {
                        // Remove the existing items
                        if (DataSource.ItcCashBalDetails != null)
                        {
                            // The item currently held in ITCCashBalance is removed before the new
                            // one is added, so the list holds the fresh record in place of the old
                            // one. When the list itself is null, this swap is skipped.
                            DataSource.ItcCashBalDetails.Remove(ITCCashBalance);
                            DataSource.ItcCashBalDetails.Add(TxnOutcmpt.RespObj);
                        }
                        // Looks up the stored row for this return by Gstr4Id. Only the first match
                        // is removed, so at most one older row is replaced per click.
                        var TempItcCashBal = DatabaseContext.dbGstr4ITCCashBalanceDetails.Where(x => x.Gstr4Id == DataSource.Gstr4Id)
                                                                                     .FirstOrDefault();
                        if (TempItcCashBal != null)
                        {
                            DatabaseContext.dbGstr4ITCCashBalanceDetails.Remove(TempItcCashBal);
                        }
                        // The delete and the insert both stay pending until the single
                        // SaveChangesAsync call writes them.
                        DatabaseContext.dbGstr4ITCCashBalanceDetails.Add(TxnOutcmpt.RespObj);
                        await DatabaseContext.SaveChangesAsync();

                        // Takes the first list entry rather than RespObj itself. After the swap,
                        // the new record is first only if the list held nothing else; for example,
                        // with [old] it becomes [new], but with [old, other] it becomes [other,
                        // new] and ITCCashBalance gets other.
                        ITCCashBalance = DataSource.ItcCashBalDetails.FirstOrDefault();

                    }

                }
            }
            catch (Exception Ex)
            {
                // Errors from the event subscribers, the list update or the database save are
                // logged here, and InProgress is still reset below.
                Logger.DBError(Ex, ProgressPanel);                
            }
            InProgress = false;
        }

        /// <summary>
        /// Wraps the API call that downloads the cash and ITC balance for the given session and
        /// return period. A new APIClient is created per call and disposed by the using block once
        /// the response has arrived.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr4.ITCCashBalanceDetails>> GetItcCashBalanceDataAsync(API.APISession ApiSession, string ReturnPeriod)
        {
            // Starts from a newly constructed response, so the method has an object to return even
            // when the call throws.
            TxnRespWithObj<Gstr4.ITCCashBalanceDetails> RetVal = new TxnRespWithObj<Gstr4.ITCCashBalanceDetails>();

            try
            {
                using (APIClient oAPIClient = new APIClient())
                {
                    RetVal = await oAPIClient.APIGetGstr4CashandItcBalanceDetails(ApiSession, ReturnPeriod);
                }
            }
            catch (Exception Ex)
            {
                // On an exception the error is logged and the RetVal built above is returned
                // unchanged, so callers never receive null from this method.
                Logger.DBError(Ex, ProgressPanel);
                return RetVal;
            }

            return RetVal;
        }
    }
}
