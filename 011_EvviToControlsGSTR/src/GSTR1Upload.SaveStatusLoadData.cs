/*
 * Saves and loads the GSTR1 return data of this upload control through Entity Framework contexts.
 * SaveReturnStatusData replaces the stored return status rows and their error details for the
 * current client and filing period inside one transaction. In the corporate version it also prunes
 * and writes download tokens. LoadGSTR1Data finds or creates the GSTR1 record and its return
 * record, binds them, resets grid grouping and tab colours, and then adjusts the note grids'
 * columns and counts transactions. Both methods drive the shared InProgress flag and ProgressPanel
 * text, and the load ends by raising LoadDataCompleted so listeners know it finished.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Data = System.Data;
using System.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Public methods

        #region UI Methods
        /// <summary>
        /// Reads DataSourceReturnStatus and, in the corporate version, DataSourceTokenDetails.
        /// IsFormDataChanged is cleared only after the commit, so a failed save leaves that flag as
        /// it was.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            // Declared outside the try so the transaction can be disposed after the catch; it
            // stays null if BeginTransaction itself throws.
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // Selects every stored status row of this client and period whose form name is
                // exactly GSTR1; the list is built before RemoveRange, so the delete works on a
                // fixed set.
                var result = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1").ToList());
                if (result != null)
                {
                    // Old rows are deleted before the new ones are added, so status rows end up
                    // replaced rather than merged for this client, period and form. All saves run
                    // in one transaction committed at the end, so a failure undoes the delete.
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(result);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                foreach (var data in DataSourceReturnStatus)
                {
                    // Each status row and its error details are added and saved one row at a time;
                    // all these saves share the open transaction, so a later failing row also
                    // undoes the earlier ones.
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(data);
                    if (data.ReturnStatusErrorDetails != null)
                    {
                        foreach (var errorInfo in data.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(errorInfo);
                        }
                    }
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await DatabaseReturnStatusContext.SaveChangesAsync();
                if (IsCorporateVersion)
                {
                    // Pruning cutoff: a token is deleted when its TokenDate is at or before this
                    // moment two days ago. For example, with now at 10:00, a token stamped 10:00
                    // two days earlier is removed, while one stamped 10:01 stays.
                    DateTime tokenDate = DateTime.Now.AddDays(-2);
                    // Runs on the same context and transaction as the status writes, so these
                    // token deletes are undone with them on failure.
                    var data = new ObservableCollection<DownloadTokenDetailModel>(await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1" && s.TokenDate <= tokenDate).ToListAsync());
                    if (data != null)
                    {
                        DatabaseReturnStatusContext.dbDownloadTokenDetail.RemoveRange(data);
                        await DatabaseReturnStatusContext.SaveChangesAsync();
                    }
                    // When there are no token details the write loop is skipped, but the pruning
                    // above has still run.
                    if(DataSourceTokenDetails != null)
                    {
                        foreach (var tokenDetail in DataSourceTokenDetails)
                        {
                            // Id 0 marks a token that was never saved, so it is inserted; any
                            // other Id, except a token just removed above, is attached as Modified
                            // so that all of its columns are written back.
                            if (tokenDetail.Id == 0)
                            {
                                DatabaseReturnStatusContext.dbDownloadTokenDetail.Add(tokenDetail);
                            }
                            else if (!data.Any(d => d.Id == tokenDetail.Id))
                            {
                                DatabaseReturnStatusContext.Entry(tokenDetail).State = EntityState.Modified;
                            }
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }                   
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // Commit is reached only after all status and token writes succeed; any exception
                // jumps past it to the catch.
                tx.Commit();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR1 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception exDatabase)
            {
                // Errors are logged and shown through the progress panel, not rethrown, so callers
                // awaiting this method see no exception.
                Logger.DBError(exDatabase, ProgressPanel);
            }
            // Runs on both the success and failure paths; disposing a transaction that was never
            // committed rolls it back.
            tx?.Dispose();

            InProgress = false;
        }

        /// <summary>
        /// Loads the GSTR1 record for TaxPayerID, FilingPeriod and ViewMode into the grids. When
        /// none exists, empty records are created and saved, so a first visit to a period leaves
        /// rows in the database.
        /// </summary>
        public async Task LoadGSTR1Data()
        {
            try
            {
                // Without a context, period or view mode there is nothing to query. Listeners are
                // still notified so they do not wait, and InProgress is left untouched.
                if (DatabaseContext == null || string.IsNullOrEmpty(this.FilingPeriod) || string.IsNullOrEmpty(this.ViewMode))
                {
                    LoadDataCompleted?.Invoke(this, null);
                    return;
                }

                // Recomputed on every load before the Month check, so it holds even when the
                // lookup below is skipped.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // When Month is "00", the record lookup, binding and tab reset are skipped; only
                // the column setup and transaction count below run.
                if (this.Month != "00")
                {
                    Logger.Debug("Entered LoadGSTR1Data");

                    InProgress = true;
                    ProgressPanel.progressText = "Loading...";
                    // Awaiting the delay lets the UI thread handle pending work, such as showing
                    // the progress text, before the query starts.
                    await Task.Delay(100);
                    // Matches any form name other than GSTR1A, not only GSTR1, and takes the first
                    // hit; records created below are always given the form name GSTR1.
                    var data = await DatabaseContext.dbGstr1.FirstOrDefaultAsync(s => s.ClientId == this.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);
                    if (data != null)
                    {
                        this.Gstr1ID = data.Gstr1Id;
                        ProgressPanel.dbLastAction = "GSTR1 Loaded for " + this.FilingPeriod;
                    }
                    else
                    {
                        data = DatabaseContext.dbGstr1.Create();
                        data.ClientId = this.TaxPayerID;
                        data.FilingPeriod = this.FilingPeriod;
                        data.FormName = "GSTR1";
                        data.GSTIN = GSTIN;
                        data.ViewMode = this.ViewMode;
                        DatabaseContext.dbGstr1.Add(data);
                        // Gstr1Id is read after the save so it holds the key the database stored
                        // for the new row.
                        await DatabaseContext.SaveChangesAsync();
                        this.Gstr1ID = data.Gstr1Id;
                        ProgressPanel.dbLastAction = "GSTR1 Loaded for " + this.FilingPeriod;
                    }
                    // GSTIN is overwritten on loaded records too, so the bound record shows the
                    // control's current GSTIN; this change is not saved here.
                    data.GSTIN = GSTIN;
                    DataSource = data;
                    LoadTotal(this);
                    InProgress = true;
                    try
                    {
                        // Grouping is cleared on every schedule grid, so a newly loaded period
                        // starts ungrouped.
                        sfb2binv.GroupColumnDescriptions.Clear(); sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2clinv.GroupColumnDescriptions.Clear(); sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2csinv.GroupColumnDescriptions.Clear(); sfb2csainv.GroupColumnDescriptions.Clear();
                        sfexpinv.GroupColumnDescriptions.Clear(); sfexpainv.GroupColumnDescriptions.Clear();
                        sfnil.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Clear(); sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.GroupColumnDescriptions.Clear(); sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfTxpd.GroupColumnDescriptions.Clear(); sfTxpda.GroupColumnDescriptions.Clear();
                        sfDocIssue.GroupColumnDescriptions.Clear();

                            sfHSNSummary.GroupColumnDescriptions.Clear(); sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                        // The HSN B2B and B2C grids are cleared only when all three conditions
                        // hold: the first four characters of FY parse to a year above 2024 (an FY
                        // starting 2025 gives 2025), the period differs from "042025", and the
                        // flag is set. If FY is too short or not numeric, the parse throws and the
                        // empty catch swallows it, skipping the clears after it.
                        if(Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                        {
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear(); sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        }
                        if (IsCorporateVersion && IsEcomScheduleVisible)
                        {
                            sfSupEcoASec52.GroupColumnDescriptions.Clear(); sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                            sfSupEcoSec52.GroupColumnDescriptions.Clear(); sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                            sfEcomB2bainv.GroupColumnDescriptions.Clear(); sfEcomB2binv.GroupColumnDescriptions.Clear();
                            sfEcomB2cainv.GroupColumnDescriptions.Clear(); sfEcomB2cinv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2bainv.GroupColumnDescriptions.Clear(); sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                            sfEcomUrp2cainv.GroupColumnDescriptions.Clear(); sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        }
                    }
                    catch { }
                    try
                    {
                        // Tab header colours are reset to black on each load. The ecom tabs are
                        // reset only under the same corporate and ecom-visible condition used for
                        // their grids above.
                        TabB2BOrB2BA.Foreground = Brushes.Black; TabB2B.Foreground = Brushes.Black; TabB2BA.Foreground = Brushes.Black;
                        TabB2CLOrB2CLA.Foreground = Brushes.Black; TabB2CL.Foreground = Brushes.Black; TabB2CLA.Foreground = Brushes.Black;
                        TabB2CSOrB2CSA.Foreground = Brushes.Black; TabB2CS.Foreground = Brushes.Black; TabB2CSA.Foreground = Brushes.Black;
                        TabExportOrExport_A.Foreground = Brushes.Black; TabExport.Foreground = Brushes.Black; TabExport_A.Foreground = Brushes.Black;
                        TabNIL.Foreground = Brushes.Black;
                        TabCDNROrCDNRA.Foreground = Brushes.Black; TabCDNR.Foreground = Brushes.Black; TabCDNRA.Foreground = Brushes.Black;
                        TabCDNUROrCDNURA.Foreground = Brushes.Black; TabCDNUR.Foreground = Brushes.Black; TabCDNURA.Foreground = Brushes.Black;
                        TabATorATA.Foreground = Brushes.Black; TabAT.Foreground = Brushes.Black; TabATA.Foreground = Brushes.Black;
                        TabTxpdOrTxpda.Foreground = Brushes.Black; TabTxpd.Foreground = Brushes.Black; TabTxpdA.Foreground = Brushes.Black;
                        TabDoc.Foreground = Brushes.Black; TabHSN.Foreground = Brushes.Black;

                        if (IsCorporateVersion && IsEcomScheduleVisible)
                        {
                            TabSUPECOorSUBECOA.Foreground = Brushes.Black; TabSUPECO.Foreground = Brushes.Black;
                            tabSupecoCollectTaxSec52.Foreground = Brushes.Black; tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;

                            TabSUPECOA.Foreground = Brushes.Black; tabSupecoaCollectTaxSec52.Foreground = Brushes.Black; tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
                            TabEcomOrEcomA.Foreground = Brushes.Black; TabEcom.Foreground = Brushes.Black; tabEcomB2b.Foreground = Brushes.Black;
                            tabEcomB2c.Foreground = Brushes.Black; tabEcomUrp2b.Foreground = Brushes.Black; tabEcomUrp2c.Foreground = Brushes.Black;

                            TabEcomA.Foreground = Brushes.Black; tabEcomB2ba.Foreground = Brushes.Black; tabEcomB2ca.Foreground = Brushes.Black;
                            tabEcomUrp2ba.Foreground = Brushes.Black; tabEcomUrp2ca.Foreground = Brushes.Black;
                        }

                        // Unlike the GSTR1 lookup, this filter ignores ViewMode, so every view
                        // mode of a period shares one return record.
                        var dsReturn = await DatabaseContext.dbGstr1Return.FirstOrDefaultAsync(s => s.ClientId == this.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod);
                        if (dsReturn != null)
                        {
                            this.Gstr1RetId = dsReturn.Gstr1RetId;
                            if (dsReturn.SummaryAsOnDate != null)
                            {
                                // Shown as day-month-year with 24-hour time; a null date leaves
                                // the previous SummaryAsOnDate value in place.
                                this.SummaryAsOnDate = dsReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");
                            }
                        }
                        else
                        {
                            dsReturn = new Gstr1Return();
                            dsReturn.ClientId = this.TaxPayerID;
                            dsReturn.FilingPeriod = this.FilingPeriod;
                            dsReturn.FormName = "GSTR1";
                            // Marking the entry Added makes SaveChangesAsync insert it, after
                            // which Gstr1RetId holds the stored key.
                            DatabaseContext.Entry(dsReturn).State = EntityState.Added;
                            await DatabaseContext.SaveChangesAsync();
                            this.Gstr1RetId = dsReturn.Gstr1RetId;
                        }
                        this.DataSourceReturn = dsReturn;
                        // Raised with null sender and arguments after DataSourceReturn is set, so
                        // handlers can read the new return record.
                        this.LoadReturnAckNo?.Invoke(null, null);
                        AddBlankRows(this);
                        txtGSTIN.Text = GSTIN;
                    }
                    catch (Exception ex)
                    {
                        // A failure here is only logged; the column setup and count below still
                        // run.
                        Logger.Error(ex);
                    }

                }
                // These column settings run on every load, whatever the Month. On the sfcdninv,
                // sfcdnainv, sfcdnurinv and sfcdnurainv grids they show the place of supply and
                // delink columns, plus reverse charge and invoice type where present, and make the
                // invoice number and date columns read-only.
                sfcdninv.Columns["PlaceOfSupply"].IsHidden = false;
                sfcdninv.Columns["ReverseCharge"].IsHidden = false;
                sfcdninv.Columns["InvoiceType"].IsHidden = false;
                sfcdninv.Columns["DelinkFlag"].IsHidden = false;
                sfcdninv.Columns["InvoiceNum"].IsReadOnly = true;
                sfcdninv.Columns["InvoiceDate"].IsReadOnly = true;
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
                // Counted last, after DataSource is bound, so it reflects the data just loaded.
                NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after success and after a logged failure, so the busy indicator is cleared
            // and LoadDataCompleted is raised on both paths.
            InProgress = false;
            LoadDataCompleted?.Invoke(this, null);
        }
        #endregion
        #endregion
    }
}
