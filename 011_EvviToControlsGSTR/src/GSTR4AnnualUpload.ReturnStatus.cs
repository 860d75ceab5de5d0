/*
 * Handles the annual GSTR-4 upload control's status work: it bolds the tabs whose schedules hold
 * meaningful rows, loads stored return-status rows for the current client and filing period, and
 * asks the API for fresh status on rows not yet confirmed. MarkSchedulesWithData reads a
 * GSTR4Annual object and only changes font weights. LoadReturnStatusData replaces
 * DataSourceReturnStatus with rows from the database. btnCheckReturnStatus_Click then walks that
 * same collection, updates its rows in place and calls SaveReturnStatusData, raising events before
 * and after the save. Both async paths set InProgress while they run and clear it afterwards, even
 * when an exception was caught and logged.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Globalization;

using EvviTo.Core;
using EvviTo.API;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Annual_Upload.xaml
    /// </summary>
    /// 
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// A row counts as data when any listed text field is non-null or any listed amount is
        /// greater than zero. A null amount compares as false against 0, so null, zero and negative
        /// amounts all count as empty. For example, a B2BOR row with every text field null and only
        /// Rate = 5 still makes the tab bold.
        /// </summary>
        private void MarkSchedulesWithData(GSTR4Annual dsGSTR4Annual)
        {
            try
            {
                //Reset the default weights
                TabB2BOR.FontWeight = System.Windows.FontWeights.Regular;
                TabB2BR.FontWeight = System.Windows.FontWeights.Regular;
                TabB2BUR.FontWeight = System.Windows.FontWeights.Regular;
                TabIMPS.FontWeight = System.Windows.FontWeights.Regular;
                TabOutwardSupply.FontWeight = System.Windows.FontWeights.Regular;
                TabInwardSupply.FontWeight = System.Windows.FontWeights.Regular;
                TabTdsTcs.FontWeight = System.Windows.FontWeights.Regular;
                TabCmp.FontWeight = System.Windows.FontWeights.Regular;
                TabGSTNSummary.FontWeight = System.Windows.FontWeights.Regular;

                // If dsGSTR4Annual or the collection is null, the `?.` yields null and `null > 0`
                // is false, so the tab keeps its regular weight. The same holds for every check
                // below.
                if (dsGSTR4Annual != null && dsGSTR4Annual.B2BOR?.Where(x => !(
                x.Ctin == null &&
                x.PlaceOfSupply == null &&
                x.TradeName == null &&
                (!(x.Rate > 0)) &&
                (!(x.TaxableValue > 0)))).Count() > 0)
                {
                    TabB2BOR.FontWeight = System.Windows.FontWeights.Bold;
                    // FontWeight is an inherited WPF property, so the grid is set back to Regular
                    // explicitly. If the grid sits under the tab, this stops it taking on the
                    // tab's bold.
                    sfB2bor.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.B2BR?.Where(x => !(
                 x.Ctin == null &&
                 x.PlaceOfSupply == null &&
                 (!(x.Rate > 0)) &&
                 (!(x.TaxableValue > 0)))).Count() > 0)
                {
                    TabB2BR.FontWeight = System.Windows.FontWeights.Bold;
                    sfB2br.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.B2BUR?.Where(x=>!
                   (x.ReverseCharge ==null &&
                   x.PlaceOfSupply == null &&
                   x.TradeName == null &&
                   x.CounterpartyPAN == null &&
                   x.SupplyType == null &&
                   (!(x.Rate > 0)) &&
                   (!(x.TaxableValue > 0)))).Count() > 0)
                {
                    TabB2BUR.FontWeight = System.Windows.FontWeights.Bold;
                    sfB2bur.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.Imps?.Where(x => !(x.PlaceOfSupply == null && 
                (!(x.Rate > 0)) && 
                (!(x.TaxableValue > 0)) && 
                (!(x.IgstAmount > 0)) && 
                (!(x.CessAmount > 0)))).Count() > 0)
                {
                    TabIMPS.FontWeight = System.Windows.FontWeights.Bold;
                    sfImps.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.OutSupply?.Where(x => !(
                (!(x.Rate > 0)) && 
                (!(x.TaxableValue > 0)) && 
                (!(x.IgstAmount > 0)) && 
                (!(x.CgstAmount > 0)) && 
                (!(x.SgstAmount > 0)) && 
                (!(x.CessAmount > 0)))).Count() > 0)
                {
                    TabOutwardSupply.FontWeight = System.Windows.FontWeights.Bold;
                    sfOutwardSupply.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.InSupply?.Where(x => !(
                (!(x.Rate > 0)) &&
                (!(x.TaxableValue > 0)) &&
                (!(x.IgstAmount > 0)) &&
                (!(x.CgstAmount > 0)) &&
                (!(x.SgstAmount > 0)) &&
                (!(x.CessAmount > 0)))).Count() > 0)
                {
                    TabInwardSupply.FontWeight = System.Windows.FontWeights.Bold;
                    sfInwardSupply.FontWeight = System.Windows.FontWeights.Regular;
                }

                // TDS/TCS rows are tested on Ctin and on the gross, CGST and SGST amounts only.
                if (dsGSTR4Annual != null && dsGSTR4Annual.TdsTcsSummaryData?.Where(x => !(x.Ctin == null &&
                (!(x.GrossValue > 0)) &&
                (!(x.CgstAmount > 0)) &&
                (!(x.SgstAmount > 0)))).Count() > 0)
                {
                    TabTdsTcs.FontWeight = System.Windows.FontWeights.Bold;
                    sfTdsTcs.FontWeight = System.Windows.FontWeights.Regular;
                }

                if (dsGSTR4Annual != null && dsGSTR4Annual.Cmp08SummaryData?.Where(x => !(
                (!(x.InterestCessAmount > 0)) &&
                (!(x.InterestCgstAmount > 0)) &&
                (!(x.InterestIgstAmount > 0)) &&
                (!(x.InterestSgstAmount > 0)) &&
                (!(x.InwardSupplyCessAmount > 0)) &&
                (!(x.InwardSupplyCgstAmount > 0)) &&
                (!(x.InwardSupplyIgstAmount > 0)) &&
                (!(x.InwardSupplySgstAmount > 0)) &&
                (!(x.InwardSupplyTaxableValue > 0)) &&
                (!(x.OutSupplyCessAmount > 0)) &&
                (!(x.OutSupplyCgstAmount > 0)) &&
                (!(x.OutSupplySgstAmount > 0)) &&
                (!(x.OutSupplyTaxableValue > 0)) &&
                (!(x.TaxPaymentCessAmount > 0)) &&
                (!(x.TaxPaymentCgstAmount > 0)) &&
                (!(x.TaxPaymentIgstAmount > 0)) &&
                (!(x.TaxPaymentSgstAmount > 0)))).Count() > 0)
                {
                    // For this schedule only the tab is bolded; no grid weight is set.
                    TabCmp.FontWeight = System.Windows.FontWeights.Bold;
                }
                // The summary tab depends only on at least one row having a non-empty GSTIN;
                // amounts are not checked.
                if (dsGSTR4Annual != null && dsGSTR4Annual.Gstr4Summary?.Where(x => 
                !string.IsNullOrEmpty(x.GSTIN)).Count() > 0)
                {
                    TabGSTNSummary.FontWeight = System.Windows.FontWeights.Bold;
                    sfDownloadedSummary.FontWeight = System.Windows.FontWeights.Regular;
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through is logged to the progress panel, and tabs already set
                // keep their weights.
                Logger.DBError(ex, ProgressPanel);
            }
        }


        public async Task LoadReturnStatusData()
        {
            try
            {
                // An early return here leaves InProgress untouched, because it has not yet been
                // set.
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;

                Logger.Debug("Entered LoadReturnStatusData");

                // FilingPeriod is read as two month digits followed by four year digits. For
                // example, "032024" gives month 3, which becomes "Mar-2024" under an English
                // culture. A shorter string makes Substring throw, and the catch below logs it.
                var MonthString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(System.Convert.ToInt16(FilingPeriod.Substring(0, 2))) + "-" + FilingPeriod.Substring(2, 4);
                ProgressPanel.progressText = "Loading .. " + MonthString;
                InProgress = true;

                //Configure to use lazy loading  
                (this.DatabaseReturnStatusContext).Configuration.LazyLoadingEnabled = true;
                // The source is cleared before the query runs, so if loading fails the rows from
                // the previous period are no longer shown.
                this.DataSourceReturnStatus = new System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>();

                // Rows are matched by TaxPayerID and FilingPeriod, and must carry either of the
                // two form names.
                var l = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID &&
                                          s.FilingPeriod == FilingPeriod && (s.FormName == "GSTR4X" || s.FormName == "GSTR4Annual")).ToListAsync();

                var o = new System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>(l);
                if (o != null)
                {
                    this.DataSourceReturnStatus = o;
                }
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs after the try/catch, so the busy state ends whether loading succeeded or
            // failed.
            InProgress = false;
        }

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed during the check
            // cannot cause a null call.
            var evnt = FYChanged;
            evnt?.Invoke(sender, e);
        }

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {

        }

        /// <summary>
        /// Only rows whose CheckedFlag is not 1 are queried, one awaited API call at a time.
        /// apiLastAction ends up holding the outcome of the last call made.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        TxnRespWithObj<ReturnStatusModel> txnresp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnresp.TxnOutcome;
                        if (txnresp.IsSuccess == true)
                        {
                            if (txnresp.RespObj != null)
                            {
                                // A status code beginning with "P" sets CheckedFlag to 1, so later
                                // clicks skip that row. Other codes leave the flag unchanged, and
                                // the row is queried again next time.
                                if (txnresp.RespObj.StatusCode?.ToString().StartsWith("P") == true)
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                // Missing status, remark and acknowledgement values are stored as
                                // empty strings rather than null.
                                RetStatus.StatusCode = txnresp?.RespObj?.StatusCode ?? ""; ;
                                RetStatus.Remark = txnresp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnresp?.RespObj?.AcknowledgementNo ?? "";
                                // The error details are assigned as returned, which may be null.
                                RetStatus.ReturnStatusErrorDetails = txnresp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed call resets the flag to 0, so the row is retried on the
                            // next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }
                // These events and the save run even when DataSourceReturnStatus is null. If an
                // exception occurs inside the loop, the remaining rows are not queried and the
                // save is skipped.
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                // The begin and completed events wrap the awaited save. The completed event is
                // raised only if the save does not throw.
                await this.SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }
    }
}
