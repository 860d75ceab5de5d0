/*
 * Handles closing of the Auto Fill GSTR-2 drop-down. After licence and return-status checks and a
 * confirmation prompt, it fetches GSTR-2 data from the GST server for the checked schedules and
 * stores it as the client's "Auto Filled Data" record. A Month of "00" walks the financial year's
 * monthly periods up to the current month; any other value handles the single FilingPeriod. Before
 * saving, unchecked schedules keep their rows from the previously stored record, which is then
 * removed and replaced. Totals are then reloaded, the UI restored, and logged API errors regroup
 * the log grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload
    {
        /// <summary>
        /// This is an async void event handler. Exceptions inside the try block are logged by its
        /// catch. The early returns before that block leave InProgress, docTopPanel and
        /// IsReconcilationMode untouched.
        /// </summary>
        private async void btnAutoFillGSTR2_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // Stops a user who is already licensed but whose licence does not cover the current
            // version. A null GstSession counts as not licensed and lets the run continue.
            if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
            {
                MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Northwind Support Desk - 0000-0000000", FY));
                return;
            }
            // Clears the progress panel's last API and database messages so later text comes only
            // from this run.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // A status containing "Return Filed" or "Submitted" stops the action. A null
            // ReturnStatus falls through to the run.
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }
            else if (ReturnStatus?.Contains("Submitted") ?? false)
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }
            else
            {
                try
                {
                    // Answering No returns before any state has been changed.
                    if (MessageBox.Show("Continue with Auto Fill GSTR-2 Data from GST Server?", "Auto Fill GSTR-2 Data", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        return;
                    // The call log is created on first use and emptied on each run, so the error
                    // check at the end sees only calls made by this run.
                    if (DsAPICallingLog == null)
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();
                    DsAPICallingLog.Clear();
                    // Reconciliation mode is switched off for the run. It is turned back on
                    // afterwards only when ViewMode is "Auto Filled Data".
                    IsReconcilationMode = false;
                    lstAutoFillSchedules = new List<string>();
                    // The sender is cast to a DropDownButtonAdv whose Content is a CheckListBox.
                    // The Content text of each selected CheckListBoxItem becomes a schedule name
                    // such as "B2B" or "CDNA". An empty selection gives an empty list, so every
                    // schedule that has stored rows keeps them in the merge below.
                    foreach (var strItem in (((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox).SelectedItems as System.Collections.ObjectModel.ObservableCollection<object>))
                        lstAutoFillSchedules.Add((strItem as Syncfusion.Windows.Tools.Controls.CheckListBoxItem).Content.ToString());
                    ProgressPanel.apiLastAction = "";
                    // InProgress stays true until the end of the handler, including after a logged
                    // exception.
                    InProgress = true;
                    // A Month of "00" selects the whole financial year; any other value processes
                    // only FilingPeriod.
                    if (Month == "00")
                    {
                        // The top panel is locked for the year loop and unlocked after the
                        // try/catch, whether or not the loop throws.
                        docTopPanel.IsEnabled = false;
                        string[] strFilingPeriods;
                        // Periods are built as MMyyyy strings from FY, which must have the form
                        // "yyyy-yyyy". Months 04–12 take the first year (Substring(0, 4)) and
                        // 01–03 take the second (Substring(5, 4)). For FY "2024-2025" this gives
                        // "042024" through "122024", then "012025" to "032025". The 2017-2018 list
                        // starts at July, giving nine periods instead of twelve.
                        if (FY == "2017-2018")
                            strFilingPeriods = new string[] { "07" + FY.Substring(0, 4), "08" + FY.Substring(0, 4), "09" + FY.Substring(0, 4), "10" + FY.Substring(0, 4), "11" + FY.Substring(0, 4), "12" + FY.Substring(0, 4),
                                                            "01" + FY.Substring(5, 4), "02" + FY.Substring(5, 4), "03" + FY.Substring(5, 4) };
                        else
                            strFilingPeriods = new string[] { "04" + FY.Substring(0, 4), "05" + FY.Substring(0, 4), "06" + FY.Substring(0, 4), "07" + FY.Substring(0, 4), "08" + FY.Substring(0, 4), "09" + FY.Substring(0, 4),
                                                            "10" + FY.Substring(0, 4), "11" + FY.Substring(0, 4), "12" + FY.Substring(0, 4), "01" + FY.Substring(5, 4), "02" + FY.Substring(5, 4), "03" + FY.Substring(5, 4) };

                        // Periods are processed in calendar order, one fetch and save per period.
                        foreach (var strFilingPeriod in strFilingPeriods)
                        {
                            // Each period becomes the first day of its month. The loop stops at
                            // the first period that starts later than now, so no future month is
                            // fetched. Every later period in the list is skipped too, because the
                            // list is in order.
                            if (DateTime.ParseExact("01" + strFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture) > DateTime.Now)
                                break;

                            // Month is overwritten with each period's month while the loop runs
                            // and is set back to "00" after it.
                            Month = strFilingPeriod.Substring(0, 2);

                            // Each period is fetched with the checked schedules. The same list
                            // drives the merge below, so the fetch and the merge agree on which
                            // schedules come from the server.
                            var result = await GetGstr2FullDataAsync(GstSession, GSTIN, strFilingPeriod, "Y", lstAutoFillSchedules, true);
                            TxnRespWithObj<Gstr2> txnResp = result;
                            // The outcome text is shown whether or not the call succeeded.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            // Only a successful response is merged and saved. A failed period is
                            // still reported through AutoFillCompleted, and the loop moves on.
                            if (txnResp.IsSuccess)
                            {
                                // RespObj is tagged "Auto Filled Data" so it matches the lookup
                                // key used below and by the next run.
                                txnResp.RespObj.ViewMode = "Auto Filled Data";
                                // Looks up the previously stored auto-filled record for this
                                // client and period. It is the source for every schedule the user
                                // did not check.
                                var GstrDSRetrival = await DatabaseContext.dbGstr2.FirstOrDefaultAsync(x => x.ClientId == TaxPayerID && x.FilingPeriod == strFilingPeriod && x.ViewMode == "Auto Filled Data");
                                if (GstrDSRetrival != null)
                                {
                                    if (txnResp.RespObj != null)
                                    {
                                        // For each unchecked schedule, the stored rows replace the
                                        // server rows. When the stored collection is null, the
                                        // server rows stay. Example: with only "B2B" checked, B2B
                                        // comes from the server, while B2BA, CDN, CDNA, IMPG,
                                        // IMPGSEZ, ISD, ECOM and ECOMA come from the stored record
                                        // wherever it has rows.
                                        if (!lstAutoFillSchedules.Contains("B2B") && GstrDSRetrival.B2BInvs != null)
                                        {
                                            txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                                            foreach (Gstr2.B2BInv retval in GstrDSRetrival.B2BInvs)
                                            {
                                                // Gstr2Id is cleared so the row is no longer tied to
                                                // the old record's key once it moves under the new
                                                // record.
                                                retval.Gstr2Id = 0;
                                                txnResp.RespObj.B2BInvs.Add(retval);
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("B2BA") && GstrDSRetrival.B2BAInvs != null)
                                        {
                                            txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>();
                                            foreach (Gstr2.B2BAInv retvala in GstrDSRetrival.B2BAInvs)
                                            {
                                                retvala.Gstr2Id = 0;
                                                txnResp.RespObj.B2BAInvs.Add(retvala);
                                            }
                                        }
                                        // When CDN is not checked, credit/debit notes are
                                        // substituted like the other schedules. When it is
                                        // checked, the server rows stay, but each one takes
                                        // CDNApplicableTo from its stored counterpart.
                                        if (!lstAutoFillSchedules.Contains("CDN"))
                                        {
                                            if (GstrDSRetrival.CreditDebits != null)
                                            {
                                                txnResp.RespObj.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                                                foreach (Gstr2.CreditDebit retvalb in GstrDSRetrival.CreditDebits)
                                                {
                                                    retvalb.Gstr2Id = 0;
                                                    txnResp.RespObj.CreditDebits.Add(retvalb);
                                                }
                                            }
                                        }
                                        else if (txnResp.RespObj.CreditDebits != null)
                                        {                                            
                                            foreach (Gstr2.CreditDebit item in txnResp.RespObj.CreditDebits)
                                            {
                                                // A stored note counts as the same note when note
                                                // number and CTIN match after upper-casing and
                                                // trimming, and date, type and value match exactly.
                                                // Example: a stored note " cn-5" matches a server
                                                // note "CN-5". With no match, or no stored notes,
                                                // the value becomes empty.
                                                item.CDNApplicableTo = GstrDSRetrival?.CreditDebits?.FirstOrDefault(x =>
                                                    x.NoteNum.ToUpper().Trim() == item.NoteNum.ToUpper().Trim() &&
                                                    x.NoteDate == item.NoteDate &&
                                                    x.NoteType == item.NoteType &&
                                                    x.CTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim() &&
                                                    x.NoteValue == item.NoteValue)?.CDNApplicableTo ?? "";
                                                // Any value other than the six listed is cleared, so
                                                // only these applicability labels reach the saved
                                                // record.
                                                if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" &&
                                                    item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" &&
                                                    item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                    item.CDNApplicableTo = "";
                                            }
                                        }
                                        // Amended credit/debit notes follow the same two cases as
                                        // CDN, matched against the stored CreditDebitsAmendment
                                        // rows.
                                        if (!lstAutoFillSchedules.Contains("CDNA"))
                                        {
                                            if (GstrDSRetrival.CreditDebitsAmendment != null)
                                            {
                                                txnResp.RespObj.CreditDebitsAmendment = new ObservableCollection<Gstr2.CreditDebitAmendment>();
                                                foreach (Gstr2.CreditDebitAmendment retvald in GstrDSRetrival.CreditDebitsAmendment)
                                                {
                                                    retvald.Gstr2Id = 0;
                                                    txnResp.RespObj.CreditDebitsAmendment.Add(retvald);
                                                }
                                            }
                                        }
                                        else if (txnResp.RespObj.CreditDebitsAmendment != null)
                                        {
                                            foreach (Gstr2.CreditDebitAmendment item in txnResp.RespObj.CreditDebitsAmendment)
                                            {
                                                // Uses the same matching rule as plain notes:
                                                // trimmed, upper-cased note number and CTIN, plus
                                                // exact date, type and value.
                                                item.CDNApplicableTo = GstrDSRetrival?.CreditDebitsAmendment?.FirstOrDefault(x =>
                                                    x.NoteNum.ToUpper().Trim() == item.NoteNum.ToUpper().Trim() &&
                                                    x.NoteDate == item.NoteDate &&
                                                    x.NoteType == item.NoteType &&
                                                    x.CTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim() &&
                                                    x.NoteValue == item.NoteValue)?.CDNApplicableTo ?? "";
                                                if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" &&
                                                    item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" &&
                                                    item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                    item.CDNApplicableTo = "";
                                            }
                                        }
                                        // IMPG, IMPGSEZ, ISD, ECOM and ECOMA use the same
                                        // stored-row substitution as B2B, each with Gstr2Id
                                        // cleared.
                                        if (!lstAutoFillSchedules.Contains("IMPG") && GstrDSRetrival.Impg != null)
                                        {
                                            txnResp.RespObj.Impg = new ObservableCollection<Gstr2.ImpgDetail>();
                                            foreach (Gstr2.ImpgDetail retvale in GstrDSRetrival.Impg)
                                            {
                                                retvale.Gstr2Id = 0;
                                                txnResp.RespObj.Impg.Add(retvale);
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("IMPGSEZ") && GstrDSRetrival.ImpgSez != null)
                                        {
                                            txnResp.RespObj.ImpgSez = new ObservableCollection<Gstr2.ImpgSezDetail>();
                                            foreach (Gstr2.ImpgSezDetail retvalf in GstrDSRetrival.ImpgSez)
                                            {
                                                retvalf.Gstr2Id = 0;
                                                txnResp.RespObj.ImpgSez.Add(retvalf);
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("ISD") && GstrDSRetrival.IsdDetail != null)
                                        {
                                            txnResp.RespObj.IsdDetail = new ObservableCollection<Gstr2.IsdDtls>();
                                            foreach (Gstr2.IsdDtls retvalg in GstrDSRetrival.IsdDetail)
                                            {
                                                retvalg.Gstr2Id = 0;
                                                txnResp.RespObj.IsdDetail.Add(retvalg);
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("ECOM") && GstrDSRetrival.EcomInvs != null)
                                        {
                                            txnResp.RespObj.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                                            foreach (Gstr2.EcomDetails retvalh in GstrDSRetrival.EcomInvs)
                                            {
                                                retvalh.Gstr2Id = 0;
                                                txnResp.RespObj.EcomInvs.Add(retvalh);
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("ECOMA") && GstrDSRetrival.EcomaInvs != null)
                                        {
                                            txnResp.RespObj.EcomaInvs = new ObservableCollection<Gstr2.EcomaDetails>();
                                            foreach (Gstr2.EcomaDetails retvali in GstrDSRetrival.EcomaInvs)
                                            {
                                                retvali.Gstr2Id = 0;
                                                txnResp.RespObj.EcomaInvs.Add(retvali);
                                            }
                                        }
                                        // The old record is only marked for deletion here. The
                                        // deletion happens when SaveChangesAsync runs, in the same
                                        // call that inserts the new record.
                                        DatabaseContext.dbGstr2.Remove(GstrDSRetrival);
                                    }

                                    // The merged response becomes the control's DataSource and is
                                    // stamped with the download time before being saved.
                                    if (txnResp.RespObj != null)
                                    {
                                        DataSource = txnResp.RespObj;
                                        DataSource.Gstr2ADownloadDate = DateTime.Now;
                                        // The display copy uses day/month/year with a 12-hour
                                        // clock and an AM/PM marker.
                                        strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");
                                        // SetUploadFlag gets the checked schedules and is awaited
                                        // before the record is marked Added and saved.
                                        await SetUploadFlag(lstAutoFillSchedules);
                                        // Marking the entry Added makes SaveChangesAsync insert
                                        // DataSource as a new record rather than update an
                                        // existing one.
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                    // In the year loop, SaveDataCompleted is raised only when a
                                    // stored record existed. The first-time branch below saves
                                    // without raising it.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else if (txnResp.RespObj != null)
                                {
                                    // With no stored record for the period, the server response is
                                    // saved as it is, with no merge.
                                    DataSource = txnResp.RespObj;
                                    DataSource.Gstr2ADownloadDate = DateTime.Now;
                                    strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");
                                    await SetUploadFlag(lstAutoFillSchedules);
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    await DatabaseContext.SaveChangesAsync();
                                }
                            }
                            // Raised once per processed period with that period's response,
                            // whether it succeeded or not.
                            AutoFillCompleted?.Invoke(this, txnResp);
                        }
                        // Restores whole-year mode. This line is reached only when the loop ends
                        // without an exception.
                        Month = "00";
                    }
                    else
                    {
                        // Single-period path. It uses FilingPeriod instead of a generated list,
                        // and the top panel is not locked.
                        EvviTo.API.TxnRespWithObj<Gstr2> result = 
                            await GetGstr2FullDataAsync(GstSession, GSTIN, FilingPeriod, "Y", lstAutoFillSchedules, true);
                        TxnRespWithObj<Gstr2> txnResp = result;
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        if (txnResp.IsSuccess)
                        {
                            txnResp.RespObj.ViewMode = "Auto Filled Data";
                            // DownloadDataCompleted is raised with the server response before the
                            // merge and the save.
                            DownloadDataCompleted?.Invoke(this, txnResp);
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;                            
                            // Same lookup as in the year loop, keyed on FilingPeriod. The merge
                            // below mirrors the one there.
                            var GstrDSRetrival = await DatabaseContext.dbGstr2.FirstOrDefaultAsync(s =>
                                s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Auto Filled Data");
                            if (GstrDSRetrival != null)
                            {
                                if (txnResp.RespObj != null)
                                {
                                    if (!lstAutoFillSchedules.Contains("B2B") && GstrDSRetrival.B2BInvs != null)
                                    {
                                        txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                                        foreach (Gstr2.B2BInv retval in GstrDSRetrival.B2BInvs)
                                        {
                                            retval.Gstr2Id = 0;
                                            txnResp.RespObj.B2BInvs.Add(retval);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("B2BA") && GstrDSRetrival.B2BAInvs != null)
                                    {
                                        txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>();
                                        foreach (Gstr2.B2BAInv retvala in GstrDSRetrival.B2BAInvs)
                                        {
                                            retvala.Gstr2Id = 0;
                                            txnResp.RespObj.B2BAInvs.Add(retvala);
                                        }
                                    }
                                    // As in the year loop, CDN is substituted from the stored
                                    // record when unchecked. When checked, it keeps the server
                                    // rows with CDNApplicableTo carried over.
                                    if (!lstAutoFillSchedules.Contains("CDN"))
                                    {
                                        if (GstrDSRetrival.CreditDebits != null)
                                        {
                                            txnResp.RespObj.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                                            foreach (Gstr2.CreditDebit retvalb in GstrDSRetrival.CreditDebits)
                                            {
                                                retvalb.Gstr2Id = 0;
                                                txnResp.RespObj.CreditDebits.Add(retvalb);
                                            }
                                        }
                                    }
                                    else if (txnResp.RespObj.CreditDebits != null)
                                    {
                                        foreach (Gstr2.CreditDebit item in txnResp.RespObj.CreditDebits)
                                        {
                                            // Carries CDNApplicableTo over from the stored note
                                            // that matches on number, CTIN, date, type and value.
                                            // Values outside the six allowed labels are blanked.
                                            item.CDNApplicableTo = GstrDSRetrival?.CreditDebits?.FirstOrDefault(x =>
                                                x.NoteNum.ToUpper().Trim() == item.NoteNum.ToUpper().Trim() &&
                                                x.NoteDate == item.NoteDate &&
                                                x.NoteType == item.NoteType &&
                                                x.CTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim() &&
                                                x.NoteValue == item.NoteValue)?.CDNApplicableTo ?? "";
                                            if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" &&
                                                item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" &&
                                                item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                item.CDNApplicableTo = "";
                                        }
                                    }
                                    // CDNA follows the same two cases, matched against the stored
                                    // amendment rows.
                                    if (!lstAutoFillSchedules.Contains("CDNA"))
                                    {
                                        if (GstrDSRetrival.CreditDebitsAmendment != null)
                                        {
                                            txnResp.RespObj.CreditDebitsAmendment = new ObservableCollection<Gstr2.CreditDebitAmendment>();
                                            foreach (Gstr2.CreditDebitAmendment retvald in GstrDSRetrival.CreditDebitsAmendment)
                                            {
                                                retvald.Gstr2Id = 0;
                                                txnResp.RespObj.CreditDebitsAmendment.Add(retvald);
                                            }
                                        }
                                    }
                                    else if (txnResp.RespObj.CreditDebitsAmendment != null)
                                    {
                                        foreach (Gstr2.CreditDebitAmendment item in txnResp.RespObj.CreditDebitsAmendment)
                                        {
                                            // Uses the same matching rule as plain notes: trimmed,
                                            // upper-cased note number and CTIN, plus exact date,
                                            // type and value.
                                            item.CDNApplicableTo = GstrDSRetrival?.CreditDebitsAmendment?.FirstOrDefault(x =>
                                                x.NoteNum.ToUpper().Trim() == item.NoteNum.ToUpper().Trim() &&
                                                x.NoteDate == item.NoteDate &&
                                                x.NoteType == item.NoteType &&
                                                x.CTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim() &&
                                                x.NoteValue == item.NoteValue)?.CDNApplicableTo ?? "";
                                            if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" &&
                                                item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" &&
                                                item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                item.CDNApplicableTo = "";
                                        }
                                    }
                                    // The remaining schedules use the same stored-row substitution
                                    // with Gstr2Id cleared.
                                    if (!lstAutoFillSchedules.Contains("IMPG") && GstrDSRetrival.Impg != null)
                                    {
                                        txnResp.RespObj.Impg = new ObservableCollection<Gstr2.ImpgDetail>();
                                        foreach (Gstr2.ImpgDetail retvale in GstrDSRetrival.Impg)
                                        {
                                            retvale.Gstr2Id = 0;
                                            txnResp.RespObj.Impg.Add(retvale);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("IMPGSEZ") && GstrDSRetrival.ImpgSez != null)
                                    {
                                        txnResp.RespObj.ImpgSez = new ObservableCollection<Gstr2.ImpgSezDetail>();
                                        foreach (Gstr2.ImpgSezDetail retvalf in GstrDSRetrival.ImpgSez)
                                        {
                                            retvalf.Gstr2Id = 0;
                                            txnResp.RespObj.ImpgSez.Add(retvalf);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("ISD") && GstrDSRetrival.IsdDetail != null)
                                    {
                                        txnResp.RespObj.IsdDetail = new ObservableCollection<Gstr2.IsdDtls>();
                                        foreach (Gstr2.IsdDtls retvalg in GstrDSRetrival.IsdDetail)
                                        {
                                            retvalg.Gstr2Id = 0;
                                            txnResp.RespObj.IsdDetail.Add(retvalg);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("ECOM") && GstrDSRetrival.EcomInvs != null)
                                    {
                                        txnResp.RespObj.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                                        foreach (Gstr2.EcomDetails retvalh in GstrDSRetrival.EcomInvs)
                                        {
                                            retvalh.Gstr2Id = 0;
                                            txnResp.RespObj.EcomInvs.Add(retvalh);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("ECOMA") && GstrDSRetrival.EcomaInvs != null)
                                    {
                                        txnResp.RespObj.EcomaInvs = new ObservableCollection<Gstr2.EcomaDetails>();
                                        foreach (Gstr2.EcomaDetails retvali in GstrDSRetrival.EcomaInvs)
                                        {
                                            retvali.Gstr2Id = 0;
                                            txnResp.RespObj.EcomaInvs.Add(retvali);
                                        }
                                    }
                                    // Marked for deletion only. The removal is carried out when
                                    // the context next saves.
                                    DatabaseContext.dbGstr2.Remove(GstrDSRetrival);
                                }
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;
                                    DataSource.Gstr2ADownloadDate = DateTime.Now;
                                    strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");
                                    await SetUploadFlag(lstAutoFillSchedules);
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    // Unlike the year loop, this path announces the save with
                                    // SaveDataBegin and saves through SaveGSTR2Data instead of
                                    // calling SaveChangesAsync directly.
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR2Data();
                                }
                                // Signals that the merge and save for this period have finished.
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else if (txnResp.RespObj != null)
                            {
                                // A period with no stored auto-filled record is saved straight
                                // from the server response, with SaveDataBegin and
                                // SaveDataCompleted raised around the save.
                                DataSource = txnResp.RespObj;
                                DataSource.Gstr2ADownloadDate = DateTime.Now;
                                strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");
                                await SetUploadFlag(lstAutoFillSchedules);
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR2Data();
                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                    // Totals are reloaded after either path. This is skipped when an exception
                    // jumps to the catch.
                    await LoadTotal(this);
                }
                catch (Exception ex)
                {
                    // Exceptions from the fetch, merge or save are logged against the progress
                    // panel, and the handler goes on to restore the UI below.
                    Logger.APIError(ex, ProgressPanel);
                }
            }
            // These steps run after a normal finish or a logged exception, but not after the early
            // returns above.
            InProgress = false;
            docTopPanel.IsEnabled = true;
            // Reconciliation mode comes back only when the control's ViewMode is "Auto Filled
            // Data"; otherwise it stays off after the run.
            if (ViewMode == "Auto Filled Data")
                IsReconcilationMode = true;
            // Failures while adjusting the log grid are swallowed, so they do not stop the handler
            // after the UI has been restored.
            try
            {
                if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                {
                    // When any logged call falls into "GSP-GSTN-Error" or "Other-Error", the log
                    // grid is grouped by ResponseCategory with groups expanded, and
                    // selectedTabIndex is changed. With no logged calls, or none in these
                    // categories, the grid is left as it is.
                    if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0 ||
                        DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        // Existing groupings are cleared first, so repeated runs do not add the
                        // ResponseCategory grouping twice.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        selectedTabIndex = 23;
                    }
                }
            }
            catch { }
        }
    }
}
