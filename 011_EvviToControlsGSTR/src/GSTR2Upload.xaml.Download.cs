/*
 * Downloads Gstr2 data from the API when the schedule drop-down closes and stores it in the
 * database, either for the single period in FilingPeriod or for all twelve months of the financial
 * year in FY. The schedule names ticked in the drop-down are sent with the API request and also
 * drive a merge. For each schedule that was not ticked, rows already stored for that period
 * replace the freshly downloaded collection, so a partial download does not discard them. The
 * stored record is then removed and the merged object is inserted through SaveGSTR2Data, with
 * SaveDataBegin and SaveDataCompleted raised around the save. The handler writes the class's
 * lstDownloadSchedules, DataSource and download-date string, and ends by refreshing totals through
 * LoadTotal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Runs after the user confirms. Month "00" takes the whole-year path, which loops over
        /// twelve periods built from FY; any other month downloads FilingPeriod once. Both paths
        /// use the same merge-and-replace steps. Because the method is async void, the try block is
        /// what catches failures from the awaited calls. InProgress is cleared at the end whether
        /// the user declined, a call threw, or the download succeeded.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // Both status texts are cleared first, so an earlier run's outcome does not stay on
            // screen if the user answers No or the first call throws.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            try
            {
                // Answering No skips everything except clearing InProgress at the end. Totals are
                // not reloaded in that case.
                if (MessageBox.Show("Do you want to download the data?", "Download Data",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // A fresh list is built on each run, so schedules ticked in an earlier run do
                    // not carry over. The same list is passed to the API call and to
                    // SetUploadFlag, and it is checked by every merge test below.
                    lstDownloadSchedules = new List<string>();

                    // The sender's content is the CheckListBox of schedules, and its selected
                    // items are CheckListBoxItem objects. Their Content strings must match the
                    // names tested in the merge exactly. If a ticked item's text differs, Contains
                    // fails and the stored rows replace the downloaded ones for that schedule.
                    var checkedList = (((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems);
                    foreach (CheckListBoxItem item in checkedList)
                    {
                        // Names are added in selection order. Order does not matter later, because
                        // the list is only tested with Contains.
                        lstDownloadSchedules.Add(item.Content.ToString());
                    }

                    // "00" is the whole-year choice. Every other value is treated as a single
                    // month whose period is already held in FilingPeriod.
                    if (Month == "00")
                    {
                        ProgressPanel.apiLastAction = "";
                        // The busy state is raised only after confirmation and schedule
                        // collection, just before the first API call.
                        InProgress = true;

                        // Builds the twelve periods as month followed by year. April to December
                        // take the first four characters of FY; January to March take the four
                        // characters starting at index five. For an FY shaped "AAAA-BBBB" this
                        // gives "04AAAA" through "12AAAA", then "01BBBB", "02BBBB" and "03BBBB".
                        // An FY shorter than nine characters makes Substring throw, which lands in
                        // the catch before any period is requested.
                        var arrFilingPeriod = new string[] {
                            "04" + FY.Substring(0,4),
                            "05" + FY.Substring(0,4),
                            "06" + FY.Substring(0,4),
                            "07" + FY.Substring(0,4),
                            "08" + FY.Substring(0,4),
                            "09" + FY.Substring(0,4),
                            "10" + FY.Substring(0,4),
                            "11" + FY.Substring(0,4),
                            "12" + FY.Substring(0,4),
                            "01" + FY.Substring(5,4),
                            "02" + FY.Substring(5,4),
                            "03" + FY.Substring(5,4)
                        };

                        // Periods are handled in order, each one awaited, so a month's save
                        // finishes before the next month's request starts. An exception in any
                        // month leaves the loop through the catch, and the later months are not
                        // attempted.
                        foreach (var strFilingPeriod in arrFilingPeriod)
                        {
                            // Requests the full data for this period, limited to the ticked
                            // schedules. The response carries an outcome text, a success flag and
                            // the Gstr2 object.
                            TxnRespWithObj<Gstr2> txnResp = await GetGstr2FullDataAsync(GstSession, GSTIN, strFilingPeriod, "N", lstDownloadSchedules);

                            // The outcome is shown even when the call failed, so a failed month
                            // leaves its message in the panel while the loop moves on to the next
                            // period.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                            // A failed month skips the lookup, merge and save, so nothing for that
                            // period is changed in the database.
                            if (txnResp.IsSuccess)
                            {
                                // This view mode is the same key used by the lookup below. Setting
                                // it lets the next download for this client and period find the
                                // object saved here.
                                txnResp.RespObj.ViewMode = "Download Data";
                                // Subscribers are notified with the response before the merge
                                // replaces any of RespObj's collections with stored rows.
                                DownloadDataCompleted?.Invoke(this, txnResp);
                                
                                // Written again after the event handlers run, so the panel ends on
                                // the API outcome for this period.
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;


                                // Finds the record saved by an earlier download for the same
                                // client, period and view mode. Null means the period has no
                                // stored download, and the response is saved without any merge.
                                var gstr2Data =DatabaseContext.dbGstr2.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod && s.ViewMode== "Download Data");

                                if (gstr2Data != null)
                                {
                                    // Only a non-null response can take carried-over rows. With a
                                    // null response the stored record is left as it is, and only
                                    // SaveDataCompleted is raised below.
                                    if (txnResp.RespObj != null)
                                    {
                                        // keep saved data for schedules not being downloaded
                                        #region Save Original data if not needed
                                        if (!lstDownloadSchedules.Contains("B2B") && gstr2Data.B2BInvs != null)
                                        {
                                            // For an unticked schedule, the downloaded collection
                                            // is replaced, not appended to, by the stored rows.
                                            // For example, with only "CDN" ticked, B2BInvs ends up
                                            // holding exactly the stored B2B invoices. When the
                                            // stored collection is null, the downloaded collection
                                            // is kept as returned.
                                            txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                                            foreach (var item in gstr2Data.B2BInvs)
                                            {
                                                // Each carried-over row has its parent key cleared
                                                // because the record that owns it is removed below.
                                                // The row is added under the new object instead.
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.B2BInvs.Add(item);
                                            }
                                        }
                                        // Every block here follows the same rule for its own
                                        // schedule name and collection. List.Contains compares
                                        // strings ordinally, so spacing and letter case must match
                                        // the checklist text.
                                        if (!lstDownloadSchedules.Contains("B2BA") && gstr2Data.B2BAInvs != null)
                                        {
                                            txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>();
                                            foreach (var item in gstr2Data.B2BAInvs)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.B2BAInvs.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("B2BUR") && gstr2Data.B2burs != null)
                                        {
                                            txnResp.RespObj.B2burs = new ObservableCollection<Gstr2.B2BUr>();
                                            foreach (var item in gstr2Data.B2burs)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.B2burs.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("IMPG") && gstr2Data.importGoods != null)
                                        {
                                            txnResp.RespObj.importGoods = new ObservableCollection<Gstr2.ImportGoods>();
                                            foreach (var item in gstr2Data.importGoods)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.importGoods.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("IMPS") && gstr2Data.ImportServices != null)
                                        {
                                            txnResp.RespObj.ImportServices = new ObservableCollection<Gstr2.ImportService>();
                                            foreach (var item in gstr2Data.ImportServices)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.ImportServices.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("CDN")) //if CDN not in schedules being downloaded
                                        {
                                            if (gstr2Data.CreditDebits != null)
                                            {
                                                txnResp.RespObj.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                                                foreach (var item in gstr2Data.CreditDebits)
                                                {
                                                    item.Gstr2Id = 0;
                                                    txnResp.RespObj.CreditDebits.Add(item);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When CDN was downloaded, the downloaded notes are
                                            // kept. Each note's CDNApplicableTo is taken from the
                                            // stored note that matches on note number, date, type,
                                            // CTIN and value, so the classification held in the
                                            // stored record carries over to the new data.
                                            if (txnResp.RespObj.CreditDebits != null)
                                            {
                                                foreach (var item in txnResp.RespObj.CreditDebits)
                                                {
                                                    // tempItem refers to the same note as item, so
                                                    // assignments through either name change the
                                                    // downloaded note itself.
                                                    var tempItem = item;
                                                    // Gives null when there is no stored CDN collection
                                                    // or no note matches on all five fields. For
                                                    // example, a note whose value differs at all from
                                                    // the stored one finds no match.
                                                    tempItem.CDNApplicableTo = gstr2Data?.CreditDebits?.FirstOrDefault(x => (x.NoteNum == item.NoteNum) && (x.NoteDate == item.NoteDate) &&
                                                     (x.NoteType == item.NoteType) && (x.CTIN == item.CTIN) && (x.NoteValue == item.NoteValue))?.CDNApplicableTo;
                                                    // Null becomes an empty string, so the note always
                                                    // leaves this step with a string value.
                                                    tempItem.CDNApplicableTo = tempItem.CDNApplicableTo == null ? "" : tempItem.CDNApplicableTo;
                                                    // A stored "IMPG SEZ" survives this test. Any value
                                                    // outside the six compared here, including one that
                                                    // differs only in letter case, ends up as an empty
                                                    // string.
                                                    if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" && item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" && item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                    {
                                                        item.CDNApplicableTo = "";
                                                    }
                                                }
                                            }
                                        }
                                        // Same carry-over rule for unregistered credit and debit
                                        // notes. Because this is a separate name, ticking "CDN"
                                        // does not stop the stored "CDNUR" rows from being carried
                                        // over.
                                        if (!lstDownloadSchedules.Contains("CDNUR") && gstr2Data.CreditDebitsUnregister != null)
                                        {
                                            txnResp.RespObj.CreditDebitsUnregister = new ObservableCollection<Gstr2.CDNur>();
                                            foreach (var item in gstr2Data.CreditDebitsUnregister)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.CreditDebitsUnregister.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("Nil Supplies") && gstr2Data.nilData != null)
                                        {
                                            txnResp.RespObj.nilData = new ObservableCollection<Gstr2.NilData>();
                                            foreach (var item in gstr2Data.nilData)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.nilData.Add(item);
                                            }
                                        }
                                        // These schedule names are display texts containing
                                        // spaces. They are matched as whole strings, like the
                                        // short codes above.
                                        if (!lstDownloadSchedules.Contains("Advance Tax Paid") && gstr2Data.AdvTaxPaidForReverseCharge != null)
                                        {
                                            txnResp.RespObj.AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr2.Txi>();
                                            foreach (var item in gstr2Data.AdvTaxPaidForReverseCharge)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.AdvTaxPaidForReverseCharge.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("Advance Adjusted") && gstr2Data.AdvanceAdjustedForReverseCharge != null)
                                        {
                                            txnResp.RespObj.AdvanceAdjustedForReverseCharge = new ObservableCollection<Gstr2.TaxPaid>();
                                            foreach (var item in gstr2Data.AdvanceAdjustedForReverseCharge)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.AdvanceAdjustedForReverseCharge.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("ITC Reversal") && gstr2Data.ItcReversal != null)
                                        {
                                            txnResp.RespObj.ItcReversal = new ObservableCollection<Gstr2.ITCReversal>();
                                            foreach (var item in gstr2Data.ItcReversal)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.ItcReversal.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("HSN Summary") && gstr2Data.HsnSummary != null)
                                        {
                                            txnResp.RespObj.HsnSummary = new ObservableCollection<Gstr2.HsnSum>();
                                            foreach (var item in gstr2Data.HsnSummary)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.HsnSummary.Add(item);
                                            }
                                        }
                                        // Contains matches whole names, so ticking "ECOM" does not
                                        // count as ticking "ECOMA". The stored ECOMA rows are
                                        // still carried over unless "ECOMA" itself is ticked.
                                        if (!lstDownloadSchedules.Contains("ECOM") && gstr2Data.EcomInvs != null)
                                        {
                                            txnResp.RespObj.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                                            foreach (var item in gstr2Data.EcomInvs)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.EcomInvs.Add(item);
                                            }
                                        }
                                        if (!lstDownloadSchedules.Contains("ECOMA") && gstr2Data.EcomaInvs != null)
                                        {
                                            txnResp.RespObj.EcomaInvs = new ObservableCollection<Gstr2.EcomaDetails>();
                                            foreach (var item in gstr2Data.EcomaInvs)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.EcomaInvs.Add(item);
                                            }
                                        }
                                        #endregion
                                        // Fetches the stored record for this period again and
                                        // marks it for deletion, so the merged object inserted
                                        // below takes its place. This removal happens only when
                                        // the response is non-null.
                                        var record = await DatabaseContext.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod && s.ViewMode == "Download Data").FirstOrDefaultAsync();
                                        DatabaseContext.dbGstr2.Remove(record);
                                    }


                                    // Checked again because this step also runs when the merge
                                    // above was skipped. A null response skips the save, but
                                    // SaveDataCompleted is still raised below.
                                    if (txnResp.RespObj != null)
                                    {
                                        // DataSource now points at the merged response, which the
                                        // rest of the class reads.
                                        DataSource = txnResp.RespObj;
                                        // The object records when it was downloaded. The string
                                        // copy uses day/month/year order with a 12-hour clock and
                                        // an AM/PM designator.
                                        DataSource.Gstr2ADownloadDate = DateTime.Now;
                                        strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");

                                        // Runs with the ticked schedule list and completes before
                                        // the object is attached and saved.
                                        await SetUploadFlag(lstDownloadSchedules);

                                        // Marked Added, so the save inserts the new object with
                                        // its carried-over rows.
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;

                                        // SaveDataBegin is raised with null arguments just before
                                        // the save, and SaveDataCompleted just after, so listeners
                                        // can bracket the write.
                                        SaveDataBegin?.Invoke(this, null);

                                        // Awaited inside the loop, so each month is written before
                                        // the next month's request is sent.
                                        await SaveGSTR2Data();
                                    }

                                    // Raised on this path even when nothing was saved because the
                                    // response was null.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else
                                {
                                    // No stored record exists, so nothing is merged or removed.
                                    // The downloaded object is inserted as returned.
                                    DataSource = txnResp.RespObj;
                                    await SetUploadFlag(lstDownloadSchedules);

                                    // Here the upload flags are set before the download time is
                                    // stamped, the reverse of the branch above. Both steps still
                                    // finish before the state is set to Added.
                                    DataSource.Gstr2ADownloadDate = DateTime.Now;
                                    strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");

                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;

                                    SaveDataBegin?.Invoke(this, null);

                                    await SaveGSTR2Data();

                                    // Completes the same Begin, save, Completed sequence used when
                                    // a stored record existed.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same steps as the yearly loop, run once for the period in
                        // FilingPeriod instead of one built from FY.
                        ProgressPanel.apiLastAction = "";
                        InProgress = true;

                        TxnRespWithObj<Gstr2> txnResp = await GetGstr2FullDataAsync(GstSession, GSTIN, FilingPeriod, "N", lstDownloadSchedules);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        // A failed call leaves the database untouched. Only the outcome text is
                        // shown.
                        if (txnResp.IsSuccess)
                        {
                            txnResp.RespObj.ViewMode = "Download Data";
                            DownloadDataCompleted?.Invoke(this, txnResp);
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                            // Uses the same client, period and view-mode key as the yearly path,
                            // with FilingPeriod as the period.
                            var gstr2Data = DatabaseContext.dbGstr2.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data");

                            if (gstr2Data != null)
                            {
                                // Unlike the yearly path, removal, stamping and saving all sit
                                // inside this check. A null response therefore saves nothing and
                                // raises neither SaveDataBegin nor SaveDataCompleted.
                                if (txnResp.RespObj != null)
                                {
                                    // keep saved data for schedules not being downloaded
                                    #region save original data if not needed
                                    if (!lstDownloadSchedules.Contains("B2B") && gstr2Data.B2BInvs != null)
                                    {
                                        // Same carry-over as the yearly path: each unticked
                                        // schedule takes the stored rows in place of the
                                        // downloaded collection, with parent keys cleared.
                                        txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                                        foreach (var item in gstr2Data.B2BInvs)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.B2BInvs.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2BA") && gstr2Data.B2BAInvs != null)
                                    {
                                        txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>();
                                        foreach (var item in gstr2Data.B2BAInvs)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.B2BAInvs.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2BUR") && gstr2Data.B2burs != null)
                                    {
                                        txnResp.RespObj.B2burs = new ObservableCollection<Gstr2.B2BUr>();
                                        foreach (var item in gstr2Data.B2burs)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.B2burs.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("IMPG") && gstr2Data.importGoods != null)
                                    {
                                        txnResp.RespObj.importGoods = new ObservableCollection<Gstr2.ImportGoods>();
                                        foreach (var item in gstr2Data.importGoods)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.importGoods.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("IMPS") && gstr2Data.ImportServices != null)
                                    {
                                        txnResp.RespObj.ImportServices = new ObservableCollection<Gstr2.ImportService>();
                                        foreach (var item in gstr2Data.ImportServices)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.ImportServices.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDN")) //if CDN not in schedules being downloaded
                                    {
                                        if (gstr2Data.CreditDebits != null)
                                        {
                                            txnResp.RespObj.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                                            foreach (var item in gstr2Data.CreditDebits)
                                            {
                                                item.Gstr2Id = 0;
                                                txnResp.RespObj.CreditDebits.Add(item);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Restores each downloaded note's classification from the
                                        // matching stored note, then blanks any value outside the
                                        // accepted six, exactly as in the yearly path.
                                        if (txnResp.RespObj.CreditDebits != null)
                                        {
                                            foreach (var item in txnResp.RespObj.CreditDebits)
                                            {
                                                var tempItem = item;
                                                tempItem.CDNApplicableTo = gstr2Data?.CreditDebits?.FirstOrDefault(x => (x.NoteNum == item.NoteNum) && (x.NoteDate == item.NoteDate) &&
                                                 (x.NoteType == item.NoteType) && (x.CTIN == item.CTIN) && (x.NoteValue == item.NoteValue))?.CDNApplicableTo;
                                                tempItem.CDNApplicableTo = tempItem.CDNApplicableTo == null ? "" : tempItem.CDNApplicableTo;
                                                if (item.CDNApplicableTo != "B2B" && item.CDNApplicableTo != "B2B Reverse Charge" && item.CDNApplicableTo != "B2BUR" && item.CDNApplicableTo != "IMPS" && item.CDNApplicableTo != "IMPG" && item.CDNApplicableTo != "IMPG SEZ")
                                                {
                                                    item.CDNApplicableTo = "";
                                                }
                                            }
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("CDNUR") && gstr2Data.CreditDebitsUnregister != null)
                                    {
                                        txnResp.RespObj.CreditDebitsUnregister = new ObservableCollection<Gstr2.CDNur>();
                                        foreach (var item in gstr2Data.CreditDebitsUnregister)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.CreditDebitsUnregister.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("Nil Supplies") && gstr2Data.nilData != null)
                                    {
                                        txnResp.RespObj.nilData = new ObservableCollection<Gstr2.NilData>();
                                        foreach (var item in gstr2Data.nilData)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.nilData.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("Advance Tax Paid") && gstr2Data.AdvTaxPaidForReverseCharge != null)
                                    {
                                        txnResp.RespObj.AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr2.Txi>();
                                        foreach (var item in gstr2Data.AdvTaxPaidForReverseCharge)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.AdvTaxPaidForReverseCharge.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("Advance Adjusted") && gstr2Data.AdvanceAdjustedForReverseCharge != null)
                                    {
                                        txnResp.RespObj.AdvanceAdjustedForReverseCharge = new ObservableCollection<Gstr2.TaxPaid>();
                                        foreach (var item in gstr2Data.AdvanceAdjustedForReverseCharge)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.AdvanceAdjustedForReverseCharge.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("ITC Reversal") && gstr2Data.ItcReversal != null)
                                    {
                                        txnResp.RespObj.ItcReversal = new ObservableCollection<Gstr2.ITCReversal>();
                                        foreach (var item in gstr2Data.ItcReversal)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.ItcReversal.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("HSN Summary") && gstr2Data.HsnSummary != null)
                                    {
                                        txnResp.RespObj.HsnSummary = new ObservableCollection<Gstr2.HsnSum>();
                                        foreach (var item in gstr2Data.HsnSummary)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.HsnSummary.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("ECOM") && gstr2Data.EcomInvs != null)
                                    {
                                        txnResp.RespObj.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                                        foreach (var item in gstr2Data.EcomInvs)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.EcomInvs.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("ECOMA") && gstr2Data.EcomaInvs != null)
                                    {
                                        txnResp.RespObj.EcomaInvs = new ObservableCollection<Gstr2.EcomaDetails>();
                                        foreach (var item in gstr2Data.EcomaInvs)
                                        {
                                            item.Gstr2Id = 0;
                                            txnResp.RespObj.EcomaInvs.Add(item);
                                        }
                                    }
                                    #endregion
                                    // Removes the stored record so the merged object below is
                                    // inserted in its place.
                                    var record = await DatabaseContext.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data").FirstOrDefaultAsync();
                                    DatabaseContext.dbGstr2.Remove(record);

                                    DataSource = txnResp.RespObj;
                                    // Runs with the ticked schedule list before the object is
                                    // stamped and attached.
                                    await SetUploadFlag(lstDownloadSchedules);

                                    DataSource.Gstr2ADownloadDate = DateTime.Now;
                                    strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");

                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;

                                    SaveDataBegin?.Invoke(this, null);

                                    await SaveGSTR2Data();

                                    SaveDataCompleted?.Invoke(this, null);
                                }
                            }
                            else
                            {

                                // No earlier download exists for this period, so the response is
                                // saved without merging.
                                DataSource = txnResp.RespObj;
                                await SetUploadFlag(lstDownloadSchedules);

                                DataSource.Gstr2ADownloadDate = DateTime.Now;
                                strGstr2ADownloadDate = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");

                                DatabaseContext.Entry(DataSource).State = EntityState.Added;

                                SaveDataBegin?.Invoke(this, null);

                                // The save is awaited before SaveDataCompleted is raised, so
                                // listeners are told only after the write finishes.
                                await SaveGSTR2Data();

                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                    // Totals are recomputed once, after all twelve periods or the single period
                    // have been handled. This happens only after a Yes answer, and an exception
                    // earlier in the run skips it.
                    await LoadTotal(this);
                }

            }
            catch (Exception ex)
            {
                // Any exception after the status reset, including a failed save, is logged against
                // the progress panel. In yearly mode it also ends the remaining months.
                Logger.APIError(ex, ProgressPanel);
            }
            // Reached on each path out of the try block, including a declined prompt, so the busy
            // state raised before the downloads is cleared.
            InProgress = false;
        }

    }
}
