/*
 * Downloads GSTR-1 data from the portal through GetGstr1FullDataAsync when the user closes a
 * schedule drop-down, either for one filing period or for each month of a financial year that has
 * already started. For every schedule the user did not tick, child rows from a locally saved
 * "Download Data" record replace what the portal returned, so only the ticked schedules are
 * refreshed. The old record is then removed, and the merged response is marked Added and saved,
 * usually through SaveGSTR1Data. State is shared through lstDownloadSchedules, Month, DataSource,
 * DatabaseContext and DsAPICallingLog, and the work runs in a fixed order: clear the log, fetch,
 * merge, remove, save, refresh totals, save return status, then show the log on errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Dynamic;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using DataSource = EvviTo.Core.Gstr1;
using Syncfusion.UI.Xaml.ScrollAxis;
using System.Globalization;
using System.Data.SqlClient;
using System.Windows.Threading;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using System.Reflection.Emit;
using System.Windows.Markup;
using DataGrid = System.Windows.Controls.DataGrid;
using Clipboard = System.Windows.Clipboard;
using ListBox = System.Windows.Controls.ListBox;
using GenerateUDIN;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using ProgressBar = System.Windows.Controls.ProgressBar;
using Size = System.Windows.Size;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.Windows.Tools.Controls;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Xml.Linq;
using Syncfusion.Windows.Controls;
using EvviTo;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Handles closing of the schedule drop-down. After confirmation it downloads the chosen
        /// schedules for one month or a whole year, keeps unselected schedules from the local copy,
        /// saves the result, and then shows the log if any call failed.
        /// </summary>
        async private void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // The try covers everything from the question to the totals refresh. An exception from
            // a request, a merge, a save or a FY parse jumps straight to the catch, which skips
            // LoadTotal, the transaction count and any remaining months of a yearly run.
            try
            {
                // The dialog blocks until it is answered. Only Yes runs the download, the merge,
                // the save and the totals refresh. No falls through to the reset, status and log
                // steps after the try.
                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The log collection is created once and cleared on each run, so the error
                    // check at the end looks only at this run's calls.
                    if (DsAPICallingLog == null)
                    {
                        // The collection is created only on the first run and the same instance is
                        // reused afterwards, so anything that already holds a reference to it
                        // keeps seeing the current run's entries after the Clear below.
                        DsAPICallingLog = new System.Collections.ObjectModel.ObservableCollection<APICallingLog>();
                    }
                    DsAPICallingLog.Clear();
                    // A new list on each run, so selections from an earlier download do not carry
                    // over.
                    lstDownloadSchedules = new List<string>();
                    // Each checked item's Content text becomes a schedule code, and these codes
                    // must match exactly the strings tested below (for example "B2B" or
                    // "DOC_ISSUE"). With nothing checked the list is empty, so every schedule with
                    // a saved copy is taken from the local copy instead of the portal result.
                    foreach (CheckListBoxItem item in (ObservableCollection<object>)((((DropDownButtonAdv)sender).Content as CheckListBox).SelectedItems))
                    {
                        // The sender must be a DropDownButtonAdv whose Content is a CheckListBox
                        // with CheckListBoxItem entries. Otherwise the cast or the null result of
                        // "as" throws, and the catch logs it before any request is made. A code
                        // that appears twice is added twice, which does not change the Contains
                        // checks.
                        lstDownloadSchedules.Add(item.Content.ToString());
                    }

                    // Both branches use this variable. In the yearly loop each month's response
                    // replaces the previous one, and nothing reads it once the loop ends.
                    EvviTo.API.TxnRespWithObj<EvviTo.Core.Gstr1> txnResp;
                    // Cleared so that a stale message from an earlier action is not shown while
                    // this run starts.
                    ProgressPanel.apiLastAction = "";
                    // InProgress is reset after the try block, so it is cleared even when an
                    // exception is logged.
                    InProgress = true;

                    // Month "00" selects the whole financial year. Any other value downloads only
                    // FilingPeriod.
                    if (Month == "00")
                    {
                        // The top panel is locked for the whole yearly loop so the period cannot
                        // change while it runs. It is re-enabled after the try block on every
                        // path.
                        docTopPanel.IsEnabled = false;
                        // The period array is fully built from FY before any request is sent. A FY
                        // shorter than nine characters makes Substring throw, so the catch is
                        // reached before the first month is fetched.
                        string[] filingPeriods;
                        // FY is read as "yyyy-yyyy": Substring(0, 4) gives the start year and
                        // Substring(5, 4) gives the end year. For example, "2023-2024" gives
                        // "042023" through "122023", then "012024" to "032024". For "2017-2018"
                        // the list starts at July, so it has nine periods instead of twelve.
                        if (FY == "2017-2018")
                        {
                            // Each entry is an "MMyyyy" string, the same form that
                            // GetGstr1FullDataAsync receives and that the saved-row query compares
                            // with FilingPeriod.
                            filingPeriods = new string[] { "07" + this.FY.Substring(0, 4), "08" + this.FY.Substring(0, 4), "09" + this.FY.Substring(0, 4),
                                "10" + this.FY.Substring(0, 4), "11"+ this.FY.Substring(0, 4), "12" + this.FY.Substring(0, 4), "01" + this.FY.Substring(5, 4),
                                "02" + this.FY.Substring(5, 4), "03" + this.FY.Substring(5, 4) };
                        }
                        else
                        {
                            // Only the two four-digit years are read from FY. The character at
                            // index 4 is never checked, so the separator itself has no effect on
                            // the periods built.
                            filingPeriods = new string[] { "04" + this.FY.Substring(0, 4), "05" + this.FY.Substring(0, 4), "06" + this.FY.Substring(0, 4),
                                "07" + this.FY.Substring(0, 4), "08" + this.FY.Substring(0, 4), "09" + this.FY.Substring(0, 4),
                                "10" + this.FY.Substring(0, 4), "11" + this.FY.Substring(0, 4), "12" + this.FY.Substring(0, 4),
                               "01" + this.FY.Substring(5, 4), "02" + this.FY.Substring(5, 4), "03" + this.FY.Substring(5, 4) };
                        }
                        // Each pass awaits its fetch, merge and save before the next period is
                        // requested, so each save covers one month's changes on the shared
                        // DatabaseContext.
                        foreach (string strFilingPeriod in filingPeriods)
                        {
                            // Each period is parsed as day 01 plus "MMyyyy". For example, "082024"
                            // becomes 1 August 2024. The list is in ascending order, so the first
                            // month that starts after the local clock ends the loop, and the
                            // current month is still fetched because its first day has already
                            // passed.
                            var dtFilingPeriod = DateTime.ParseExact(string.Format("01{0}", strFilingPeriod), "ddMMyyyy", CultureInfo.InvariantCulture);
                            // DateTime.Now is the local machine clock, so the cut-off month
                            // depends on the client's date.
                            if (dtFilingPeriod > DateTime.Now)
                            {
                                // For example, with today at 15 November 2024 and FY "2024-2025",
                                // "112024" parses to 1 November and passes, while "122024" parses
                                // to 1 December and breaks. Eight months, April to November, are
                                // fetched.
                                break;
                            }
                            // Month is updated on each pass so that the Month checks in the HSN
                            // condition below see the period being processed. After the loop,
                            // Month is set back to "00".
                            this.Month = strFilingPeriod.Substring(0, 2);

                            // The short await lets the UI update progress between monthly
                            // requests.
                            await Task.Delay(20);
                            // Each month is requested with the same schedule list and the "N"
                            // argument. A failed month is skipped without stopping the rest of the
                            // year.
                            txnResp = await GetGstr1FullDataAsync(this.GstSession, this.GSTIN, strFilingPeriod, "N", lstDownloadSchedules);
                            // Set right after the call so the progress panel shows the outcome
                            // even when the request fails and nothing is saved.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            // A failed month sends no events and saves nothing. Its TxnOutcome
                            // stays in apiLastAction only until the next month's request replaces
                            // it.
                            if (txnResp.IsSuccess)
                            {
                                // ViewMode is set to "Download Data" because the saved-row lookup
                                // filters on that exact value, so a later download for the same
                                // period finds the record saved here.
                                txnResp.RespObj.ViewMode = "Download Data";
                                // Listeners get the raw portal result before any local schedules
                                // are merged into it.
                                DownloadDataCompleted?.Invoke(this, txnResp);
                                // Set again after the event, so any text a DownloadDataCompleted
                                // handler placed in apiLastAction is replaced with this response's
                                // outcome.
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                                // Only the first matching row is taken here, with no ordering.
                                // Rows from other form names (GSTR1A) and other view modes are
                                // never touched.
                                var savedRec = await DatabaseContext.dbGstr1.Where(s => s.ClientId == this.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == strFilingPeriod && s.ViewMode == "Download Data").FirstOrDefaultAsync();
                                // A saved row for the period means a merge. The old row is removed
                                // and the merged response is added in the same SaveGSTR1Data call,
                                // so in the normal case the period keeps one "Download Data" row
                                // outside GSTR1A.
                                if (savedRec != null)
                                {
                                    // Remove is reached only inside this block, so when RespObj is
                                    // null the saved row stays in the database unchanged.
                                    if ((txnResp.RespObj != null))
                                    {
                                        // Every block below follows one rule: a schedule is
                                        // rebuilt from savedRec only when its code is missing from
                                        // lstDownloadSchedules. For example, with only "B2B"
                                        // ticked, B2BInvs keeps the portal rows, while B2BA, B2CL
                                        // and every other schedule with a saved list come from
                                        // savedRec.
                                        if (!lstDownloadSchedules.Contains("B2B"))
                                        {
                                            if (savedRec.B2BInvs != null)
                                            {
                                                // A schedule the user did not select is rebuilt from
                                                // the local copy, replacing whatever the portal
                                                // returned for it. When the saved list is null, the
                                                // portal value is left as it is.
                                                txnResp.RespObj.B2BInvs = new ObservableCollection<DataSource.B2BInv>();
                                                // The saved entity objects themselves are added, not
                                                // new ones. Until savedRec is removed, savedRec and
                                                // the response both hold references to the same
                                                // child items.
                                                foreach (var savedV in savedRec.B2BInvs)
                                                {
                                                    // Zeroing Gstr1Id detaches each saved child row from
                                                    // its old parent key, so it can be attached to the
                                                    // downloaded record. The old parent is removed below
                                                    // before the save.
                                                    savedV.Gstr1Id = 0;
                                                    // Items keep the order they have in the saved
                                                    // collection.
                                                    txnResp.RespObj.B2BInvs.Add(savedV);
                                                }
                                            }
                                        }
                                        // "B2BA" guards B2BAInvs. As with every schedule here, the
                                        // code string and the property name differ, and this
                                        // condition is the only place that pairs them.
                                        if (!lstDownloadSchedules.Contains("B2BA"))
                                        {
                                            if (savedRec.B2BAInvs != null)
                                            {
                                                // The new collection replaces the portal list
                                                // outright, so portal rows for an unticked schedule
                                                // are dropped, not combined with the saved rows.
                                                txnResp.RespObj.B2BAInvs = new ObservableCollection<DataSource.B2BAInv>();
                                                foreach (var savedV in savedRec.B2BAInvs)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.B2BAInvs.Add(savedV);
                                                }
                                            }
                                        }

                                        // "B2CL" guards B2CLInvs. It follows the same
                                        // keep-or-replace rule as B2B, and the amendment table
                                        // B2CLAInvs has its own "B2CLA" code just below.
                                        if (!lstDownloadSchedules.Contains("B2CL"))
                                        {
                                            if (savedRec.B2CLInvs != null)
                                            {
                                                txnResp.RespObj.B2CLInvs = new ObservableCollection<DataSource.B2CLInv>();
                                                foreach (var savedV in savedRec.B2CLInvs)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.B2CLInvs.Add(savedV);
                                                }
                                            }
                                        }
                                        // "B2CLA" is checked on its own, so ticking B2CL alone
                                        // still rebuilds B2CLAInvs from the saved row.
                                        if (!lstDownloadSchedules.Contains("B2CLA"))
                                        {
                                            if (savedRec.B2CLAInvs != null)
                                            {
                                                txnResp.RespObj.B2CLAInvs = new ObservableCollection<DataSource.B2CLAInv>();
                                                foreach (var savedV in savedRec.B2CLAInvs)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.B2CLAInvs.Add(savedV);
                                                }
                                            }
                                        }

                                        // "B2CS" guards the B2CS list. The property and the code
                                        // share a name here, unlike most schedules.
                                        if (!lstDownloadSchedules.Contains("B2CS"))
                                        {
                                            if (savedRec.B2CS != null)
                                            {
                                                txnResp.RespObj.B2CS = new ObservableCollection<DataSource.B2CSInv>();
                                                foreach (var savedV in savedRec.B2CS)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.B2CS.Add(savedV);
                                                }
                                            }
                                        }

                                        // "B2CSA" guards B2CSA. It is independent of the "B2CS"
                                        // tick above.
                                        if (!lstDownloadSchedules.Contains("B2CSA"))
                                        {
                                            if (savedRec.B2CSA != null)
                                            {
                                                txnResp.RespObj.B2CSA = new ObservableCollection<DataSource.B2CSAInv>();
                                                foreach (var savedV in savedRec.B2CSA)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.B2CSA.Add(savedV);
                                                }
                                            }
                                        }

                                        // "NIL" guards the Nil list of NilSupply rows.
                                        if (!lstDownloadSchedules.Contains("NIL"))
                                        {
                                            if (savedRec.Nil != null)
                                            {
                                                txnResp.RespObj.Nil = new ObservableCollection<DataSource.NilSupply>();
                                                foreach (var savedV in savedRec.Nil)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.Nil.Add(savedV);
                                                }
                                            }
                                        }
                                        // "EXP" guards Export. Its amendment list, ExportAmedment,
                                        // is keyed by "EXPA" below.
                                        if (!lstDownloadSchedules.Contains("EXP"))
                                        {
                                            if (savedRec.Export != null)
                                            {
                                                txnResp.RespObj.Export = new ObservableCollection<DataSource.ExportInv>();
                                                foreach (var savedV in savedRec.Export)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.Export.Add(savedV);
                                                }
                                            }
                                        }
                                        // "EXPA" guards ExportAmedment. The property is spelled
                                        // "Amedment", as in the other amendment lists here.
                                        if (!lstDownloadSchedules.Contains("EXPA"))
                                        {
                                            if (savedRec.ExportAmedment != null)
                                            {
                                                txnResp.RespObj.ExportAmedment = new ObservableCollection<DataSource.ExportInvAmedment>();
                                                foreach (var savedV in savedRec.ExportAmedment)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.ExportAmedment.Add(savedV);
                                                }
                                            }
                                        }
                                        // "AT" guards TaxLiabilities. This is one of the codes
                                        // whose name bears no resemblance to its property, so a
                                        // change to the drop-down text must be mirrored here.
                                        if (!lstDownloadSchedules.Contains("AT"))
                                        {
                                            if (savedRec.TaxLiabilities != null)
                                            {
                                                txnResp.RespObj.TaxLiabilities = new ObservableCollection<DataSource.TaxLiability>();
                                                foreach (var savedV in savedRec.TaxLiabilities)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.TaxLiabilities.Add(savedV);
                                                }
                                            }
                                        }
                                        // "ATA" guards TaxLiabilitiesAmedment, independently of
                                        // "AT".
                                        if (!lstDownloadSchedules.Contains("ATA"))
                                        {
                                            if (savedRec.TaxLiabilitiesAmedment != null)
                                            {
                                                txnResp.RespObj.TaxLiabilitiesAmedment = new ObservableCollection<DataSource.TaxLiabilityAmedment>();
                                                foreach (var savedV in savedRec.TaxLiabilitiesAmedment)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.TaxLiabilitiesAmedment.Add(savedV);
                                                }
                                            }
                                        }
                                        // "TXPD" guards taxPaid, which starts with a lower-case
                                        // letter unlike the other lists.
                                        if (!lstDownloadSchedules.Contains("TXPD"))
                                        {
                                            if (savedRec.taxPaid != null)
                                            {
                                                txnResp.RespObj.taxPaid = new ObservableCollection<DataSource.TaxPaid>();
                                                foreach (var savedV in savedRec.taxPaid)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.taxPaid.Add(savedV);
                                                }
                                            }
                                        }
                                        // "TXPDA" guards taxPaidAmedment.
                                        if (!lstDownloadSchedules.Contains("TXPDA"))
                                        {
                                            if (savedRec.taxPaidAmedment != null)
                                            {
                                                txnResp.RespObj.taxPaidAmedment = new ObservableCollection<DataSource.TaxPaidAmedment>();
                                                foreach (var savedV in savedRec.taxPaidAmedment)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.taxPaidAmedment.Add(savedV);
                                                }
                                            }
                                        }
                                        // Under "HSN", only HsnSac is restored from the saved row
                                        // unconditionally. The two split HSN lists follow only
                                        // when the compound condition below also holds.
                                        if (!lstDownloadSchedules.Contains("HSN"))
                                        {
                                            if (savedRec.HsnSac != null)
                                            {
                                                txnResp.RespObj.HsnSac = new ObservableCollection<DataSource.HsnSummary>();
                                                foreach (var savedV in savedRec.HsnSac)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.HsnSac.Add(savedV);
                                                }
                                            }
                                            // && binds tighter than ||, so this is true when
                                            // either (a) the FY starts after 2024, the
                                            // FilingPeriod property is not "042025" and
                                            // IsHSNBifurcationInR1andR1AImplementedInProduction is
                                            // set, or (b) the ASP name contains "SANDBOX"
                                            // (case-insensitive) and either FY is "2023-2024"
                                            // outside April to June, or the FY starts after 2023.
                                            // For example, FY "2025-2026" with FilingPeriod
                                            // "052025" and the flag set gives true through (a).
                                            // This reads the FilingPeriod property, not
                                            // strFilingPeriod, while this.Month tracks the loop.
                                            if (System.Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction || (this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || !(System.Convert.ToInt16(this.FY.Substring(0, 4)) <= 2023))))
                                            {
                                                // The split HSN tables are kept under the same "HSN"
                                                // selection as HsnSac, so unticking HSN preserves
                                                // all three.
                                                if (!lstDownloadSchedules.Contains("HSN"))
                                                {
                                                    // When the condition is false, HsnB2BSummary and
                                                    // HsnB2CSummary keep the portal data even with HSN
                                                    // unticked. For example, FY "2024-2025" with a
                                                    // sandbox ASP passes through the second half even in
                                                    // April, because only "2023-2024" excludes April to
                                                    // June.
                                                    if (savedRec.HsnB2BSummary != null)
                                                    {
                                                        // As with the other schedules, the portal list for
                                                        // the split table is replaced, not extended.
                                                        txnResp.RespObj.HsnB2BSummary = new ObservableCollection<DataSource.HsnB2BSummaryDetail>();
                                                        foreach (var savedV in savedRec.HsnB2BSummary)
                                                        {
                                                            savedV.Gstr1Id = 0;
                                                            txnResp.RespObj.HsnB2BSummary.Add(savedV);
                                                        }
                                                    }
                                                }
                                                if (!lstDownloadSchedules.Contains("HSN"))
                                                {
                                                    if (savedRec.HsnB2CSummary != null)
                                                    {
                                                        txnResp.RespObj.HsnB2CSummary = new ObservableCollection<DataSource.HsnB2CSummaryDetail>();
                                                        foreach (var savedV in savedRec.HsnB2CSummary)
                                                        {
                                                            savedV.Gstr1Id = 0;
                                                            txnResp.RespObj.HsnB2CSummary.Add(savedV);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // "CDNR" guards CreditDebitsRegDealer.
                                        if (!lstDownloadSchedules.Contains("CDNR"))
                                        {
                                            if (savedRec.CreditDebitsRegDealer != null)
                                            {
                                                txnResp.RespObj.CreditDebitsRegDealer = new ObservableCollection<DataSource.CreditDebitRegistredDealer>();
                                                foreach (var savedV in savedRec.CreditDebitsRegDealer)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.CreditDebitsRegDealer.Add(savedV);
                                                }
                                            }
                                        }
                                        // "CDNRA" guards CreditDebitsRegDealerAmedment, whose
                                        // element type is spelled
                                        // CreditDebitRegistredDealerAmendment.
                                        if (!lstDownloadSchedules.Contains("CDNRA"))
                                        {
                                            if (savedRec.CreditDebitsRegDealerAmedment != null)
                                            {
                                                txnResp.RespObj.CreditDebitsRegDealerAmedment = new ObservableCollection<DataSource.CreditDebitRegistredDealerAmendment>();
                                                foreach (var savedV in savedRec.CreditDebitsRegDealerAmedment)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.CreditDebitsRegDealerAmedment.Add(savedV);
                                                }
                                            }
                                        }
                                        // "CDNUR" guards CreditDebitsUnRegDealer.
                                        if (!lstDownloadSchedules.Contains("CDNUR"))
                                        {
                                            if (savedRec.CreditDebitsUnRegDealer != null)
                                            {
                                                txnResp.RespObj.CreditDebitsUnRegDealer = new ObservableCollection<DataSource.CreditDebitUnRegistredDealer>();
                                                foreach (var savedV in savedRec.CreditDebitsUnRegDealer)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.CreditDebitsUnRegDealer.Add(savedV);
                                                }
                                            }
                                        }
                                        // "CDNURA" guards CreditDebitsUnRegDealerAmedment.
                                        if (!lstDownloadSchedules.Contains("CDNURA"))
                                        {
                                            if (savedRec.CreditDebitsUnRegDealerAmedment != null)
                                            {
                                                txnResp.RespObj.CreditDebitsUnRegDealerAmedment = new ObservableCollection<DataSource.CreditDebitUnRegistredDealerAmedment>();
                                                foreach (var savedV in savedRec.CreditDebitsUnRegDealerAmedment)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.CreditDebitsUnRegDealerAmedment.Add(savedV);
                                                }
                                            }
                                        }
                                        // "DOC_ISSUE" guards DocIssued. It is the only code
                                        // containing an underscore, so the CheckListBox text must
                                        // match it exactly.
                                        if (!lstDownloadSchedules.Contains("DOC_ISSUE"))
                                        {
                                            if (savedRec.DocIssued != null)
                                            {
                                                txnResp.RespObj.DocIssued = new ObservableCollection<DataSource.DocumentIssued>();
                                                foreach (var savedV in savedRec.DocIssued)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.DocIssued.Add(savedV);
                                                }
                                            }
                                        }


                                        // E-com schedules are merged only when both flags are set.
                                        // Otherwise the e-com lists keep whatever the portal
                                        // response holds, whether or not they were selected.
                                        if (IsCorporateVersion && IsEcomScheduleVisible)
                                        {
                                            #region E-Com block 
                                            // The single "SUPECO" selection covers two tables,
                                            // Sec52 and Sec9Of5. "SUPECOA", "ECOM" and "ECOMA"
                                            // below group their tables the same way.
                                            if (!lstDownloadSchedules.Contains("SUPECO"))
                                            {
                                                // Sec52 and Sec9Of5 are null-checked separately. One
                                                // can come from savedRec while the other keeps the
                                                // portal list when its saved list is null.
                                                if (savedRec.SupEcoSec52Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoSec52Detail = new ObservableCollection<DataSource.DBSupEcoSec52Detail>();
                                                    foreach (var savedV in savedRec.SupEcoSec52Detail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoSec52Detail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.SupEcoSec9Of5Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoSec9Of5Detail = new ObservableCollection<DataSource.DBSupEcoSec9Of5Detail>();
                                                    foreach (var savedV in savedRec.SupEcoSec9Of5Detail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoSec9Of5Detail.Add(savedV);
                                                    }
                                                }
                                            }
                                            if (!lstDownloadSchedules.Contains("SUPECOA"))
                                            {
                                                // "SUPECOA" covers the amendment pair
                                                // SupEcoASec52Detail and SupEcoASec9Of5Detail, each
                                                // restored only when its saved list is present.
                                                if (savedRec.SupEcoASec52Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoASec52Detail = new ObservableCollection<DataSource.DBSupEcoASec52Detail>();
                                                    foreach (var savedV in savedRec.SupEcoASec52Detail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoASec52Detail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.SupEcoASec9Of5Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoASec9Of5Detail = new ObservableCollection<DataSource.DBSupEcoASec9Of5Detail>();
                                                    foreach (var savedV in savedRec.SupEcoASec9Of5Detail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoASec9Of5Detail.Add(savedV);
                                                    }
                                                }
                                            }
                                            if (!lstDownloadSchedules.Contains("ECOM"))
                                            {
                                                // "ECOM" covers four lists, EcomB2bDetail,
                                                // EcomB2cDetail, EcomUrpToBDetail and
                                                // EcomUrpToCDetail, and each is replaced only when
                                                // its own saved list is not null.
                                                if (savedRec.EcomB2bDetail != null)
                                                {
                                                    txnResp.RespObj.EcomB2bDetail = new ObservableCollection<DataSource.DBEcomB2bDetail>();
                                                    foreach (var savedV in savedRec.EcomB2bDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomB2bDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomB2cDetail != null)
                                                {
                                                    txnResp.RespObj.EcomB2cDetail = new ObservableCollection<DataSource.DBEcomB2cDetail>();
                                                    foreach (var savedV in savedRec.EcomB2cDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomB2cDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomUrpToBDetail != null)
                                                {
                                                    txnResp.RespObj.EcomUrpToBDetail = new ObservableCollection<DataSource.DBEcomUrpToBDetail>();
                                                    foreach (var savedV in savedRec.EcomUrpToBDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomUrpToBDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomUrpToCDetail != null)
                                                {
                                                    txnResp.RespObj.EcomUrpToCDetail = new ObservableCollection<DataSource.DBEcomUrpToCDetail>();
                                                    foreach (var savedV in savedRec.EcomUrpToCDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomUrpToCDetail.Add(savedV);
                                                    }
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOMA"))
                                            {
                                                // "ECOMA" covers the four amendment lists
                                                // EcomB2baDetail, EcomB2caDetail, EcomUrpToBaDetail
                                                // and EcomUrpToCaDetail.
                                                if (savedRec.EcomB2baDetail != null)
                                                {
                                                    txnResp.RespObj.EcomB2baDetail = new ObservableCollection<DataSource.DBEcomB2baDetail>();
                                                    foreach (var savedV in savedRec.EcomB2baDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomB2baDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomB2caDetail != null)
                                                {
                                                    txnResp.RespObj.EcomB2caDetail = new ObservableCollection<DataSource.DBEcomB2caDetail>();
                                                    foreach (var savedV in savedRec.EcomB2caDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomB2caDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomUrpToBaDetail != null)
                                                {
                                                    txnResp.RespObj.EcomUrpToBaDetail = new ObservableCollection<DataSource.DBEcomUrpToBaDetail>();
                                                    foreach (var savedV in savedRec.EcomUrpToBaDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomUrpToBaDetail.Add(savedV);
                                                    }
                                                }
                                                if (savedRec.EcomUrpToCaDetail != null)
                                                {
                                                    txnResp.RespObj.EcomUrpToCaDetail = new ObservableCollection<DataSource.DBEcomUrpToCaDetail>();
                                                    foreach (var savedV in savedRec.EcomUrpToCaDetail)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.EcomUrpToCaDetail.Add(savedV);
                                                    }
                                                }
                                            }
                                            #endregion
                                        }
                                        // Order matters here. The old row is marked for removal
                                        // first, the merged response becomes DataSource, upload
                                        // flags are set for the selected schedules, and then it is
                                        // marked Added and saved. The children moved onto it
                                        // above are saved with it.
                                        DatabaseContext.dbGstr1.Remove(savedRec);
                                        // The Entry call below reads this.DataSource, so this
                                        // assignment must come before the state change, or the
                                        // previous DataSource would be the one marked Added.
                                        DataSource = txnResp.RespObj;
                                        // Set on every path that saves a response, in both the
                                        // yearly and the single-month branches.
                                        PayloadGenerationCompleteFlag = true;
                                        // Upload flags are set only for the schedules that were
                                        // selected, that is, the ones refreshed from the portal.
                                        await SetUploadFlag(lstDownloadSchedules, true);
                                        // The response object is a new row, so it is attached as
                                        // Added before SaveGSTR1Data runs.
                                        this.DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                                        // SaveDataBegin fires with null arguments after the new
                                        // row is marked Added and right before SaveGSTR1Data.
                                        // Handlers therefore see the merged DataSource, but
                                        // nothing has been written yet.
                                        SaveDataBegin?.Invoke(this, null);
                                        // The save is awaited, so the next month's request does
                                        // not start until this month's removal and insert have
                                        // been processed.
                                        await SaveGSTR1Data();
                                    }
                                    // This fires whenever a saved row existed, even when the
                                    // response object was null and nothing was saved.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else
                                {
                                    // With no local row for the period, the download is saved
                                    // directly. SetUploadFlag, SaveDataBegin, SaveGSTR1Data and
                                    // SaveDataCompleted are not used on this path, and DataSource
                                    // is not replaced.
                                    if (txnResp.RespObj != null)
                                    {
                                        // Unlike the merge path, DataSource is left as it was, so
                                        // after a yearly run it holds the last merged month or
                                        // whatever it held before.
                                        PayloadGenerationCompleteFlag = true;
                                        // The object is attached as Added and saved through the
                                        // context directly, not through SaveGSTR1Data.
                                        this.DatabaseContext.Entry(txnResp.RespObj).State = EntityState.Added;
                                        // SaveChangesAsync on the shared context also writes any
                                        // other pending changes that the context is tracking at
                                        // this moment.
                                        await this.DatabaseContext.SaveChangesAsync();
                                    }
                                }
                            }
                        }
                        // Restoring "00" keeps the control on the yearly path for the next
                        // download. An exception inside the loop skips this line, so Month then
                        // keeps the last month that was processed.
                        this.Month = "00";
                        // Set once after the loop, including when the first month is already in
                        // the future and nothing was fetched.
                        this.ViewMode = "Download Data";
                    }
                    else
                    {
                        // The single-month path uses the FilingPeriod property as it stands, with
                        // no future-date check.
                        txnResp = await GetGstr1FullDataAsync(this.GstSession, this.GSTIN, this.FilingPeriod, "N", lstDownloadSchedules);
                        // The outcome is shown before the success check, so a failed single-month
                        // request still reports its TxnOutcome.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        // A failed request leaves the database and DataSource unchanged and fires
                        // neither DownloadDataCompleted nor the save events.
                        if (txnResp.IsSuccess)
                        {
                            // The same ViewMode value is written here so that the lookup below,
                            // and later downloads, match this record.
                            txnResp.RespObj.ViewMode = "Download Data";
                            // The event fires before merging, so subscribers see only what the
                            // portal returned.
                            DownloadDataCompleted?.Invoke(this, txnResp);
                            // Reapplied after the event, replacing any outcome text a handler set.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            // Unlike the yearly branch, this branch loads every matching row,
                            // newest Gstr1Id first. The first row is the merge source and the
                            // whole list is removed below.
                            var savedRec = await DatabaseContext.dbGstr1.Where(s => s.ClientId == this.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod && s.ViewMode == "Download Data").OrderByDescending(x=>x.Gstr1Id).ToListAsync();
                            // The list is ordered by descending Gstr1Id, so FirstOrDefault picks
                            // the newest row. For example, rows 12 and 30 give savedRecord 30.
                            var savedRecord = savedRec?.FirstOrDefault();
                            // ToListAsync returns a list even when no row matches. An empty list
                            // gives a null savedRecord, which skips the merge but still saves the
                            // download at the next step.
                            if (savedRec != null)
                            {
                                // The merge runs only when both the response and a saved row
                                // exist. Otherwise the download is saved as it came.
                                if ((txnResp.RespObj != null) && (savedRecord != null))
                                {
                                    // The same keep-or-replace rule as the yearly branch applies,
                                    // with savedRecord as the source. A ticked schedule always
                                    // keeps the portal rows.
                                    if (!lstDownloadSchedules.Contains("B2B"))
                                    {
                                        if (savedRecord.B2BInvs != null)
                                        {
                                            // The portal's B2BInvs is discarded and replaced with
                                            // the saved items, which are moved and not copied.
                                            txnResp.RespObj.B2BInvs = new ObservableCollection<DataSource.B2BInv>();
                                            foreach (var savedV in savedRecord.B2BInvs)
                                            {
                                                // Zeroing Gstr1Id moves the saved child rows off the
                                                // record that is removed further down, so they are
                                                // saved under the downloaded record.
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2BInvs.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2BA"))
                                    {
                                        if (savedRecord.B2BAInvs != null)
                                        {
                                            // B2BAInvs is rebuilt only when "B2BA" is unticked and
                                            // the saved list exists. A null saved list leaves the
                                            // portal rows.
                                            txnResp.RespObj.B2BAInvs = new ObservableCollection<DataSource.B2BAInv>();
                                            foreach (var savedV in savedRecord.B2BAInvs)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2BAInvs.Add(savedV);
                                            }
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("B2CL"))
                                    {
                                        if (savedRecord.B2CLInvs != null)
                                        {
                                            txnResp.RespObj.B2CLInvs = new ObservableCollection<DataSource.B2CLInv>();
                                            foreach (var savedV in savedRecord.B2CLInvs)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2CLInvs.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2CLA"))
                                    {
                                        if (savedRecord.B2CLAInvs != null)
                                        {
                                            txnResp.RespObj.B2CLAInvs = new ObservableCollection<DataSource.B2CLAInv>();
                                            foreach (var savedV in savedRecord.B2CLAInvs)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2CLAInvs.Add(savedV);
                                            }
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("B2CS"))
                                    {
                                        if (savedRecord.B2CS != null)
                                        {
                                            // B2CS items come from the newest saved row only.
                                            // Older duplicate rows removed below pass nothing to
                                            // the response.
                                            txnResp.RespObj.B2CS = new ObservableCollection<DataSource.B2CSInv>();
                                            foreach (var savedV in savedRecord.B2CS)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2CS.Add(savedV);
                                            }
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("B2CSA"))
                                    {
                                        if (savedRecord.B2CSA != null)
                                        {
                                            txnResp.RespObj.B2CSA = new ObservableCollection<DataSource.B2CSAInv>();
                                            foreach (var savedV in savedRecord.B2CSA)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.B2CSA.Add(savedV);
                                            }
                                        }
                                    }

                                    if (!lstDownloadSchedules.Contains("NIL"))
                                    {
                                        if (savedRecord.Nil != null)
                                        {
                                            // As elsewhere, a null Nil on savedRecord leaves the
                                            // portal's Nil list in place.
                                            txnResp.RespObj.Nil = new ObservableCollection<DataSource.NilSupply>();
                                            foreach (var savedV in savedRecord.Nil)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.Nil.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("EXP"))
                                    {
                                        if (savedRecord.Export != null)
                                        {
                                            txnResp.RespObj.Export = new ObservableCollection<DataSource.ExportInv>();
                                            foreach (var savedV in savedRecord.Export)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.Export.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("EXPA"))
                                    {
                                        if (savedRecord.ExportAmedment != null)
                                        {
                                            txnResp.RespObj.ExportAmedment = new ObservableCollection<DataSource.ExportInvAmedment>();
                                            foreach (var savedV in savedRecord.ExportAmedment)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.ExportAmedment.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("AT"))
                                    {
                                        if (savedRecord.TaxLiabilities != null)
                                        {
                                            // "AT" maps to TaxLiabilities here too. The mapping
                                            // must stay identical in both branches for month and
                                            // year downloads to treat a tick the same way.
                                            txnResp.RespObj.TaxLiabilities = new ObservableCollection<DataSource.TaxLiability>();
                                            foreach (var savedV in savedRecord.TaxLiabilities)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.TaxLiabilities.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("ATA"))
                                    {
                                        if (savedRecord.TaxLiabilitiesAmedment != null)
                                        {
                                            txnResp.RespObj.TaxLiabilitiesAmedment = new ObservableCollection<DataSource.TaxLiabilityAmedment>();
                                            foreach (var savedV in savedRecord.TaxLiabilitiesAmedment)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.TaxLiabilitiesAmedment.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("TXPD"))
                                    {
                                        if (savedRecord.taxPaid != null)
                                        {
                                            txnResp.RespObj.taxPaid = new ObservableCollection<DataSource.TaxPaid>();
                                            foreach (var savedV in savedRecord.taxPaid)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.taxPaid.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("TXPDA"))
                                    {
                                        if (savedRecord.taxPaidAmedment != null)
                                        {
                                            txnResp.RespObj.taxPaidAmedment = new ObservableCollection<DataSource.TaxPaidAmedment>();
                                            foreach (var savedV in savedRecord.taxPaidAmedment)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.taxPaidAmedment.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("HSN"))
                                    {
                                        if (savedRecord.HsnSac != null)
                                        {
                                            // HsnSac is restored from savedRecord whenever HSN is
                                            // unticked, whatever the outcome of the split-table
                                            // condition below.
                                            txnResp.RespObj.HsnSac = new ObservableCollection<DataSource.HsnSummary>();
                                            foreach (var savedV in savedRecord.HsnSac)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.HsnSac.Add(savedV);
                                            }
                                        }
                                        // Same grouping as the yearly branch: && binds tighter
                                        // than ||. For example, a sandbox ASP with FY "2023-2024"
                                        // and Month "07" passes through the second half, whatever
                                        // the production flag is.
                                        if (System.Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction || (this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || !(System.Convert.ToInt16(this.FY.Substring(0, 4)) <= 2023))))
                                        {
                                            if (!lstDownloadSchedules.Contains("HSN"))
                                            {
                                                // For example, FY "2022-2023" with a non-sandbox ASP
                                                // fails both halves, since 2022 is not above 2024
                                                // and no "SANDBOX" appears. The split HSN lists then
                                                // keep the portal data.
                                                if (savedRecord.HsnB2BSummary != null)
                                                {
                                                    txnResp.RespObj.HsnB2BSummary = new ObservableCollection<DataSource.HsnB2BSummaryDetail>();
                                                    foreach (var savedV in savedRecord.HsnB2BSummary)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.HsnB2BSummary.Add(savedV);
                                                    }
                                                }
                                            }
                                            if (!lstDownloadSchedules.Contains("HSN"))
                                            {
                                                if (savedRecord.HsnB2CSummary != null)
                                                {
                                                    txnResp.RespObj.HsnB2CSummary = new ObservableCollection<DataSource.HsnB2CSummaryDetail>();
                                                    foreach (var savedV in savedRecord.HsnB2CSummary)
                                                    {
                                                        savedV.Gstr1Id = 0;
                                                        txnResp.RespObj.HsnB2CSummary.Add(savedV);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNR"))
                                    {
                                        if (savedRecord.CreditDebitsRegDealer != null)
                                        {
                                            // CreditDebitsRegDealer follows the "CDNR" tick, the
                                            // same pairing as the yearly branch.
                                            txnResp.RespObj.CreditDebitsRegDealer = new ObservableCollection<DataSource.CreditDebitRegistredDealer>();
                                            foreach (var savedV in savedRecord.CreditDebitsRegDealer)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsRegDealer.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNRA"))
                                    {
                                        if (savedRecord.CreditDebitsRegDealerAmedment != null)
                                        {
                                            txnResp.RespObj.CreditDebitsRegDealerAmedment = new ObservableCollection<DataSource.CreditDebitRegistredDealerAmendment>();
                                            foreach (var savedV in savedRecord.CreditDebitsRegDealerAmedment)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsRegDealerAmedment.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNUR"))
                                    {
                                        if (savedRecord.CreditDebitsUnRegDealer != null)
                                        {
                                            txnResp.RespObj.CreditDebitsUnRegDealer = new ObservableCollection<DataSource.CreditDebitUnRegistredDealer>();
                                            foreach (var savedV in savedRecord.CreditDebitsUnRegDealer)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsUnRegDealer.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNURA"))
                                    {
                                        if (savedRecord.CreditDebitsUnRegDealerAmedment != null)
                                        {
                                            txnResp.RespObj.CreditDebitsUnRegDealerAmedment = new ObservableCollection<DataSource.CreditDebitUnRegistredDealerAmedment>();
                                            foreach (var savedV in savedRecord.CreditDebitsUnRegDealerAmedment)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsUnRegDealerAmedment.Add(savedV);
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("DOC_ISSUE"))
                                    {
                                        if (savedRecord.DocIssued != null)
                                        {
                                            // DocIssued is restored from the newest saved row when
                                            // "DOC_ISSUE" is unticked.
                                            txnResp.RespObj.DocIssued = new ObservableCollection<DataSource.DocumentIssued>();
                                            foreach (var savedV in savedRecord.DocIssued)
                                            {
                                                savedV.Gstr1Id = 0;
                                                txnResp.RespObj.DocIssued.Add(savedV);
                                            }
                                        }
                                    }


                                    // E-com merging follows the same gate as the yearly branch.
                                    // Without both flags, the portal's e-com lists are saved
                                    // unchanged.
                                    if (IsCorporateVersion && IsEcomScheduleVisible)
                                    {
                                        #region E-Com block 
                                        if (!lstDownloadSchedules.Contains("SUPECO"))
                                        {
                                            // Within "SUPECO", each of the two tables is restored
                                            // separately, depending on whether its saved list is
                                            // null.
                                            if (savedRecord.SupEcoSec52Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoSec52Detail = new ObservableCollection<DataSource.DBSupEcoSec52Detail>();
                                                foreach (var savedV in savedRecord.SupEcoSec52Detail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoSec52Detail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.SupEcoSec9Of5Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoSec9Of5Detail = new ObservableCollection<DataSource.DBSupEcoSec9Of5Detail>();
                                                foreach (var savedV in savedRecord.SupEcoSec9Of5Detail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoSec9Of5Detail.Add(savedV);
                                                }
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("SUPECOA"))
                                        {
                                            if (savedRecord.SupEcoASec52Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoASec52Detail = new ObservableCollection<DataSource.DBSupEcoASec52Detail>();
                                                foreach (var savedV in savedRecord.SupEcoASec52Detail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoASec52Detail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.SupEcoASec9Of5Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoASec9Of5Detail = new ObservableCollection<DataSource.DBSupEcoASec9Of5Detail>();
                                                foreach (var savedV in savedRecord.SupEcoASec9Of5Detail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoASec9Of5Detail.Add(savedV);
                                                }
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("ECOM"))
                                        {
                                            if (savedRecord.EcomB2bDetail != null)
                                            {
                                                // The four "ECOM" lists are replaced one by one, so
                                                // a null saved list leaves only that table with
                                                // portal data.
                                                txnResp.RespObj.EcomB2bDetail = new ObservableCollection<DataSource.DBEcomB2bDetail>();
                                                foreach (var savedV in savedRecord.EcomB2bDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2bDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomB2cDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2cDetail = new ObservableCollection<DataSource.DBEcomB2cDetail>();
                                                foreach (var savedV in savedRecord.EcomB2cDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2cDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomUrpToBDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBDetail = new ObservableCollection<DataSource.DBEcomUrpToBDetail>();
                                                foreach (var savedV in savedRecord.EcomUrpToBDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomUrpToCDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCDetail = new ObservableCollection<DataSource.DBEcomUrpToCDetail>();
                                                foreach (var savedV in savedRecord.EcomUrpToCDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCDetail.Add(savedV);
                                                }
                                            }
                                        }

                                        if (!lstDownloadSchedules.Contains("ECOMA"))
                                        {
                                            if (savedRecord.EcomB2baDetail != null)
                                            {
                                                // The four "ECOMA" amendment lists follow the same
                                                // per-table null check.
                                                txnResp.RespObj.EcomB2baDetail = new ObservableCollection<DataSource.DBEcomB2baDetail>();
                                                foreach (var savedV in savedRecord.EcomB2baDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2baDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomB2caDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2caDetail = new ObservableCollection<DataSource.DBEcomB2caDetail>();
                                                foreach (var savedV in savedRecord.EcomB2caDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2caDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomUrpToBaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBaDetail = new ObservableCollection<DataSource.DBEcomUrpToBaDetail>();
                                                foreach (var savedV in savedRecord.EcomUrpToBaDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBaDetail.Add(savedV);
                                                }
                                            }
                                            if (savedRecord.EcomUrpToCaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCaDetail = new ObservableCollection<DataSource.DBEcomUrpToCaDetail>();
                                                foreach (var savedV in savedRecord.EcomUrpToCaDetail)
                                                {
                                                    savedV.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCaDetail.Add(savedV);
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                    // With more than one local "Download Data" row for the period,
                                    // every row is removed and only the newest one (highest
                                    // Gstr1Id) was merged, so the period ends with a single saved
                                    // row.
                                    if (savedRec.Count > 1)
                                    {
                                        // For example, with rows 30 and 12, both are removed, and
                                        // only row 30's unticked schedules carry into the new
                                        // record. Row 12's children are not moved to the response.
                                        DatabaseContext.dbGstr1.RemoveRange(savedRec);
                                    }
                                    else
                                    {
                                        // Reached only when the list has exactly one row, which is
                                        // savedRecord itself and is non-null because the merge
                                        // required it.
                                        DatabaseContext.dbGstr1.Remove(savedRecord);
                                    }
                                }
                                // This runs whether or not a saved row was merged, so an empty
                                // local result still saves the portal data.
                                if ((txnResp.RespObj != null))
                                {
                                    // As in the yearly branch, DataSource is assigned before Entry
                                    // reads it.
                                    DataSource = txnResp.RespObj;
                                    PayloadGenerationCompleteFlag = true;
                                    // SetUploadFlag receives the same list that was sent to the
                                    // portal. With nothing ticked the list is empty, and every
                                    // schedule with a saved list came from the local copy.
                                    await SetUploadFlag(lstDownloadSchedules, true);
                                    this.DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    // Removal of the old rows and insertion of the new one are
                                    // handled in this one SaveGSTR1Data call.
                                    await SaveGSTR1Data();
                                }
                                // This fires on this path even when the response object was null.
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else
                            {
                                // With no local rows, the portal result is saved through the same
                                // SaveGSTR1Data path as the merged case.
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;
                                    PayloadGenerationCompleteFlag = true;
                                    await SetUploadFlag(lstDownloadSchedules, true);
                                    this.DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR1Data();
                                    // On this path SaveDataCompleted fires only when a response
                                    // object existed, unlike the path above.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                            }
                        }
                    }
                    // Totals and the transaction count are refreshed only after a confirmed
                    // download, for both the month and the year paths.
                    LoadTotal(this);
                    // The count is taken after LoadTotal, and both run only after a Yes answer
                    // with no exception earlier in the block.
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one partway through a yearly run, is logged, and months
                // already saved stay saved.
                Logger.DBError(ex, ProgressPanel);
            }

            // These reset lines sit outside the try block, so they also run when the user answers
            // No.
            InProgress = false;
            // The panel is re-enabled on every path, including the single-month path and a No
            // answer, where it was never disabled.
            docTopPanel.IsEnabled = true;
                        #region R11 - Status Download DB
            // The status step runs after every drop-down close, whether or not the download ran or
            // succeeded.
            try
            {
                // Return status is saved only when token details exist. A failure here is
                // swallowed so that the log handling below still runs.
                if (this.DataSourceTokenDetails != null )
                {
                    // Both checks must pass, so an empty token collection skips
                    // SaveReturnStatusData just as a null one does.
                    if (this.DataSourceTokenDetails?.Count() > 0)
                    {
                        // Any exception from this call is caught by the empty catch and discarded,
                        // so the log handling below still runs.
                        SaveReturnStatusData();
                    }
                }
            }
            catch { }
            #endregion
            // After a No answer the log was not cleared, so this check looks at the entries left
            // by the previous run.
            if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
            {
                // Only the "GSP-GSTN-Error" and "Other-Error" categories trigger the grouped log
                // view. Successful calls alone leave the current tab unchanged.
                if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                {
                    // Only the grid setup is guarded here, so a failure in the grouping calls
                    // cannot stop the tab switch.
                    try
                    {
                        // Existing groupings are cleared first so that ResponseCategory is not
                        // added twice across runs.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        // The group drop area is expanded so the ResponseCategory grouping added
                        // next is visible.
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        // Rows are grouped by ResponseCategory, which puts "GSP-GSTN-Error",
                        // "Other-Error" and any other categories in separate groups.
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        // Groups open already expanded, so the failed calls are listed without
                        // further clicks.
                        sfDownloadLog.AutoExpandGroups = true;
                    }
                    catch (Exception ex)
                    {
                        // A grid grouping failure is only logged, and the tab still switches
                        // below.
                        Logger.Info(ex.Message);
                    }
                    // Tab index 19 is selected to show the download log when this run had errors.
                    selectedTabIndex = 19;
                }
            }
        }
    }
}
