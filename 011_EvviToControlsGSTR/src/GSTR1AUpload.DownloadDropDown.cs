/*
 * Fetches GSTR1A returns from the portal through GetGstr1FullDataAsync and keeps one local
 * "Download Data" copy per taxpayer, form and period in the shared DatabaseContext. A single async
 * click handler reads the section codes ticked in the drop-down. It then either walks the months
 * of the financial year that have already begun or handles the one period in FilingPeriod. For
 * every successful response it copies over, from the stored copy, each section that was not
 * ticked, removes the stored copy and inserts the combined return. Control state such as Month,
 * DataSource, InProgress and DsAPICallingLog is read and changed along the way, and once the work
 * ends the handler saves return status and groups failed calls in sfDownloadLog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using System.IO.Compression;

using System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Handles the download button. After confirmation it fetches the selected sections from
        /// the portal, either for one month or for every elapsed month of the financial year. For
        /// sections the user did not pick, it takes rows from the stored "Download Data" copy of
        /// the same period. It then replaces that stored copy with the combined return, refreshes
        /// the totals and, if any call failed, groups the failures in the log grid.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)// button download
        {
            // The method is async void, so an exception escaping it could not be caught by whoever
            // raised the click. This try therefore wraps everything from the confirmation dialog
            // to the totals refresh, and the catch turns any failure into a logged error instead
            // of letting it escape.
            try
            {

                // Answering No skips the whole download, yet the code after this try still runs.
                // InProgress is cleared, the top panel is enabled and return status may be saved.
                // Entries left in DsAPICallingLog from an earlier click can also regroup the log
                // grid, because the log is cleared only on Yes.
                var dlgRes = System.Windows.MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (dlgRes == MessageBoxResult.Yes)
                {
                    // The call log is kept and emptied here, not replaced later, because the error
                    // check at the end of the method reads this same collection to decide whether
                    // to group failures.
                    if (DsAPICallingLog == null) DsAPICallingLog = new ObservableCollection<APICallingLog>();

                    DsAPICallingLog.Clear();

                    // This list is rebuilt on every click, so only sections ticked in the
                    // drop-down at this moment count as freshly downloaded. Every other section is
                    // filled from the stored copy further down.
                    lstDownloadSchedules = new List<string>();

                    // An empty selection leaves the list empty. Each section check below then
                    // comes out false, so every section that has stored rows is carried over from
                    // the local copy.
                    foreach (CheckListBoxItem item in (((DropDownButtonAdv)sender).Content as CheckListBox).SelectedItems)
                    {
                        // Each ticked item's Content text is taken as a section code such as
                        // "B2B", "HSN" or "DOC_ISSUE". The same list goes to GetGstr1FullDataAsync
                        // and SetUploadFlag. The merge blocks test it with List.Contains, which
                        // compares whole strings including case, so "B2CLA" in the list never
                        // counts as "B2CL".
                        lstDownloadSchedules.Add(item.Content.ToString());
                    }

                    // Emptying the last action at the start means the progress panel shows nothing
                    // from an earlier click. Each period's outcome replaces it as the calls
                    // return.
                    ProgressPanel.apiLastAction = "";

                    // InProgress stays true across every awaited call, including all months of a
                    // yearly run. It is set back to false once, after the outer catch, so a
                    // failure in any month still clears it.
                    InProgress = true;

                    // A month of "00" stands for the whole financial year. Every other value
                    // downloads the single period held in FilingPeriod.
                    if (Month == "00")
                    {
                        // The top panel stays disabled for the whole yearly loop so the year or
                        // month cannot be changed while periods are still being fetched. It is
                        // re-enabled after the catch block, so an exception cannot leave it
                        // locked.
                        docTopPanel.IsEnabled = false;
                        // Holds the candidate periods as MMYYYY strings. Which list is built
                        // depends only on FY, and the loop below decides how many of them are
                        // actually fetched.
                        string[] lstOfDocNum;

                        // Periods use the form MMYYYY. The first four characters of FY give the
                        // start year and characters 5 to 8 give the end year. For "2017-2018" the
                        // list starts at July: "072017", "082017" … "122017", then "012018" to
                        // "032018", which is 9 periods.
                        if (FY == "2017-2018")
                        {
                            // Both branches read FY with Substring(0, 4) and Substring(5, 4), so
                            // FY must be at least nine characters in the form "YYYY-YYYY". A
                            // shorter value throws ArgumentOutOfRangeException before any call is
                            // made, and the outer catch logs it and ends the download.
                            lstOfDocNum = new[] { $"0{7}{FY.Substring(0, 4)}", $"0{8}{FY.Substring(0, 4)}", $"0{9}{FY.Substring(0, 4)}", $"{10}{FY.Substring(0, 4)}", $"{11}{FY.Substring(0, 4)}", $"{12}{FY.Substring(0, 4)}", $"0{1}{FY.Substring(5, 4)}", $"0{2}{FY.Substring(5, 4)}", $"0{3}{FY.Substring(5, 4)}" };
                        }
                        else
                        {
                            // Every other year runs April to March, giving 12 periods. For
                            // "2023-2024" that is "042023" through "122023", then "012024",
                            // "022024" and "032024". The literal 0 prefix pads months below ten to
                            // two digits.
                            lstOfDocNum = new String[] { $"0{4}{FY.Substring(0, 4)}", $"0{5}{FY.Substring(0, 4)}", $"0{6}{FY.Substring(0, 4)}", $"0{7}{FY.Substring(0, 4)}", $"0{8}{FY.Substring(0, 4)}", $"0{9}{FY.Substring(0, 4)}", $"{10}{FY.Substring(0, 4)}", $"{11}{FY.Substring(0, 4)}", $"{12}{FY.Substring(0, 4)}", $"0{1}{FY.Substring(5, 4)}", $"0{2}{FY.Substring(5, 4)}", $"0{3}{FY.Substring(5, 4)}" };
                        }
                        // Each period is awaited to the end, including its save, before the next
                        // one starts, so months are fetched and written one at a time and never in
                        // parallel. A month whose call does not succeed is passed over and the
                        // loop goes on to the next.
                        foreach (string strFilingPeriod in lstOfDocNum)
                        {

                            // Prefixing "01" turns "042023" into "01042023", which parses as 1
                            // April 2023. The invariant culture keeps the parse independent of the
                            // machine's regional settings.
                            DateTime formatedFilingPeriod = DateTime.ParseExact("01" + strFilingPeriod, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);

                            // The periods are in calendar order, so the first month that starts in
                            // the future ends the loop. No later month in the year is requested.
                            if (formatedFilingPeriod > DateTime.Now)
                            {
                                // Worked example: FY "2023-2024" run on 15 November 2023. "112023"
                                // parses to 1 November 2023, which is not later than now, so it is
                                // fetched. "122023" parses to 1 December 2023, which is later, so
                                // the loop stops after eight periods, April through November. A
                                // year that lies wholly in the future stops at its first month and
                                // fetches nothing.
                                break;
                            }

                            // Month is overwritten with the period being processed. The HSN
                            // condition below reads Month, so it sees the current period inside
                            // this loop. After the loop ends, Month is set back to "00".
                            Month = strFilingPeriod.Substring(0, 2);
                            // Awaiting a 20 millisecond delay returns control to the dispatcher
                            // before each call. Pending UI work, such as reacting to the Month
                            // change just made, can therefore run between months.
                            await Task.Delay(20);

                            // The yearly call passes "" where the single-month call passes "N".
                            TxnRespWithObj<Gstr1> txnResp = await GetGstr1FullDataAsync(GstSession, GSTIN, strFilingPeriod, "", lstDownloadSchedules);//fetch data
                            // The outcome is shown before checking success, so a failed period
                            // still leaves its message in the progress panel. The loop then moves
                            // on to the next month.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            // When the call fails, nothing for this period is merged, removed or
                            // saved. The stored copy of this month stays exactly as it was and the
                            // loop moves on.
                            if (txnResp.IsSuccess)
                            {
                                // The response is tagged with the same ViewMode that the lookup
                                // below filters on. The return saved now is therefore the one
                                // found as the stored copy on the next download of this period.
                                txnResp.RespObj.ViewMode = "Download Data";

                                // Listeners are told about the fresh download before stored
                                // sections are merged in. They therefore see only what the portal
                                // returned.
                                DownloadDataCompleted?.Invoke(this, txnResp);
                                // The outcome is written again after the listeners run, so the
                                // panel ends up showing this period's result whatever the handlers
                                // did to it.
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                                //Get Data From database if exist
                                Gstr1 dbgstr1 = await DatabaseContext.dbGstr1.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FormName == "GSTR1A" && s.FilingPeriod == strFilingPeriod && s.ViewMode == "Download Data");
                                // Without a stored copy for this period, the downloaded return is
                                // saved on its own. Nothing is merged and the save events are not
                                // raised.
                                if (dbgstr1 != null)
                                {
                                    // If the response carries no object, the stored copy found
                                    // above is neither removed nor replaced, so the earlier
                                    // download of this month is kept.
                                    if (txnResp.RespObj != null)
                                    {
                                        // Each of the following blocks follows one rule: a section
                                        // the user did not select is replaced wholesale by the
                                        // stored rows for that period. Whatever the portal
                                        // returned for that section is discarded. If the stored
                                        // section is null, the downloaded one is kept.
                                        if (!lstDownloadSchedules.Contains("B2B") && dbgstr1.B2BInvs != null)
                                        {
                                            // Worked example: with only "B2CS" ticked, this block
                                            // runs and the return's B2B list becomes exactly the
                                            // stored B2B invoices, say 40 of them. The B2CS block
                                            // below is skipped and keeps what the portal sent.
                                            // With "B2B" ticked instead, the downloaded B2B list
                                            // is kept as it came, even if the portal sent no rows
                                            // for it.
                                            txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                                            foreach (Gstr1.B2BInv obj in dbgstr1.B2BInvs)
                                            {
                                                // The stored row is moved to the new return, not
                                                // copied. Its parent id is cleared so that, once
                                                // saved, it belongs to the new return and not to the
                                                // one removed below. The same reset is applied in
                                                // every block that follows.
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2BInvs.Add(obj);
                                            }
                                        }
                                        // Amendments have their own code. Ticking "B2B" alone
                                        // still replaces the downloaded B2BA list with the stored
                                        // amendment rows whenever the stored list exists.
                                        if (!lstDownloadSchedules.Contains("B2BA") && dbgstr1.B2BAInvs != null)
                                        {
                                            txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr1.B2BAInv>();
                                            foreach (Gstr1.B2BAInv obj in dbgstr1.B2BAInvs)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2BAInvs.Add(obj);
                                            }
                                        }
                                        // "B2CL" and "B2CLA" are tested separately. Because
                                        // Contains matches whole strings, ticking only "B2CLA"
                                        // still lets this block carry the stored B2CL invoices
                                        // over.
                                        if (!lstDownloadSchedules.Contains("B2CL") && dbgstr1.B2CLInvs != null)
                                        {
                                            txnResp.RespObj.B2CLInvs = new ObservableCollection<Gstr1.B2CLInv>();
                                            foreach (Gstr1.B2CLInv obj in dbgstr1.B2CLInvs)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2CLInvs.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("B2CLA") && dbgstr1.B2CLAInvs != null)
                                        {
                                            txnResp.RespObj.B2CLAInvs = new ObservableCollection<Gstr1.B2CLAInv>();
                                            foreach (Gstr1.B2CLAInv obj in dbgstr1.B2CLAInvs)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2CLAInvs.Add(obj);
                                            }
                                        }
                                        // Here the section code and the property share the name
                                        // B2CS. For several later sections, such as NIL, EXP and
                                        // AT, the code and the property name differ, so matching
                                        // always goes by the code.
                                        if (!lstDownloadSchedules.Contains("B2CS") && dbgstr1.B2CS != null)
                                        {
                                            txnResp.RespObj.B2CS = new ObservableCollection<Gstr1.B2CSInv>();
                                            foreach (Gstr1.B2CSInv obj in dbgstr1.B2CS)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2CS.Add(obj);
                                            }
                                        }
                                        // With nothing ticked, this block and every other block
                                        // run. The new return is then made of stored rows, plus
                                        // whatever the portal sent for sections whose stored list
                                        // is null.
                                        if (!lstDownloadSchedules.Contains("B2CSA") && dbgstr1.B2CSA != null)
                                        {
                                            txnResp.RespObj.B2CSA = new ObservableCollection<Gstr1.B2CSAInv>();
                                            foreach (Gstr1.B2CSAInv obj in dbgstr1.B2CSA)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.B2CSA.Add(obj);
                                            }
                                        }
                                        // The drop-down text must be exactly "NIL" for the
                                        // nil-rated rows from the portal to be kept. The property
                                        // it guards is named Nil.
                                        if (!lstDownloadSchedules.Contains("NIL") && dbgstr1.Nil != null)
                                        {
                                            txnResp.RespObj.Nil = new ObservableCollection<Gstr1.NilSupply>();
                                            foreach (Gstr1.NilSupply obj in dbgstr1.Nil)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.Nil.Add(obj);
                                            }
                                        }
                                        // Export rows are keyed by "EXP" and, in the next block,
                                        // their amendments by "EXPA", although the properties are
                                        // named Export and ExportAmedment.
                                        if (!lstDownloadSchedules.Contains("EXP") && dbgstr1.Export != null)
                                        {
                                            txnResp.RespObj.Export = new ObservableCollection<Gstr1.ExportInv>();
                                            foreach (Gstr1.ExportInv obj in dbgstr1.Export)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.Export.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("EXPA") && dbgstr1.ExportAmedment != null)
                                        {
                                            txnResp.RespObj.ExportAmedment = new ObservableCollection<Gstr1.ExportInvAmedment>();
                                            foreach (Gstr1.ExportInvAmedment obj in dbgstr1.ExportAmedment)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.ExportAmedment.Add(obj);
                                            }
                                        }
                                        // The code "AT" guards the TaxLiabilities list. "ATA", in
                                        // the next block, guards TaxLiabilitiesAmedment
                                        // independently, so one can be restored without the other.
                                        if (!lstDownloadSchedules.Contains("AT") && dbgstr1.TaxLiabilities != null)
                                        {
                                            txnResp.RespObj.TaxLiabilities = new ObservableCollection<Gstr1.TaxLiability>();
                                            foreach (Gstr1.TaxLiability obj in dbgstr1.TaxLiabilities)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.TaxLiabilities.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("ATA") && dbgstr1.TaxLiabilitiesAmedment != null)
                                        {
                                            txnResp.RespObj.TaxLiabilitiesAmedment = new ObservableCollection<Gstr1.TaxLiabilityAmedment>();
                                            foreach (Gstr1.TaxLiabilityAmedment obj in dbgstr1.TaxLiabilitiesAmedment)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.TaxLiabilitiesAmedment.Add(obj);
                                            }
                                        }
                                        // taxPaid is matched by "TXPD" and taxPaidAmedment, in the
                                        // next block, by "TXPDA". The lower-case property names
                                        // are used as they stand.
                                        if (!lstDownloadSchedules.Contains("TXPD") && dbgstr1.taxPaid != null)
                                        {
                                            txnResp.RespObj.taxPaid = new ObservableCollection<Gstr1.TaxPaid>();
                                            foreach (Gstr1.TaxPaid obj in dbgstr1.taxPaid)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.taxPaid.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("TXPDA") && dbgstr1.taxPaidAmedment != null)
                                        {
                                            txnResp.RespObj.taxPaidAmedment = new ObservableCollection<Gstr1.TaxPaidAmedment>();
                                            foreach (Gstr1.TaxPaidAmedment obj in dbgstr1.taxPaidAmedment)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.taxPaidAmedment.Add(obj);
                                            }
                                        }
                                        // The HSN section is handled in two parts. The combined
                                        // HSN list is restored whenever HSN was not selected. The
                                        // split B2B and B2C summaries are restored only when the
                                        // period condition below holds.
                                        if (!lstDownloadSchedules.Contains("HSN"))
                                        {

                                            // Within the HSN branch each stored list has its own
                                            // null check. A stored copy that holds only the split
                                            // summaries can still restore them when the period
                                            // test passes, while the combined HsnSac list stays as
                                            // downloaded.
                                            if (dbgstr1.HsnSac != null)
                                            {
                                                txnResp.RespObj.HsnSac = new ObservableCollection<Gstr1.HsnSummary>();
                                                foreach (Gstr1.HsnSummary obj in dbgstr1.HsnSac)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.HsnSac.Add(obj);
                                                }
                                            }

                                            // The split HSN summaries apply in two cases. The
                                            // first is production: a start year after 2024, except
                                            // period "042025", and the bifurcation flag on. For
                                            // example, FY "2025-2026" qualifies from "052025". The
                                            // second is an ASP whose name contains "SANDBOX",
                                            // either in FY "2023-2024" from July onwards or in any
                                            // year starting after 2023. Outside these cases the
                                            // stored split summaries are left behind and are lost
                                            // when the stored return is removed.
                                            if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction == true) || (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                                            {
                                                // The period test that leads here begins with
                                                // Convert.ToInt16 on the first four characters of
                                                // FY. That call throws FormatException if they are
                                                // not digits, and the outer catch then ends the
                                                // download. The B2B and B2C summaries below are
                                                // restored independently, so a null stored B2B
                                                // summary does not stop the B2C one.
                                                if (dbgstr1.HsnB2BSummary != null)
                                                {
                                                    // The split B2B summary is rebuilt from the stored
                                                    // rows, replacing whatever the response held for it.
                                                    // Reaching this point needs both HSN to be unticked
                                                    // and the period test to pass.
                                                    txnResp.RespObj.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();

                                                    foreach (Gstr1.HsnB2BSummaryDetail HsnB2BSummary in dbgstr1.HsnB2BSummary)
                                                    {
                                                        HsnB2BSummary.Gstr1Id = 0;
                                                        txnResp.RespObj.HsnB2BSummary.Add(HsnB2BSummary);
                                                    }
                                                }

                                                if (dbgstr1.HsnB2CSummary != null)
                                                {
                                                    txnResp.RespObj.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();

                                                    foreach (Gstr1.HsnB2CSummaryDetail HsnB2CSummary in dbgstr1.HsnB2CSummary)
                                                    {
                                                        HsnB2CSummary.Gstr1Id = 0;
                                                        txnResp.RespObj.HsnB2CSummary.Add(HsnB2CSummary);
                                                    }
                                                }

                                            }

                                        }

                                        // Credit and debit notes are split over four codes:
                                        // "CDNR", "CDNRA", "CDNUR" and "CDNURA". Each is tested on
                                        // its own, so ticking "CDNR" does not cover the
                                        // unregistered-dealer notes or either amendment list.
                                        if (!lstDownloadSchedules.Contains("CDNR") && dbgstr1.CreditDebitsRegDealer != null)
                                        {
                                            txnResp.RespObj.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                                            foreach (Gstr1.CreditDebitRegistredDealer obj in dbgstr1.CreditDebitsRegDealer)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsRegDealer.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("CDNRA") && dbgstr1.CreditDebitsRegDealerAmedment != null)
                                        {
                                            txnResp.RespObj.CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();
                                            foreach (Gstr1.CreditDebitRegistredDealerAmendment obj in dbgstr1.CreditDebitsRegDealerAmedment)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsRegDealerAmedment.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("CDNUR") && dbgstr1.CreditDebitsUnRegDealer != null)
                                        {
                                            txnResp.RespObj.CreditDebitsUnRegDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
                                            foreach (Gstr1.CreditDebitUnRegistredDealer obj in dbgstr1.CreditDebitsUnRegDealer)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsUnRegDealer.Add(obj);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("CDNURA") && dbgstr1.CreditDebitsUnRegDealerAmedment != null)
                                        {
                                            txnResp.RespObj.CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();
                                            foreach (Gstr1.CreditDebitUnRegistredDealerAmedment obj in dbgstr1.CreditDebitsUnRegDealerAmedment)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.CreditDebitsUnRegDealerAmedment.Add(obj);
                                            }
                                        }
                                        // The code "DOC_ISSUE" contains an underscore and must
                                        // match the drop-down text exactly for the downloaded
                                        // document details to be kept.
                                        if (!lstDownloadSchedules.Contains("DOC_ISSUE") && dbgstr1.DocIssued != null)
                                        {
                                            txnResp.RespObj.DocIssued = new ObservableCollection<Gstr1.DocumentIssued>();
                                            foreach (Gstr1.DocumentIssued obj in dbgstr1.DocIssued)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.DocIssued.Add(obj);
                                            }
                                        }

                                        // The e-commerce sections exist only when the corporate
                                        // version is active and the e-commerce schedule is
                                        // visible. Otherwise they are not carried over at all.
                                        if (IsCorporateVersion && IsEcomScheduleVisible)
                                        {
                                            // One code, "SUPECO", governs two stored lists, the
                                            // Sec52 and the Sec9Of5 details. Ticking it keeps both
                                            // as downloaded, and leaving it unticked restores
                                            // whichever of them is not null.
                                            if (!lstDownloadSchedules.Contains("SUPECO"))
                                            {
                                                if (dbgstr1.SupEcoSec52Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoSec52Detail = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
                                                    foreach (Gstr1.DBSupEcoSec52Detail obj in dbgstr1.SupEcoSec52Detail)
                                                    {
                                                        obj.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoSec52Detail.Add(obj);
                                                    }
                                                }

                                                // The Sec9Of5 list is checked for null apart from
                                                // the Sec52 list, so either can be restored without
                                                // the other.
                                                if (dbgstr1.SupEcoSec9Of5Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoSec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
                                                    foreach (Gstr1.DBSupEcoSec9Of5Detail obj in dbgstr1.SupEcoSec9Of5Detail)
                                                    {
                                                        obj.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoSec9Of5Detail.Add(obj);
                                                    }
                                                }
                                            }

                                            // "SUPECOA" governs both amendment lists in the same
                                            // way and is independent of "SUPECO".
                                            if (!lstDownloadSchedules.Contains("SUPECOA"))
                                            {
                                                if (dbgstr1.SupEcoASec52Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoASec52Detail = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
                                                    foreach (Gstr1.DBSupEcoASec52Detail obj in dbgstr1.SupEcoASec52Detail)
                                                    {
                                                        obj.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoASec52Detail.Add(obj);
                                                    }
                                                }

                                                if (dbgstr1.SupEcoASec9Of5Detail != null)
                                                {
                                                    txnResp.RespObj.SupEcoASec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
                                                    foreach (Gstr1.DBSupEcoASec9Of5Detail obj in dbgstr1.SupEcoASec9Of5Detail)
                                                    {
                                                        obj.Gstr1Id = 0;
                                                        txnResp.RespObj.SupEcoASec9Of5Detail.Add(obj);
                                                    }
                                                }
                                            }


                                            // As in the single-month path, the e-commerce sections
                                            // are carried over only when "ECOM" or "ECOMA" was not
                                            // selected and the stored list is not null.
                                            if (!lstDownloadSchedules.Contains("ECOM") && dbgstr1.EcomB2bDetail != null)
                                            {
                                                // Four stored lists, the B2B, B2C, URP to B and URP
                                                // to C details, all follow the single code "ECOM".
                                                // Each has its own null check, so a null stored list
                                                // leaves the downloaded one in place.
                                                txnResp.RespObj.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                                                foreach (Gstr1.DBEcomB2bDetail obj in dbgstr1.EcomB2bDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2bDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOM") && dbgstr1.EcomB2cDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2cDetail = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
                                                foreach (Gstr1.DBEcomB2cDetail obj in dbgstr1.EcomB2cDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2cDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOM") && dbgstr1.EcomUrpToBDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                                                foreach (Gstr1.DBEcomUrpToBDetail obj in dbgstr1.EcomUrpToBDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOM") && dbgstr1.EcomUrpToCDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCDetail = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
                                                foreach (Gstr1.DBEcomUrpToCDetail obj in dbgstr1.EcomUrpToCDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCDetail.Add(obj);
                                                }
                                            }

                                            // The four amendment lists follow "ECOMA" in the same
                                            // way, so ticking "ECOM" alone still carries them
                                            // over.
                                            if (!lstDownloadSchedules.Contains("ECOMA") && dbgstr1.EcomB2baDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
                                                foreach (Gstr1.DBEcomB2baDetail obj in dbgstr1.EcomB2baDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2baDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOMA") && dbgstr1.EcomB2caDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2caDetail = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
                                                foreach (Gstr1.DBEcomB2caDetail obj in dbgstr1.EcomB2caDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2caDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOMA") && dbgstr1.EcomUrpToBaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBaDetail = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
                                                foreach (Gstr1.DBEcomUrpToBaDetail obj in dbgstr1.EcomUrpToBaDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBaDetail.Add(obj);
                                                }
                                            }

                                            if (!lstDownloadSchedules.Contains("ECOMA") && dbgstr1.EcomUrpToCaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCaDetail = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
                                                foreach (Gstr1.DBEcomUrpToCaDetail obj in dbgstr1.EcomUrpToCaDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCaDetail.Add(obj);
                                                }
                                            }
                                        }

                                        // The old stored return is marked for removal before the
                                        // combined one is marked as added. Both changes are then
                                        // written by the same save.
                                        DatabaseContext.dbGstr1.Remove(dbgstr1);

                                        // DataSource now points at the combined return, so the
                                        // screen shows this month. In a yearly run it is replaced
                                        // again by each later month that had a stored copy, and
                                        // months without one do not touch it.
                                        DataSource = txnResp.RespObj;

                                        // This flag is set before the upload flags and the save.
                                        PayloadGenerationCompleteFlag = true;
                                        // Marks the downloaded sections before the return is
                                        // saved, so the stored copy records which sections came
                                        // from this download.
                                        await SetUploadFlag(lstDownloadSchedules, true);
                                        // Forcing the Added state makes the save insert a new
                                        // return row. The removed stored return is deleted in the
                                        // same save, so one "Download Data" row remains for the
                                        // period.
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        // SaveDataBegin is raised after the new return is marked
                                        // Added and the stored one is marked for removal.
                                        // Listeners therefore run while both changes are still
                                        // pending in the context.
                                        SaveDataBegin?.Invoke(this, null);
                                        // SaveGSTR1AData is awaited before SaveDataCompleted is
                                        // raised and before the loop requests the next period. One
                                        // month is fully written before the next is fetched.
                                        await SaveGSTR1AData();
                                    }
                                    // Raised even when the portal returned no object, so listeners
                                    // that reacted to the begin event are not left waiting. In
                                    // that case the begin event itself is never raised.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else
                                {
                                    // With no stored copy and no response object, this period
                                    // saves nothing and raises neither save event.
                                    if(txnResp.RespObj!=null)
                                    {
                                        // On this path SetUploadFlag and the save events are not
                                        // used, and the response is never assigned to DataSource.
                                        PayloadGenerationCompleteFlag = true;
                                        // When there is no stored copy, the download is inserted
                                        // directly through the context. It is not assigned to
                                        // DataSource, so the screen keeps showing its current data
                                        // while the year is being fetched.
                                        DatabaseContext.Entry(txnResp.RespObj).State = EntityState.Added;
                                        // SaveChangesAsync writes every pending change in the
                                        // shared context, not only this return. SaveGSTR1AData is
                                        // not called on this path.
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                            }
                        }
                        // Restoring "00" puts the screen back in yearly mode, so the next click
                        // again takes the yearly branch and the month set for the last fetched
                        // period does not linger.
                        Month = "00";
                        // Set once after the loop, not once per period, so the view switches only
                        // after all available months have been processed.
                        ViewMode = "Download Data";
                    }
                    else
                    {
                        // The single-month path passes "N" where the yearly path passes "", and it
                        // uses FilingPeriod as it already stands.
                        TxnRespWithObj<Gstr1> txnResp = await GetGstr1FullDataAsync(GstSession, GSTIN, FilingPeriod, "N", lstDownloadSchedules);//fetch data
                        // The outcome is shown before the success test, so a failed single-month
                        // call still leaves its message in the panel.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // A failed call leaves the stored copy and DataSource untouched, and
                        // control falls through to the totals refresh.
                        if (txnResp.IsSuccess)
                        {
                            // Tagged as in the yearly path, so this return matches the ViewMode
                            // filter of the lookup on the next download of the same period.
                            txnResp.RespObj.ViewMode = "Download Data";
                            // Raised before the stored sections are merged, so listeners see only
                            // what the portal returned.
                            DownloadDataCompleted?.Invoke(this, txnResp);
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            //GetData from db
                            List<Gstr1> dbgstr1 = await DatabaseContext.dbGstr1.Where(s => s.ClientId == TaxPayerID && s.FormName == "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data").OrderByDescending(x => x.Gstr1Id).ToListAsync();//gets selected data from db
                            
                            // ToListAsync returns a list and never null, so this branch always
                            // runs. An empty list is handled by the FirstOrDefault check below.
                            if (dbgstr1 != null)//data exist
                            {
                                // The query sorts by Gstr1Id descending, so the first element is
                                // the stored copy with the highest id. Only its sections are
                                // merged into the new return, and any older copies are just
                                // removed below. With an empty list this is null and the merge is
                                // skipped.
                                var dbgstr11 = dbgstr1.FirstOrDefault();
                                // With no stored copy the merge is skipped, but the download
                                // itself is still saved by the block that follows.
                                if (txnResp.RespObj != null && dbgstr11 != null)
                                {
                                    // Same rule as in the yearly path: a section not selected is
                                    // replaced by the stored rows, and the row's parent id is
                                    // cleared so it moves to the new return.
                                    if (!lstDownloadSchedules.Contains("B2B") && dbgstr11.B2BInvs != null)
                                    {
                                        // Worked example: with "B2B" and "HSN" ticked, this block
                                        // is skipped and the downloaded B2B invoices are kept.
                                        // Every block whose code is not in that list, such as
                                        // "B2CS" or "CDNR", takes its stored rows instead.
                                        txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                                        foreach (Gstr1.B2BInv obj in dbgstr11.B2BInvs)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2BInvs.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2BA") && dbgstr11.B2BAInvs != null)
                                    {
                                        txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr1.B2BAInv>();
                                        foreach (Gstr1.B2BAInv obj in dbgstr11.B2BAInvs)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2BAInvs.Add(obj);
                                        }
                                    }
                                    // B2CL rows are restored under the code "B2CL" only, so a
                                    // ticked "B2CLA" leaves this block free to run.
                                    if (!lstDownloadSchedules.Contains("B2CL") && dbgstr11.B2CLInvs != null)
                                    {
                                        txnResp.RespObj.B2CLInvs = new ObservableCollection<Gstr1.B2CLInv>();
                                        foreach (Gstr1.B2CLInv obj in dbgstr11.B2CLInvs)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2CLInvs.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2CLA") && dbgstr11.B2CLAInvs != null)
                                    {
                                        txnResp.RespObj.B2CLAInvs = new ObservableCollection<Gstr1.B2CLAInv>();
                                        foreach (Gstr1.B2CLAInv obj in dbgstr11.B2CLAInvs)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2CLAInvs.Add(obj);
                                        }
                                    }
                                    // An empty stored B2CS list still passes the null check. The
                                    // return then ends up with an empty B2CS collection in place
                                    // of any rows the portal sent for it.
                                    if (!lstDownloadSchedules.Contains("B2CS") && dbgstr11.B2CS != null)
                                    {
                                        txnResp.RespObj.B2CS = new ObservableCollection<Gstr1.B2CSInv>();
                                        foreach (Gstr1.B2CSInv obj in dbgstr11.B2CS)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2CS.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2CSA") && dbgstr11.B2CSA != null)
                                    {
                                        txnResp.RespObj.B2CSA = new ObservableCollection<Gstr1.B2CSAInv>();
                                        foreach (Gstr1.B2CSAInv obj in dbgstr11.B2CSA)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.B2CSA.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("NIL") && dbgstr11.Nil != null)
                                    {
                                        txnResp.RespObj.Nil = new ObservableCollection<Gstr1.NilSupply>();
                                        foreach (Gstr1.NilSupply obj in dbgstr11.Nil)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.Nil.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("EXP") && dbgstr11.Export != null)
                                    {
                                        txnResp.RespObj.Export = new ObservableCollection<Gstr1.ExportInv>();
                                        foreach (Gstr1.ExportInv obj in dbgstr11.Export)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.Export.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("EXPA") && dbgstr11.ExportAmedment != null)
                                    {
                                        txnResp.RespObj.ExportAmedment = new ObservableCollection<Gstr1.ExportInvAmedment>();
                                        foreach (Gstr1.ExportInvAmedment obj in dbgstr11.ExportAmedment)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.ExportAmedment.Add(obj);
                                        }
                                    }
                                    // Advance tax rows use "AT" here as in the yearly path. "ATA",
                                    // in the next block, governs the amendments.
                                    if (!lstDownloadSchedules.Contains("AT") && dbgstr11.TaxLiabilities != null)
                                    {
                                        txnResp.RespObj.TaxLiabilities = new ObservableCollection<Gstr1.TaxLiability>();
                                        foreach (Gstr1.TaxLiability obj in dbgstr11.TaxLiabilities)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.TaxLiabilities.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("ATA") && dbgstr11.TaxLiabilitiesAmedment != null)
                                    {
                                        txnResp.RespObj.TaxLiabilitiesAmedment = new ObservableCollection<Gstr1.TaxLiabilityAmedment>();
                                        foreach (Gstr1.TaxLiabilityAmedment obj in dbgstr11.TaxLiabilitiesAmedment)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.TaxLiabilitiesAmedment.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("TXPD") && dbgstr11.taxPaid != null)
                                    {
                                        txnResp.RespObj.taxPaid = new ObservableCollection<Gstr1.TaxPaid>();
                                        foreach (Gstr1.TaxPaid obj in dbgstr11.taxPaid)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.taxPaid.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("TXPDA") && dbgstr11.taxPaidAmedment != null)
                                    {
                                        txnResp.RespObj.taxPaidAmedment = new ObservableCollection<Gstr1.TaxPaidAmedment>();
                                        foreach (Gstr1.TaxPaidAmedment obj in dbgstr11.taxPaidAmedment)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.taxPaidAmedment.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("HSN"))
                                    {
                                        // If the stored HsnSac is null, the downloaded HSN list is
                                        // kept even though HSN was not ticked.
                                        if (dbgstr11.HsnSac != null)
                                        {
                                            txnResp.RespObj.HsnSac = new ObservableCollection<Gstr1.HsnSummary>();
                                            foreach (Gstr1.HsnSummary obj in dbgstr11.HsnSac)
                                            {
                                                obj.Gstr1Id = 0;
                                                txnResp.RespObj.HsnSac.Add(obj);
                                            }
                                        }
                                        // The same period test is used as in the yearly path. Here
                                        // Month is the screen's selected month, not one set by a
                                        // loop.
                                        if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction == true) || (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                                        {
                                            // Worked example: FY "2025-2026" with FilingPeriod
                                            // "052025" and the bifurcation flag on meets the first
                                            // case, so both stored split summaries replace the
                                            // downloaded ones. With FilingPeriod "042025" and no
                                            // sandbox ASP, the test fails and the stored split
                                            // summaries are not carried over.
                                            if (dbgstr11.HsnB2BSummary != null)
                                            {
                                                txnResp.RespObj.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();

                                                foreach (Gstr1.HsnB2BSummaryDetail HsnB2BSummary in dbgstr11.HsnB2BSummary)
                                                {
                                                    HsnB2BSummary.Gstr1Id = 0;
                                                    txnResp.RespObj.HsnB2BSummary.Add(HsnB2BSummary);
                                                }
                                            }

                                            if (dbgstr11.HsnB2CSummary != null)
                                            {
                                                txnResp.RespObj.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();

                                                foreach (Gstr1.HsnB2CSummaryDetail HsnB2CSummary in dbgstr11.HsnB2CSummary)
                                                {
                                                    HsnB2CSummary.Gstr1Id = 0;
                                                    txnResp.RespObj.HsnB2CSummary.Add(HsnB2CSummary);
                                                }
                                            }
                                        }
                                        
                                    }

                                    // Each of the four credit and debit note codes is tested
                                    // separately here too. A selection of "CDNR" and "CDNUR"
                                    // leaves both amendment lists to come from the stored copy.
                                    if (!lstDownloadSchedules.Contains("CDNR") && dbgstr11.CreditDebitsRegDealer != null)
                                    {
                                        txnResp.RespObj.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                                        foreach (Gstr1.CreditDebitRegistredDealer obj in dbgstr11.CreditDebitsRegDealer)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.CreditDebitsRegDealer.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNRA") && dbgstr11.CreditDebitsRegDealerAmedment != null)
                                    {
                                        txnResp.RespObj.CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();
                                        foreach (Gstr1.CreditDebitRegistredDealerAmendment obj in dbgstr11.CreditDebitsRegDealerAmedment)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.CreditDebitsRegDealerAmedment.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNUR") && dbgstr11.CreditDebitsUnRegDealer != null)
                                    {
                                        txnResp.RespObj.CreditDebitsUnRegDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
                                        foreach (Gstr1.CreditDebitUnRegistredDealer obj in dbgstr11.CreditDebitsUnRegDealer)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.CreditDebitsUnRegDealer.Add(obj);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNURA") && dbgstr11.CreditDebitsUnRegDealerAmedment != null)
                                    {
                                        txnResp.RespObj.CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();
                                        foreach (Gstr1.CreditDebitUnRegistredDealerAmedment obj in dbgstr11.CreditDebitsUnRegDealerAmedment)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.CreditDebitsUnRegDealerAmedment.Add(obj);
                                        }
                                    }
                                    // Document issue details are the last section outside the
                                    // e-commerce group. Every section after this depends on the
                                    // corporate and e-commerce flags.
                                    if (!lstDownloadSchedules.Contains("DOC_ISSUE") && dbgstr11.DocIssued != null)
                                    {
                                        txnResp.RespObj.DocIssued = new ObservableCollection<Gstr1.DocumentIssued>();
                                        foreach (Gstr1.DocumentIssued obj in dbgstr11.DocIssued)
                                        {
                                            obj.Gstr1Id = 0;
                                            txnResp.RespObj.DocIssued.Add(obj);
                                        }
                                    }

                                    // When either flag is false, none of the supplier or
                                    // e-commerce lists are restored. They stay as downloaded even
                                    // when unticked, and the stored ones are not carried to the
                                    // new return.
                                    if (IsCorporateVersion && IsEcomScheduleVisible)
                                    {
                                        if (!lstDownloadSchedules.Contains("SUPECO"))
                                        {
                                            if (dbgstr11.SupEcoSec52Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoSec52Detail = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
                                                foreach (Gstr1.DBSupEcoSec52Detail obj in dbgstr11.SupEcoSec52Detail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoSec52Detail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.SupEcoSec9Of5Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoSec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
                                                foreach (Gstr1.DBSupEcoSec9Of5Detail obj in dbgstr11.SupEcoSec9Of5Detail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoSec9Of5Detail.Add(obj);
                                                }
                                            }
                                        }

                                        if (!lstDownloadSchedules.Contains("SUPECOA"))
                                        {
                                            if (dbgstr11.SupEcoASec52Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoASec52Detail = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
                                                foreach (Gstr1.DBSupEcoASec52Detail obj in dbgstr11.SupEcoASec52Detail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoASec52Detail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.SupEcoASec9Of5Detail != null)
                                            {
                                                txnResp.RespObj.SupEcoASec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
                                                foreach (Gstr1.DBSupEcoASec9Of5Detail obj in dbgstr11.SupEcoASec9Of5Detail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.SupEcoASec9Of5Detail.Add(obj);
                                                }
                                            }
                                        }


                                        // Unlike the yearly path, the single-month path carries
                                        // the e-commerce sections over only when "ECOM" or "ECOMA"
                                        // was not selected.
                                        if (!lstDownloadSchedules.Contains("ECOM"))
                                        {
                                            // Here the four e-commerce lists are grouped under one
                                            // "ECOM" test, with a null check per list. The result
                                            // matches the per-list tests in the yearly path.
                                            if (dbgstr11.EcomB2bDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                                                foreach (Gstr1.DBEcomB2bDetail obj in dbgstr11.EcomB2bDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2bDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomB2cDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2cDetail = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
                                                foreach (Gstr1.DBEcomB2cDetail obj in dbgstr11.EcomB2cDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2cDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomUrpToBDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                                                foreach (Gstr1.DBEcomUrpToBDetail obj in dbgstr11.EcomUrpToBDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomUrpToCDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCDetail = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
                                                foreach (Gstr1.DBEcomUrpToCDetail obj in dbgstr11.EcomUrpToCDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCDetail.Add(obj);
                                                }
                                            }
                                        }

                                        // The four amendment lists are grouped under "ECOMA" in
                                        // the same way, so ticking "ECOM" alone still restores
                                        // them.
                                        if (!lstDownloadSchedules.Contains("ECOMA"))
                                        {
                                            if (dbgstr11.EcomB2baDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
                                                foreach (Gstr1.DBEcomB2baDetail obj in dbgstr11.EcomB2baDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2baDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomB2caDetail != null)
                                            {
                                                txnResp.RespObj.EcomB2caDetail = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
                                                foreach (Gstr1.DBEcomB2caDetail obj in dbgstr11.EcomB2caDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomB2caDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomUrpToBaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToBaDetail = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
                                                foreach (Gstr1.DBEcomUrpToBaDetail obj in dbgstr11.EcomUrpToBaDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToBaDetail.Add(obj);
                                                }
                                            }

                                            if (dbgstr11.EcomUrpToCaDetail != null)
                                            {
                                                txnResp.RespObj.EcomUrpToCaDetail = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
                                                foreach (Gstr1.DBEcomUrpToCaDetail obj in dbgstr11.EcomUrpToCaDetail)
                                                {
                                                    obj.Gstr1Id = 0;
                                                    txnResp.RespObj.EcomUrpToCaDetail.Add(obj);
                                                }
                                            }
                                        }
                                    }
                                    // When several stored copies exist for the period, all of them
                                    // are removed, so only the new return remains once the save
                                    // completes.
                                    if (dbgstr1.Count > 1)
                                    {
                                        // With two or more stored copies, every one of them is
                                        // marked for removal, including the one whose rows were
                                        // moved to the new return. The deletes are written by the
                                        // save further down, together with the insert.
                                        DatabaseContext.dbGstr1.RemoveRange(dbgstr1);
                                    }
                                    else
                                    {
                                        // With exactly one stored copy, this removes the same row
                                        // that RemoveRange would.
                                        DatabaseContext.dbGstr1.Remove(dbgstr11);
                                    }
                                }

                                // Reached with or without a stored copy. A null response object
                                // skips saving, but the completed event is still raised.
                                if (txnResp.RespObj != null)
                                {
                                    // DataSource is assigned first because the Entry call below
                                    // reads it. The screen then shows the new return.
                                    DataSource = txnResp.RespObj;

                                    PayloadGenerationCompleteFlag = true;
                                    // The list passed holds only the ticked codes, and with
                                    // nothing ticked it is empty.
                                    await SetUploadFlag(lstDownloadSchedules, true);
                                    // Marking DataSource Added makes the save insert it as a new
                                    // row. Any stored copies removed above are deleted in the same
                                    // save.
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    // SaveDataBegin is raised only when there is something to
                                    // save, while SaveDataCompleted below is raised in either
                                    // case.
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR1AData();
                                }
                                // Raised after the awaited save has finished, or straight away
                                // when the response carried no object.
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else//no data found
                            {
                                // In this branch both save events are raised only when the
                                // response carries an object. In the branch above, the completed
                                // event is raised regardless.
                                if(txnResp.RespObj!=null)
                                {
                                    // The response is shown and saved as it came, with no sections
                                    // taken from a stored copy.
                                    DataSource = txnResp.RespObj;

                                    PayloadGenerationCompleteFlag = true;
                                    await SetUploadFlag(lstDownloadSchedules, true);

                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR1AData();
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                            }
                        }
                    }
                    // Totals and the transaction count are refreshed once, after every period has
                    // been processed, not after each month.
                    LoadTotal(this);
                    // Both refreshes run only after a Yes answer and only when the work finished
                    // without an exception. A failure jumps to the catch and skips them.
                    NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole download, including the remaining months of the
                // year. Periods already saved stay saved. The error is written through the
                // progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after the catch, so the busy state is cleared and the top panel is re-enabled
            // whether the download succeeded or failed.
            InProgress = false;
            // Enabled on every path, including a No answer and a single-month download, where the
            // panel was never disabled.
            docTopPanel.IsEnabled = true;
            try
            {
                    // Return status is saved only when token details exist. It sits in its own try
                    // so that a failure here cannot stop the error grouping below.
                    if (this.DataSourceTokenDetails != null && this.DataSourceTokenDetails?.Count() > 0)
                    {
                        // The outcome of this call is not checked. Any exception it throws is
                        // caught and dropped by the empty catch, so the log check below always
                        // runs.
                        SaveReturnStatusData();
                    }
            }
            catch
            {

            }
            // Nothing in this method adds entries to the log. Anything found here came from the
            // calls made above or, after a No answer, was left by an earlier click.
            if(DsAPICallingLog !=null && DsAPICallingLog.Count()>0)
            {
                // Only the two error categories trigger grouping. Log entries with any other
                // category leave the grid and the selected tab unchanged.
                if(DsAPICallingLog.Where(x=>x.ResponseCategory=="GSP-GSTN-Error").Count()>0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                {
                    try
                    {
                        // Existing groupings are cleared first so repeated downloads do not stack
                        // a second ResponseCategory group on top of the first.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        // The drop area is expanded so the ResponseCategory grouping applied next
                        // is shown in it.
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        // Grouping by ResponseCategory places the "GSP-GSTN-Error" and
                        // "Other-Error" entries in their own groups, apart from entries of any
                        // other category.
                        sfDownloadLog.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        // AutoExpandGroups opens every group, so the failed entries are listed
                        // without being expanded by hand.
                        sfDownloadLog.AutoExpandGroups = true;
                    }
                    catch(Exception ee)
                    {
                        // A grouping failure is only logged, so the selected tab still changes
                        // below.
                        Logger.Info(ee.Message);

                    }
                    // Assigned after the grouping attempt on every click, Yes or No, whose log
                    // holds an entry in one of the two error categories.
                    selectedTabIndex = 18;


                }

            }
        }

    }
}
