/*
 * Downloads GSTR-2B data when the button is clicked and stores it per filing period, either for
 * every month of the financial year that has begun (when Month is "00") or for the single selected
 * FilingPeriod. Before a stored period is replaced, the reconciliation flags on the old record are
 * copied onto matching entries of the downloaded one. The old rows are then removed, and the new
 * object is marked Added and saved through SaveGSTR2BData. DownloadDataCompleted, SaveDataBegin
 * and SaveDataCompleted mark each stage, while DataSource, Month, InProgress, the progress panel's
 * last-action text and DsAPICallingLog are shared with the rest of the control. At the end the
 * generation date is shown, and if the call log holds Database or Error entries the log grid is
 * grouped by category.
 */
#region Library files
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
#endregion

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {
        // Download GSTR-2B Async
        private async void DownloadDataButtonClick(object sender, RoutedEventArgs e)
        {
            //Validation Check
            if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
            {
                // Stops users whose AlreadyLicenseUser is true but whose LicenseVersion is false
                // before any API or database work, so nothing below runs for them.
                MessageBox.Show("Your Renewal is due for F.Y." + FY + ". Contact Sample Vendor Company - 000-0000000");
                return;
            }
            // Clears the last-action text so the panel does not show the outcome of an earlier
            // click while this run starts.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            try
            {
                // If the prompt is declined, no download happens, but the generation-date update
                // below still runs on whatever DataSource already holds.
                if (MessageBox.Show("Do you want to download GSTR-2B?", "Download GSTR-2B Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    #region Response
                    // The log is created on first use and emptied on every confirmed run, so the
                    // category check at the end is not affected by entries left from earlier runs.
                    if (DsAPICallingLog == null) { DsAPICallingLog = new ObservableCollection<APICallingLog>(); }
                    DsAPICallingLog.Clear();
                    #endregion
                    if (Month == "00")   //Download full data of the year 
                    {
                        ProgressPanel.apiLastAction = "";
                        // InProgress stays true for the whole run, across all months in the yearly
                        // path, and is cleared only after the outer try finishes.
                        InProgress = true;
                        // Builds the twelve periods as MMYYYY: April to December take the first
                        // four characters of FY and January to March take characters five to
                        // eight. For example, FY "2023-2024" gives "042023" through "122023", then
                        // "012024" through "032024". An FY shorter than nine characters throws
                        // here, and the outer catch handles it.
                        string[] FilingPeriod = { "04" + FY.Substring(0, 4) ?? "", "05" + FY.Substring(0, 4) ?? "", "06" + FY.Substring(0, 4) ?? "", "07" + FY.Substring(0, 4) ?? "", "08" + FY.Substring(0, 4) ?? "", "09" + FY.Substring(0, 4) ?? "", "10" + FY.Substring(0, 4) ?? "", "11" + FY.Substring(0, 4) ?? "", "12" + FY.Substring(0, 4) ?? "", "01" + FY.Substring(5, 4) ?? "", "02" + FY.Substring(5, 4) ?? "", "03" + FY.Substring(5, 4) ?? "" };
                        foreach (var strFilingPeriod in FilingPeriod)
                        {
                            // Prefixing "01" and parsing as ddMMyyyy gives the first day of the
                            // period. Because the periods are in calendar order, the first one
                            // that starts in the future ends the loop. On 15 August 2023 with FY
                            // "2023-2024", April to August are fetched and the loop breaks at
                            // "092023".
                            if (DateTime.ParseExact("01" + strFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture) <= DateTime.Now)
                            {
                                // Month follows the period being fetched while the loop runs and
                                // is set back to "00" after it.
                                Month = strFilingPeriod.Substring(0, 2);
                                // Awaiting the short delay hands control back to the UI thread
                                // once before each request, so pending work such as the Month
                                // change can be processed.
                                await Task.Delay(20);
                                // Each period is handled on its own. When a response is not
                                // successful, that month is skipped without touching the database,
                                // and the loop moves on to the next period.
                                TxnRespWithObj<Gstr2B> objSvcResp2B = await GetGstr2BFullDataAsync(GstSession, GSTIN, strFilingPeriod);
                                ProgressPanel.apiLastAction = objSvcResp2B.TxnOutcome;
                                if (objSvcResp2B.IsSuccess)
                                {
                                    // Subscribers receive the response before any flags are copied
                                    // onto it and before anything is removed or saved.
                                    DownloadDataCompleted?.Invoke(this, objSvcResp2B);
                                    ProgressPanel.apiLastAction = objSvcResp2B.TxnOutcome;
                                    // Rows are identified by TaxPayerID and period. This check
                                    // decides between replacing a stored period and inserting a
                                    // new one.
                                    if (DatabaseContext.dbGstr2B.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod) != null)
                                    {
                                        // When the response has no object, nothing is removed or
                                        // saved for this period, but SaveDataCompleted is still
                                        // raised afterwards.
                                        if (objSvcResp2B.RespObj != null)
                                        {
                                            // All stored rows for the period are loaded because
                                            // more than one may exist. Only the first of them
                                            // supplies the flags copied below.
                                            List<Gstr2B> ds2B = await DatabaseContext.dbGstr2B.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod).ToListAsync();
                                            if (ds2B != null)
                                            {
                                                Gstr2B Dss2B = ds2B.FirstOrDefault();
                                                try
                                                {
                                                    // A section copies flags only when both the stored
                                                    // and the downloaded lists have entries. Otherwise
                                                    // the downloaded entries keep the flag they arrived
                                                    // with.
                                                    if (Dss2B.DocB2b != null && Dss2B.DocB2b.Count() > 0 && objSvcResp2B.RespObj.DocB2b != null && objSvcResp2B.RespObj.DocB2b.Count() > 0)
                                                    {
                                                        foreach (var itemDocB2b in objSvcResp2B.RespObj.DocB2b)
                                                        {
                                                            // B2B entries are matched on Ctin. A downloaded
                                                            // entry with no stored match gets flag 0.
                                                            itemDocB2b.ReconcilationFlag = Dss2B?.DocB2b?.FirstOrDefault(x => x.Ctin == itemDocB2b.Ctin)?.ReconcilationFlag ?? 0;
                                                        }
                                                    }
                                                    if (Dss2B.DocB2ba != null && Dss2B.DocB2ba.Count() > 0 && objSvcResp2B.RespObj.DocB2ba != null && objSvcResp2B.RespObj.DocB2ba.Count() > 0)
                                                    {
                                                        foreach (var itemDocB2ba in objSvcResp2B.RespObj.DocB2ba)
                                                        {
                                                            // Amended B2B entries are also matched on Ctin.
                                                            itemDocB2ba.ReconcilationFlag = Dss2B?.DocB2ba?.FirstOrDefault(x => x.Ctin == itemDocB2ba.Ctin)?.ReconcilationFlag ?? 0;
                                                        }
                                                    }
                                                    if (Dss2B.DocCdnr != null && Dss2B.DocCdnr.Count() > 0 && objSvcResp2B.RespObj.DocCdnr != null && objSvcResp2B.RespObj.DocCdnr.Count() > 0)
                                                    {
                                                        foreach (var itemDocCdnr in objSvcResp2B.RespObj.DocCdnr)
                                                        {
                                                            // Credit and debit notes are matched on Ctin, so
                                                            // the first stored note with the same Ctin
                                                            // supplies the flag.
                                                            itemDocCdnr.ReconcilationFlag = Dss2B?.DocCdnr?.FirstOrDefault(x => x.Ctin == itemDocCdnr.Ctin)?.ReconcilationFlag ?? 0;
                                                        }
                                                    }
                                                    if (Dss2B.DocCdnra != null && Dss2B.DocCdnra.Count() > 0 && objSvcResp2B.RespObj.DocCdnra != null && objSvcResp2B.RespObj.DocCdnra.Count() > 0)
                                                    {
                                                        foreach (var itemDocCdnra in objSvcResp2B.RespObj.DocCdnra)
                                                        {
                                                            // Amended notes are matched on Ctin.
                                                            itemDocCdnra.ReconcilationFlag = Dss2B?.DocCdnra?.FirstOrDefault(x => x.Ctin == itemDocCdnra.Ctin)?.ReconcilationFlag ?? 0;
                                                        }
                                                    }
                                                    if (Dss2B.DocImpgSez != null && Dss2B.DocImpgSez.Count() > 0 && objSvcResp2B.RespObj.DocImpgSez != null && objSvcResp2B.RespObj.DocImpgSez.Count() > 0)
                                                    {
                                                        foreach (var itemDocImpgSez in objSvcResp2B.RespObj.DocImpgSez)
                                                        {
                                                            // Import and SEZ entries are matched on BillOfEntryNumber.
                                                            itemDocImpgSez.ReconcilationFlag = Dss2B?.DocImpgSez?.FirstOrDefault(x => x.BillOfEntryNumber == itemDocImpgSez.BillOfEntryNumber)?.ReconcilationFlag ?? 0;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // If copying flags fails, the error is logged and
                                                    // the replace still goes ahead. The old rows are
                                                    // removed and the new object saved, possibly with
                                                    // only the earlier sections carrying copied flags.
                                                    Logger.Error(ex);
                                                }
                                                // Every stored row for this client and period is
                                                // marked for removal, so after the save only the
                                                // downloaded object remains for that period.
                                                if (ds2B.Count > 1)
                                                {
                                                    DatabaseContext.dbGstr2B.RemoveRange(ds2B);
                                                }
                                                else
                                                {
                                                    DatabaseContext.dbGstr2B.Remove(Dss2B);
                                                }
                                            }
                                            // The downloaded object becomes the control's
                                            // DataSource. Marking it Added makes the following
                                            // save insert it together with the removals marked
                                            // above.
                                            DataSource = objSvcResp2B.RespObj;
                                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                            SaveDataBegin?.Invoke(this, null);
                                            await SaveGSTR2BData();
                                        }
                                        SaveDataCompleted?.Invoke(this, null);
                                    }
                                    else
                                    {
                                        // A period with no stored row is inserted directly. There
                                        // is no old record, so no flags are copied.
                                        DataSource = objSvcResp2B.RespObj;
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        SaveDataBegin?.Invoke(this, null);
                                        await SaveGSTR2BData();
                                        SaveDataCompleted?.Invoke(this, null);
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Puts the selection back to the whole year once the loop ends, whether it
                        // ran through all twelve periods or stopped early at a future month.
                        Month = "00";
                    }
                    else
                    {
                        ProgressPanel.apiLastAction = "";
                        InProgress = true;
                        // The single-period path uses the FilingPeriod property directly instead
                        // of building the year's list.
                        TxnRespWithObj<Gstr2B> objSvcResp2B = await GetGstr2BFullDataAsync(GstSession, GSTIN, FilingPeriod);
                        ProgressPanel.apiLastAction = objSvcResp2B.TxnOutcome;
                        if (objSvcResp2B.IsSuccess)
                        {
                            DownloadDataCompleted?.Invoke(this, objSvcResp2B);
                            ProgressPanel.apiLastAction = objSvcResp2B.TxnOutcome;
                            if (DatabaseContext.dbGstr2B.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod) != null)
                            {
                                if (objSvcResp2B.RespObj != null)
                                {
                                    List<Gstr2B> ds2B = await DatabaseContext.dbGstr2B.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod).ToListAsync();
                                    if (ds2B != null)
                                    {
                                        Gstr2B Dss2B = ds2B.FirstOrDefault();
                                        try
                                        {
                                            // The flag copying that follows uses the same sections
                                            // and match keys as the yearly loop, applied to the
                                            // selected period only.
                                            if (Dss2B.DocB2b != null && Dss2B.DocB2b.Count() > 0 && objSvcResp2B.RespObj.DocB2b != null && objSvcResp2B.RespObj.DocB2b.Count() > 0)
                                            {
                                                foreach (var itemDocB2b in objSvcResp2B.RespObj.DocB2b)
                                                {
                                                    // B2B and amended B2B entries match on Ctin, notes
                                                    // and amended notes on Ctin, and import and
                                                    // SEZ entries on BillOfEntryNumber.
                                                    itemDocB2b.ReconcilationFlag = Dss2B?.DocB2b?.FirstOrDefault(x => x.Ctin == itemDocB2b.Ctin)?.ReconcilationFlag ?? 0;
                                                }
                                            }
                                            if (Dss2B.DocB2ba != null && Dss2B.DocB2ba.Count() > 0 && objSvcResp2B.RespObj.DocB2ba != null && objSvcResp2B.RespObj.DocB2ba.Count() > 0)
                                            {
                                                foreach (var itemDocB2ba in objSvcResp2B.RespObj.DocB2ba)
                                                {
                                                    itemDocB2ba.ReconcilationFlag = Dss2B?.DocB2ba?.FirstOrDefault(x => x.Ctin == itemDocB2ba.Ctin)?.ReconcilationFlag ?? 0;
                                                }
                                            }
                                            if (Dss2B.DocCdnr != null && Dss2B.DocCdnr.Count() > 0 && objSvcResp2B.RespObj.DocCdnr != null && objSvcResp2B.RespObj.DocCdnr.Count() > 0)
                                            {
                                                foreach (var itemDocCdnr in objSvcResp2B.RespObj.DocCdnr)
                                                {
                                                    itemDocCdnr.ReconcilationFlag = Dss2B?.DocCdnr?.FirstOrDefault(x => x.Ctin == itemDocCdnr.Ctin)?.ReconcilationFlag ?? 0;
                                                }
                                            }
                                            if (Dss2B.DocCdnra != null && Dss2B.DocCdnra.Count() > 0 && objSvcResp2B.RespObj.DocCdnra != null && objSvcResp2B.RespObj.DocCdnra.Count() > 0)
                                            {
                                                foreach (var itemDocCdnra in objSvcResp2B.RespObj.DocCdnra)
                                                {
                                                    itemDocCdnra.ReconcilationFlag = Dss2B?.DocCdnra?.FirstOrDefault(x => x.Ctin == itemDocCdnra.Ctin)?.ReconcilationFlag ?? 0;
                                                }
                                            }
                                            if (Dss2B.DocImpgSez != null && Dss2B.DocImpgSez.Count() > 0 && objSvcResp2B.RespObj.DocImpgSez != null && objSvcResp2B.RespObj.DocImpgSez.Count() > 0)
                                            {
                                                foreach (var itemDocImpgSez in objSvcResp2B.RespObj.DocImpgSez)
                                                {
                                                    itemDocImpgSez.ReconcilationFlag = Dss2B?.DocImpgSez?.FirstOrDefault(x => x.BillOfEntryNumber == itemDocImpgSez.BillOfEntryNumber)?.ReconcilationFlag ?? 0;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Error(ex);
                                        }
                                        // As in the yearly path, all stored rows for the period
                                        // are marked for removal before the downloaded object is
                                        // added.
                                        if (ds2B.Count > 1)
                                        {
                                            DatabaseContext.dbGstr2B.RemoveRange(ds2B);
                                        }
                                        else
                                        {
                                            DatabaseContext.dbGstr2B.Remove(Dss2B);
                                        }
                                    }
                                }
                                // The downloaded object replaces DataSource and is marked Added,
                                // and SaveDataBegin and SaveDataCompleted are raised around the
                                // save.
                                DataSource = objSvcResp2B.RespObj;
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR2BData();
                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                }
                // After the yearly loop, DataSource holds the last period that was saved, so the
                // date shown is from that month. A null or default date clears the text.
                if (DataSource != null && DataSource.GenerationDate != null && DataSource.GenerationDate != default(DateTime))
                {
                    // The date is formatted day-month-year with dashes. For example, 14 August
                    // 2023 becomes "14-08-2023".
                    GenerationDate = DataSource.GenerationDate.Value.ToString("dd-MM-yyyy");
                }
                else
                {
                    GenerationDate = "";
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the download ends the run, and in the yearly path the
                // remaining months are not attempted.
                Logger.APIError(ex, ProgressPanel);
            }
            // This sits outside the try, so the busy state is cleared both after success and after
            // a logged exception.
            InProgress = false;
            try
            {
                if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                {
                    // The log view changes only when at least one entry is in the Database or
                    // Error category. A log with other categories alone leaves the grid and
                    // selectedTabIndex as they are.
                    if (DsAPICallingLog.Where(a => a.ResponseCategory == "Database").Count() > 0 || DsAPICallingLog.Where(a => a.ResponseCategory == "Error").Count() > 0)
                    {
                        // Clearing the grouping before adding it again keeps ResponseCategory from
                        // being grouped twice when the button is clicked more than once.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        // With groups expanded automatically, the Database and Error entries are
                        // visible without being opened by hand, and selectedTabIndex is then set
                        // to 8.
                        sfDownloadLog.AutoExpandGroups = true;
                        selectedTabIndex = 8;
                    }
                }
            }
            catch { }
        }
    }
}
