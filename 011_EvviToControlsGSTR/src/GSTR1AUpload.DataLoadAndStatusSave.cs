/*
 * Saves and loads the GSTR1A working data of the upload control through two Entity Framework
 * contexts. SaveReturnStatusData replaces the stored return status rows for the current client,
 * filing period and form inside one transaction. In the corporate version it also prunes old
 * download tokens and inserts or updates the rest. LoadGSTR1AData finds or creates the Gstr1 entry
 * record and the Gstr1Return record for the same keys and publishes them through DataSource and
 * DataSourceReturn, then resets grid grouping and tab colours, adjusts the credit and debit note
 * columns and recounts transactions. Both methods set InProgress while working and log failures
 * instead of throwing them to the caller.
 */
using GenerateUDIN;

using Newtonsoft.Json;

using Syncfusion.UI.Xaml.Grid;

using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using WS = System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Saves the Return Status between form data entry and tile open for selected GSTR1A
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            // Starts as null so the dispose at the end can be skipped with ?. when the failure
            // happens before BeginTransaction returns.
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                // The transaction spans the status delete, the status inserts and the token
                // changes, so none of them stay stored unless the commit below is reached.
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // return status
                var statusexist = DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1A").ToList()?.ToObservableCollection();
                // Every stored status row for this client, period and GSTR1A is removed before
                // the current grid rows are added, so a save replaces the earlier set instead of
                // adding duplicates. All saves below run in one transaction committed at the end,
                // so a failure part way undoes the delete as well.
                if (statusexist != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(statusexist);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // Each status record and its error details are added together and saved one
                // record at a time.
                foreach (ReturnStatusModel ps in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(ps);
                    if (ps.ReturnStatusErrorDetails != null)
                    {
                        foreach (ReturnStatusModel.ReturnStatusErrorDetail et in ps.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(et);
                        }
                    }
                    // The error details share this save with their parent status record.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Final save for anything still pending after the loop, including the case where
                // DataSourceReturnStatus is empty and only the delete has run.
                await DatabaseReturnStatusContext.SaveChangesAsync();

                // Download tokens are maintained only in the corporate version; other versions
                // leave dbDownloadTokenDetail untouched.
                if (IsCorporateVersion)
                {
                    // Cut-off is two days before the current local time: a save at 10:00 removes
                    // tokens dated 10:00 two days earlier or older, while a token from 10:01 that
                    // day is kept.
                    var fromdate = DateTime.Now.AddDays(-2);
                    // ConfigureAwait(true) resumes on the captured context, so the code after the
                    // query, which also touches control properties, stays on the same thread.
                    var removalist = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1A" && s.TokenDate <= fromdate).ToListAsync().ConfigureAwait(true);
                    var removelist = removalist.ToObservableCollection();
                    if (removelist != null)
                    {
                        DatabaseReturnStatusContext.dbDownloadTokenDetail.RemoveRange(removelist);
                        await DatabaseReturnStatusContext.SaveChangesAsync();
                    }

                    // A null token list is skipped, leaving only the removal of expired tokens.
                    if (DataSourceTokenDetails != null)
                    {
                        foreach (var token in DataSourceTokenDetails)
                        {
                            // An Id of 0 marks a token not yet stored, so it is inserted. Any
                            // other Id, except a token just removed above, is attached as
                            // modified, so the existing row is updated.
                            if (token.Id == 0)
                                DatabaseReturnStatusContext.dbDownloadTokenDetail.Add(token);
                            else if (!removelist.Any(d => d.Id == token.Id))
                                DatabaseReturnStatusContext.Entry(token).State = System.Data.Entity.EntityState.Modified;
                            // Each token change is saved before the next token is processed.
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // Reached only when every step above succeeded; on an exception control jumps to
                // the catch, the transaction is disposed uncommitted, and IsFormDataChanged keeps
                // its value.
                tx.Commit();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR1A Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (System.Exception ex)
            {
                // The exception is logged and not rethrown, so callers awaiting this method cannot
                // tell success from failure by the task alone.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs on both the success and failure paths, and InProgress is cleared in either
            // case.
            tx?.Dispose();
            InProgress = false;
        }

        /// <summary>
        /// Setting GSTR1A data source
        /// </summary>
        public async Task LoadGSTR1AData()
        {
            try
            {
                // Without a context, filing period or view mode there is nothing to load;
                // listeners are still notified through LoadDataCompleted so they do not wait
                // forever.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    LoadDataCompleted?.Invoke(this, null);
                    return;
                }
                // The licence version is re-evaluated for the current licence year and financial
                // year on every load, before any data is read.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // A month of "00" skips loading the entry and return records, but the column
                // settings and the transaction count further down still run.
                if (Month != "00")
                {
                    Logger.Debug("Entered LoadGSTR1AData");
                    InProgress = true;
                    ProgressPanel.progressText = "Loading...";
                    // Awaiting the delay lets the dispatcher handle pending work, such as showing
                    // the progress text, before the queries start.
                    await Task.Delay(100);

                    // data entry
                    Gstr1 ds = await DatabaseContext.dbGstr1.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FormName == "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);
                    // One Gstr1 row exists per client, form, filing period and view mode; when
                    // none exists a new one is created and saved at once so Gstr1ID can be read
                    // from the stored row.
                    if (ds != null)
                    {
                        Gstr1ID = ds.Gstr1Id;
                        ProgressPanel.dbLastAction = "GSTR1A Loaded for " + FilingPeriod;
                    }
                    else
                    {
                        ds = DatabaseContext.dbGstr1.Create();
                        ds.ClientId = TaxPayerID;
                        ds.FilingPeriod = FilingPeriod;
                        ds.GSTIN = GSTIN;
                        ds.FormName = "GSTR1A";
                        ds.ViewMode = ViewMode;
                        DatabaseContext.dbGstr1.Add(ds);
                        await DatabaseContext.SaveChangesAsync();
                        Gstr1ID = ds.Gstr1Id;
                        ProgressPanel.dbLastAction = "GSTR1A Loaded for " + FilingPeriod;
                    }
                    // Applied on both paths, so a stored row always shows the control's current
                    // GSTIN rather than the stored value.
                    ds.GSTIN = GSTIN;
                    DataSource = ds;
                    // Totals are calculated from the record just assigned to DataSource.
                    LoadTotal(this);

                    InProgress = true;
                    // group column description
                    try
                    {
                        sfb2binv.GroupColumnDescriptions.Clear();
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfexpinv.GroupColumnDescriptions.Clear();
                        sfexpainv.GroupColumnDescriptions.Clear();
                        sfnil.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfTxpd.GroupColumnDescriptions.Clear();
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                        // The two extra HSN grids are cleared only in two cases: none of the three
                        // exclusions applies (financial year starting in 2024 or earlier, the
                        // excluded filing period, the bifurcation flag being false), or the API
                        // ASP name contains SANDBOX and the year falls in its range. Example: FY
                        // "2025-2026", period "052025", flag true gives 2025 > 2024, so no
                        // exclusion applies and both grids are cleared.
                        if (!(Convert.ToInt16(FY.Substring(0, 4)) <= 2024 || FilingPeriod == "042025" || IsHSNBifurcationInR1andR1AImplementedInProduction == false) || (GstSession?.ApiSetting?.ASPName?.ToUpper().Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                        {
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        }

                        // The e-commerce grids are touched only when the corporate version shows
                        // the e-commerce schedules.
                        if (IsCorporateVersion && IsEcomScheduleVisible)
                        {
                            sfSupEcoASec52.GroupColumnDescriptions.Clear();
                            sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                            sfSupEcoSec52.GroupColumnDescriptions.Clear();
                            sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                            sfEcomB2bainv.GroupColumnDescriptions.Clear();
                            sfEcomB2binv.GroupColumnDescriptions.Clear();
                            sfEcomB2cainv.GroupColumnDescriptions.Clear();
                            sfEcomB2cinv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        }
                    }
                    catch { }

                    //tabname color
                    try
                    {
                        // Every schedule tab is reset to black before the data for the new period
                        // is shown.
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Black;
                        TabExport.Foreground = System.Windows.Media.Brushes.Black;
                        TabExport_A.Foreground = System.Windows.Media.Brushes.Black;
                        TabNIL.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        TabATorATA.Foreground = System.Windows.Media.Brushes.Black;
                        TabAT.Foreground = System.Windows.Media.Brushes.Black;
                        TabATA.Foreground = System.Windows.Media.Brushes.Black;
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Black;
                        TabTxpd.Foreground = System.Windows.Media.Brushes.Black;
                        TabTxpdA.Foreground = System.Windows.Media.Brushes.Black;
                        TabDoc.Foreground = System.Windows.Media.Brushes.Black;
                        TabHSN.Foreground = System.Windows.Media.Brushes.Black;
                        if (IsCorporateVersion && IsEcomScheduleVisible)
                        {
                            TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Black;
                            TabSUPECO.Foreground = System.Windows.Media.Brushes.Black;
                            tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            TabSUPECOA.Foreground = System.Windows.Media.Brushes.Black;
                            tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                            TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Black;
                            TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                            tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Black;
                        }

                        // return data
                        Gstr1Return dsReturn = await DatabaseContext.dbGstr1Return.Where(s => s.ClientId == TaxPayerID && s.FormName == "GSTR1A" && s.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                        // The return record is looked up without the view mode, so one Gstr1Return
                        // is shared by all view modes of the same client, form and period.
                        if (dsReturn != null)
                        {
                            Gstr1RetId = dsReturn.Gstr1RetId;
                            // The summary date is shown as day-month-year with 24-hour time, and
                            // stays unchanged when the stored value is null.
                            if (dsReturn.SummaryAsOnDate != null) SummaryAsOnDate = dsReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");
                        }
                        else
                        {
                            dsReturn = new Gstr1Return();
                            dsReturn.ClientId = TaxPayerID;
                            dsReturn.FormName = "GSTR1A";
                            dsReturn.FilingPeriod = FilingPeriod;
                            // The new return record is saved immediately so Gstr1RetId can be read
                            // from it.
                            DatabaseContext.Entry(dsReturn).State = System.Data.Entity.EntityState.Added;
                            await DatabaseContext.SaveChangesAsync();
                            Gstr1RetId = dsReturn.Gstr1RetId;
                        }
                        DataSourceReturn = dsReturn;
                        // The handler is called with null sender and arguments once
                        // DataSourceReturn is set.
                        LoadReturnAckNo?.Invoke(null, null);
                        // Blank rows are added only after both data sources are assigned.
                        AddBlankRows(this);
                        txtGSTIN.Text = GSTIN;
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged but the method carries on to the column
                        // settings, so DataSource may be set while DataSourceReturn is not.
                        Logger.Error(ex);
                    }
                }
                // The credit and debit note grids show the place of supply, delink flag and, for
                // registered notes, reverse charge and invoice type, while the invoice number and
                // date columns cannot be edited.
                sfcdninv.Columns["PlaceOfSupply"].IsHidden = false;
                sfcdninv.Columns["ReverseCharge"].IsHidden = false;
                sfcdninv.Columns["InvoiceType"].IsHidden = false;
                sfcdninv.Columns["DelinkFlag"].IsHidden = false;
                sfcdninv.Columns["InvoiceNum"].IsReadOnly = true;
                sfcdninv.Columns["InvoiceDate"].IsReadOnly = true;

                // The unregistered note grids lock the original invoice number and date; the name
                // OrginalInvoiceNum must match the grid's column name, and an unknown name leads
                // to the outer catch.
                sfcdnurinv.Columns["PlaceOfSupply"].IsHidden = false;
                sfcdnurinv.Columns["DelinkFlag"].IsHidden = false;
                sfcdnurinv.Columns["OrginalInvoiceNum"].IsReadOnly = true;
                sfcdnurinv.Columns["OrginalInvoiceDate"].IsReadOnly = true;
                sfcdnainv.Columns["PlaceOfSupply"].IsHidden = false;
                sfcdnainv.Columns["ReverseCharge"].IsHidden = false;
                sfcdnainv.Columns["InvoiceType"].IsHidden = false;
                sfcdnainv.Columns["DelinkFlag"].IsHidden = false;
                sfcdnainv.Columns["InvoiceNum"].IsReadOnly = true;
                sfcdnainv.Columns["InvoiceDate"].IsReadOnly = true;

                sfcdnurainv.Columns["PlaceOfSupply"].IsHidden = false;
                sfcdnurainv.Columns["DelinkFlag"].IsHidden = false;
                sfcdnurainv.Columns["OrginalInvoiceNum"].IsReadOnly = true;
                sfcdnurainv.Columns["OrginalInvoiceDate"].IsReadOnly = true;

                // The count is taken after all data and grid changes above, and is skipped if any
                // of them threw into the outer catch.
                NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            Logger.Debug("Exit LoadGSTR1AData");
            // Cleared on every path that passes the early-return check, including after a logged
            // failure.
            InProgress = false;

            // Listeners are notified after the load finishes or fails, and also on the early
            // return above.
            LoadDataCompleted?.Invoke(this, null);
        }
    }
}
