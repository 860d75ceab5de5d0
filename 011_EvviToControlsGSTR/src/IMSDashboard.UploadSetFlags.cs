/*
 * Runs a batched upload of the chosen invoice sections and keeps each row's upload mark in step
 * with the result of every batch. The drop-down close handler saves local data, checks the
 * selection and the licence record limits, and asks for confirmation. It then calls UploadIMS
 * repeatedly, passing each result to SetUploadFlag and recording a status row for every successful
 * batch. SetUploadFlag walks only the row collections of the chosen sections and sets
 * ctlUploadFlag and PayLoadGeneratedFlag from the batch outcome, the shared
 * PayloadGenerationCompleteFlag and its own mode switches. Both methods share lstUploadSchedules,
 * PayloadGenerationCompleteFlag and DataSource, so the section list must be built and the flag
 * cleared before the loop calls SetUploadFlag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.API;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Runs the whole upload when the section picker closes: save, validate the selection and
        /// licence limits, confirm, send batches until done or failed, then refresh and save status
        /// and data.
        /// </summary>
        private async void btnUploadIMS_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // The try wraps every step except the final InProgress reset. An exception from any
            // save, check or batch call is therefore logged through Logger.DBError instead of
            // leaving this async void handler, which no caller can await.
            try
            {
                // Local edits are saved before anything else, so they are kept even when a check
                // below stops the upload.
                SaveDataBegin?.Invoke(sender, e);
                // SaveIMSData is awaited, so SaveDataCompleted is raised only after the save task
                // finishes. If the save throws, the completion event is skipped and control goes
                // straight to the catch.
                await SaveIMSData();
                SaveDataCompleted?.Invoke(sender, e);

                // The picker's content is expected to be a CheckListBox; the chosen section names
                // become lstUploadSchedules.
                var chkList = (sender as DropDownButtonAdv).Content as CheckListBox;
                // If sender is not a DropDownButtonAdv, or its content is not a CheckListBox,
                // reading Content or SelectedItems throws. That lands in the catch after the save
                // above has already run.
                if (chkList.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }

                // Rebuilt on every upload so sections chosen in an earlier run are never carried
                // over.
                lstUploadSchedules = new List<string>();
                // The foreach casts each selected entry to CheckListBoxItem, so an entry of
                // another type throws and ends the handler through the catch.
                foreach (CheckListBoxItem item in chkList.SelectedItems)
                {
                    // The displayed text becomes the section key, so it must match SetUploadFlag's
                    // names exactly, including case and hyphens. An item shown as B2B-CDNR selects
                    // the B2BCDNR rows, while b2b or B2B CDNR would match no section and leave
                    // every row unmarked.
                    lstUploadSchedules.Add(item.Content.ToString());
                }

                // The corporate licence is limited by NumberOfTransactions, the whole return, and
                // not only by the selected sections.
                if ((IsCorporateVersion) && (NumberOfTransactions > NumberOfTransactionsSupported))
                {
                    // The comparison is strict, so a return whose NumberOfTransactions equals
                    // NumberOfTransactionsSupported passes. For example, 8000 against a limit of
                    // 8000 continues, while 8001 is refused here before any check below runs.
                    MessageBox.Show("Total Records (" + NumberOfTransactions.ToString() + ") are exceeded than Number of Transactions Supported (" + NumberOfTransactionsSupported + ") in your EvviTo Corporate Version. Contact Example Vendor Co. for upgrading your Transaction Limit.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // _DataSource is assigned only after the selection and corporate checks pass, so a
                // run refused by either keeps whatever _DataSource held before.
                _DataSource = DataSource;
          
                // A missing licence year or a demo year is treated as the free version, which
                // allows at most 200 selected records across all chosen sections. For example, 150
                // B2B plus 60 IMPG gives 210, which is refused.
                if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    // Corporate status gives no exemption in this branch: a corporate install with
                    // an empty LicenseYear still meets the 200 cap. The Demo test is
                    // case-sensitive, so a year containing demo in lower case takes the else
                    // branch. Exactly 200 selected records passes and 201 is refused. The
                    // whole-return count is not tested in this branch.
                    if (GetCountNoOfRecordsToUpload(lstUploadSchedules) > 200)
                    {
                        MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200 and it will not uploaded in Free Version. For support of more than 200 records purchase License Version.", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                else
                {
                    // The normal licence allows 5000 records. It checks both the selected records
                    // and the whole return, so 4000 selected out of a 6000-record return is still
                    // refused. The corporate licence skips both checks here.
                    if (!IsCorporateVersion)
                    {
                        // Only the sections in lstUploadSchedules are counted, through the same
                        // helper the free branch uses. The result is kept so the message below
                        // reports the same figure that was tested.
                        long selectedRows = GetCountNoOfRecordsToUpload(lstUploadSchedules);
                        // Exactly 5000 passes and 5001 is refused. This test runs first, so when
                        // both the selection and the return exceed 5000, the user sees the
                        // selected-record message and not the whole-return one.
                        if (selectedRows > 5000)
                        {
                            MessageBox.Show("This Return contains High Volume Data in Schedules. Total Records to upload are " + selectedRows + ".Normal Version Support only " + 5000 + " Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        // A NumberOfTransactions of 5200 with only 100 selected passes the test
                        // above but stops here. A normal licence therefore cannot upload any part
                        // of a return larger than 5000.
                        if (NumberOfTransactions > 5000)
                        {
                            MessageBox.Show("This Return contains High Volume Data in Schedules. Total Records are " + NumberOfTransactions + ".Normal Version Support only " + 5000 + " Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                }
       
                // Choosing No skips the whole upload block, and the try then ends normally.
                // InProgress is set false, and only the first save has been done. Yes starts the
                // batch loop.
                if (MessageBox.Show("Do you want to upload the data? Note: For Selected Schedules, Records for which Action taken and Action taken is different than Previous Action will be uploaded", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // PayloadCount is 1-based for display and counts loop passes, including the
                    // one that ends it.
                    int PayloadCount = 0;
                    // TotalProcessRecords is local to this run and only feeds the progress text;
                    // it never limits the loop.
                    int TotalProcessRecords = 0;
                    // A fresh list for each confirmed run means the check after the loop counts
                    // only batches that succeeded in this run.
                    lstReferenceID = new List<string>();
                    // Clearing apiLastAction keeps the outcome text of a previous run off the
                    // panel while the first batch is prepared.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // progressText is set once per run here, while apiLastAction is rewritten on
                    // every pass of the loop below.
                    ProgressPanel.progressText = "Generating Json for Upload...";
                    // The flag must be cleared before the loop. A true value left by the failed
                    // batch that ended an earlier run would make the while condition false at
                    // once, so no batch would be sent and no status row added.
                    PayloadGenerationCompleteFlag = false;
                    // The short delays let the UI show the progress text before the next await
                    // does work.
                    await Task.Delay(100);
                    // The loop ends only when PayloadGenerationCompleteFlag becomes true. This
                    // method sets it only after a failed batch.
                    while (!PayloadGenerationCompleteFlag)
                    {
                        // PayloadCount is used only in the progress text; on the second pass it is
                        // 2, so the message reads Part2.
                        PayloadCount += 1;
                        // CurrentProcessRecords holds the size of the batch sent on the previous
                        // pass. It is added here and then cleared before the next send. For
                        // batches of 300 then 200, the second pass reports 300, and the last batch
                        // is never added to the total.
                        if (CurrentProcessRecords > 0)
                        {
                            // For example, if this check sees 300 on the second pass and 200 on
                            // the third, the running total reads 300 and then 500.
                            TotalProcessRecords = TotalProcessRecords + CurrentProcessRecords;
                            // InProgress is set true again on every pass that has a count, so the
                            // busy state holds through each batch of a long run.
                            InProgress = true;
                            ProgressPanel.apiLastAction = "Uploaded Consolidated " + TotalProcessRecords + " Invoice.Generating Json for Upload Part" + PayloadCount.ToString() + "...";
                            // The 200 ms pause gives the panel time to show the running total
                            // before the next UploadIMS call starts work.
                            await Task.Delay(200);
                        }
                        // Clearing the count before UploadIMS means any non-zero value found at
                        // the top of the next pass was set after this point, so one batch's count
                        // is never added twice.
                        CurrentProcessRecords = 0;
                        // The action string is always SAVE in this loop. The result decides
                        // whether this pass marks rows and adds a status row, or ends the loop.
                        var txnResp = await UploadIMS("SAVE");
                        // The outcome text is shown for both success and failure, before any row
                        // is marked, so the user sees a failure reason before the flags are
                        // cleared.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        await Task.Delay(50);

                        // On success the rows in the batch are marked and a status row is stored
                        // with the batch's reference, so its filing status can be checked later.
                        if (txnResp.IsSuccess == true)
                        {
                            // UploadDataCompleted receives the whole result as its argument and is
                            // raised before SetUploadFlag. Handlers that read rows synchronously
                            // therefore see them before this batch's marks are applied.
                            UploadDataCompleted?.Invoke(this, txnResp);
                            // PayloadGenerationCompleteFlag may still be false here. In that case
                            // only rows with PayLoadGeneratedFlag of 1 are marked as uploaded.
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess, false);
                            // One status row is created per successful batch, so three successful
                            // passes add three rows to DataSourceReturnStatus, each with its own
                            // RefID.
                            IMSModel.IMSReturnStatus objNewStatus = new IMSModel.IMSReturnStatus();
                            objNewStatus.ClientId = TaxPayerID;
                            objNewStatus.GSTIN = GSTIN;
                            objNewStatus.TransID = txnResp.TransactionID;
                            // FilingPeriod is left empty and IMSType is fixed at IN for every row
                            // added here; nothing in this method fills them from the return.
                            objNewStatus.FilingPeriod = "";
                            objNewStatus.IMSType = "IN";
                            objNewStatus.RefID = txnResp.ReferenceID;
                            // TransID is set twice; the session's TxnID is the value that is kept.
                            objNewStatus.TransID = GstSession.TxnID; 
                            // The row is added only in memory. It reaches storage when
                            // SaveReturnStatusData runs after the loop, so an exception before
                            // then leaves it unsaved.
                            DataSourceReturnStatus.Add(objNewStatus);
                            // A null or repeated ReferenceID is added as it is, since this method
                            // only counts the list and never searches it.
                            lstReferenceID.Add(txnResp.ReferenceID);
                            // Switches the view to the first tab.
                            selectedTabIndex = 0;
                        }
                        else
                        {
                            // A failed batch clears the upload marks on matching rows so they are
                            // sent again next time, then stops the loop.
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess, false);
                            // SetUploadFlag reads PayloadGenerationCompleteFlag only on success
                            // paths. Setting it after the failure call therefore does not change
                            // how that call cleared the rows; it only makes the while condition
                            // false.
                            PayloadGenerationCompleteFlag = true;
                        }
                        
                    }
                    // The status check runs on its own only when exactly one batch reference was
                    // collected.
                    if (lstReferenceID.Count() == 1)
                    {
                        // The click handler is called directly with this handler's sender and e,
                        // and the saves below start once it returns.
                        btnCheckReturnStatus_Click(sender, e);
                    }

                    // Status rows added in the loop are saved before the invoice data.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    // Null is passed as the event argument, so every handler of these two events
                    // must accept a null second argument.
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);

                    // The second save stores the ctlUploadFlag and PayLoadGeneratedFlag values set
                    // during the upload.
                    SaveDataBegin?.Invoke(sender, e);
                    // If SaveReturnStatusData throws, the catch skips this second save, so the
                    // flags set during the upload stay unsaved along with the status rows.
                    await SaveIMSData();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Logging is the only handling: no message is shown and no flag is rolled back.
                // Rows already marked by SetUploadFlag keep their marks in memory.
                Logger.DBError(ex, ProgressPanel);
            }
            // Only reached after the try block finishes normally or an error is logged; the early
            // returns above leave InProgress unchanged.
            InProgress = false;
        }

        /// <summary>
        /// Sets ctlUploadFlag on the rows of each selected section after a batch result. Only
        /// sections named in lstSchedule are touched, and a section with a null collection is
        /// skipped. Every section below follows the same rules; the comments on B2B apply to all of
        /// them.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess, bool IsReset, bool blnLoadData = false)
        {
            // Any exception, such as a null lstSchedule at the first Contains call, is logged and
            // not rethrown. The awaiting handler therefore continues as if the call had succeeded.
            try
            {
                // Yields to the UI before the row loops, which can be long.
                await Task.Delay(100);
                // Contains compares whole strings with case, so B2B here does not also match B2BA
                // or B2B-CDNR; each section needs its own entry in lstSchedule.
                if (lstSchedule.Contains("B2B"))
                {
                    // The null-conditional test also covers a null DataSource. That skips this
                    // section, and by the same test every section below, without an error.
                    if (DataSource?.B2BInvs !=null)
                    {
                        // Rows are changed in place while the collection is walked. No row is
                        // added or removed, so the enumeration is not disturbed.
                        foreach (var row in DataSource?.B2BInvs)
                        {

                            // Normal mode covers only rows that have an action equal to their
                            // previous action.
                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                // Error fields are cleared before the outcome is applied, so a row
                                // that failed in an earlier run loses its old error text even when
                                // this call clears its upload mark.
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                // Failure clears both the upload mark and PayLoadGeneratedFlag, so
                                // the row counts as not sent.
                                if (IsSuccess == false)
                                {
                                    // Example: a row with ActionFlag A, PrevActionFlag A and
                                    // ctlUploadFlag U from an earlier batch ends a failed call
                                    // with an empty ctlUploadFlag and a PayLoadGeneratedFlag of 0.
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    // Once the whole upload is finished, every matching row is
                                    // marked; while batches are still running, only rows already
                                    // placed in a payload are marked.
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        // On success with the complete flag set, every row in this
                                        // group gets U whatever its PayLoadGeneratedFlag, so a row
                                        // still at 0 is marked too.
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        // PayLoadGeneratedFlag is compared with 1 exactly, so any
                                        // other value, including values above 1, falls through to
                                        // the blnLoadData path.
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            // blnLoadData marks a row whose action already equals
                                            // its previous action even if no payload was generated
                                            // for it in this run.
                                            if (blnLoadData)
                                            {
                                                // In this group the outer test already required
                                                // ActionFlag to equal PrevActionFlag, so this
                                                // comparison always holds and blnLoadData alone
                                                // decides. Example: ActionFlag R, PrevActionFlag R,
                                                // PayLoadGeneratedFlag 0, a success and the complete
                                                // flag false give U only when blnLoadData is true.
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Reset mode covers only rows whose previous action is A, R or P,
                                // and applies the same success and failure rules.
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    // Reset mode ignores ActionFlag when it picks rows. A row with
                                    // PrevActionFlag P and an empty ActionFlag still has its
                                    // errors cleared and goes through the outcome rules below.
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    // Unlike the normal group, equality is not
                                                    // guaranteed here. A reset row with PrevActionFlag A
                                                    // and ActionFlag R stays unmarked even with
                                                    // blnLoadData set.
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // Rows outside both groups change only when blnLoadData is set
                                    // and their action equals their previous action.
                                    if (blnLoadData)
                                    {
                                        // Rows reaching this point have an empty ActionFlag or a
                                        // changed action, or, in reset mode, a PrevActionFlag
                                        // other than A, R or P. Empty values can still compare
                                        // equal: ActionFlag null and PrevActionFlag null match, so
                                        // with blnLoadData set such a row gets U. Error fields are
                                        // not cleared on this path.
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Same rules as B2B, applied to B2BAInvs.
                if (lstSchedule.Contains("B2BA"))
                {
                    // The name B2BA is matched to the B2BAInvs collection. A null B2BAInvs skips
                    // only this section, and the sections after it are still processed.
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (var row in DataSource?.B2BAInvs)
                        {

                            // Example: a B2BA row with ActionFlag P and PrevActionFlag A fails
                            // this test. Outside reset mode and with blnLoadData false, it keeps
                            // its flags and its error text.
                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // In reset mode no row enters the first group, so every B2BA row
                                // is sorted here by its PrevActionFlag alone.
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                // Same rules as B2B, applied to B2BCDNR.
                if (lstSchedule.Contains("B2B-CDNR"))
                {
                    // The hyphenated name B2B-CDNR maps to the B2BCDNR collection, so the picker
                    // text must carry the hyphen for these rows to be touched.
                    if (DataSource?.B2BCDNR != null)
                    {
                        foreach (var row in DataSource?.B2BCDNR)
                        {

                            // Example: ActionFlag empty and PrevActionFlag empty fails here
                            // because of the IsNullOrEmpty test, even though the two values are
                            // equal; such a row can still be marked in the fallback path below.
                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // A B2BCDNR row whose ActionFlag and PrevActionFlag are both
                                    // empty strings gets U on this path when blnLoadData is set,
                                    // and its error fields are left as they were.
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }


                // Same rules as B2B, applied to B2BCDNRA.
                if (lstSchedule.Contains("B2B-CDNRA"))
                {
                    // B2B-CDNRA is a separate entry from B2B-CDNR, so choosing one does not mark
                    // the other's rows.
                    if (DataSource?.B2BCDNRA != null)
                    {
                        foreach (var row in DataSource?.B2BCDNRA)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        // Example: a success with the complete flag false gives U
                                        // to a row with PayLoadGeneratedFlag 1. The same row with
                                        // PayLoadGeneratedFlag 0 and blnLoadData false keeps its
                                        // previous ctlUploadFlag, which may still be U from an
                                        // earlier run.
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }


                // Same rules as B2B, applied to EcomInvs.
                if (lstSchedule.Contains("ECOM"))
                {
                    // ECOM and ECOMA are separate entries, and ECOM selects only EcomInvs.
                    if (DataSource?.EcomInvs != null)
                    {
                        foreach (var row in DataSource?.EcomInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    // A failed call resets PayLoadGeneratedFlag to 0. On a later
                                    // success with the complete flag false, this row is then
                                    // marked only through blnLoadData, unless its
                                    // PayLoadGeneratedFlag is set to 1 again before that.
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Same rules as B2B, applied to EcomaInvs.
                if (lstSchedule.Contains("ECOMA"))
                {
                    // Matched by ECOMA and applied to EcomaInvs; a null EcomaInvs skips this
                    // section alone.
                    if (DataSource?.EcomaInvs != null)
                    {
                        foreach (var row in DataSource?.EcomaInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    // Example: in reset mode, a row with PrevActionFlag R and a
                                    // failed call ends with an empty ctlUploadFlag and a
                                    // PayLoadGeneratedFlag of 0, whatever ActionFlag holds.
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }


                // Same rules as B2B, applied to ImpgInvs.
                if (lstSchedule.Contains("IMPG"))
                {
                    // IMPG does not match IMPGA, IMPGSEZ or IMPGSEZA, since Contains needs the
                    // whole name.
                    if (DataSource?.ImpgInvs != null)
                    {
                        foreach (var row in DataSource?.ImpgInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        // Example: take three first-group IMPG rows with
                                        // PayLoadGeneratedFlag 1, 0 and 1, after a success with
                                        // the complete flag false and blnLoadData false. The first
                                        // and third get U, and the second keeps its earlier mark.
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Same rules as B2B, applied to ImpgaInvs.
                if (lstSchedule.Contains("IMPGA"))
                {
                    // Applied to ImpgaInvs only when IMPGA itself is in lstSchedule.
                    if (DataSource?.ImpgaInvs != null)
                    {
                        foreach (var row in DataSource?.ImpgaInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // PrevActionFlag is compared as a whole string, so a lower-case a
                                // or an A with a trailing space is not in the reset group and
                                // falls to the fallback path.
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Same rules as B2B, applied to ImpgSezInvs.
                if (lstSchedule.Contains("IMPGSEZ"))
                {
                    // IMPGSEZ maps to ImpgSezInvs and is independent of the IMPGSEZA entry.
                    if (DataSource?.ImpgSezInvs != null)
                    {
                        foreach (var row in DataSource?.ImpgSezInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        // In reset mode, a success with the complete flag set
                                        // gives U to every A, R or P row of this section,
                                        // including rows whose ActionFlag is now empty.
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                // Same rules as B2B, applied to ImpgSezaInvs.
                if (lstSchedule.Contains("IMPGSEZA"))
                {
                    // IMPGSEZA is the last name tested, so sections are always processed in this
                    // fixed order, whatever order lstSchedule holds.
                    if (DataSource?.ImpgSezaInvs != null)
                    {
                        foreach (var row in DataSource?.ImpgSezaInvs)
                        {

                            if ((!IsReset) && (!string.IsNullOrEmpty(row.ActionFlag)) && (row.ActionFlag == row.PrevActionFlag))
                            {
                                row.ErrorCode = "";
                                row.ErrorMessage = "";
                                if (IsSuccess == false)
                                {
                                    row.ctlUploadFlag = "";
                                    row.PayLoadGeneratedFlag = 0;
                                }
                                else
                                {
                                    if (PayloadGenerationCompleteFlag)
                                    {
                                        row.ctlUploadFlag = "U";
                                    }
                                    else
                                    {
                                        if (row.PayLoadGeneratedFlag == 1)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (blnLoadData)
                                            {
                                                if (row.ActionFlag == row.PrevActionFlag)
                                                {
                                                    row.ctlUploadFlag = "U";
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                if ((IsReset) && ((row.PrevActionFlag == "A") || (row.PrevActionFlag == "R") || (row.PrevActionFlag == "P")))
                                {
                                    row.ErrorCode = "";
                                    row.ErrorMessage = "";
                                    if (IsSuccess == false)
                                    {
                                        row.ctlUploadFlag = "";
                                        row.PayLoadGeneratedFlag = 0;
                                    }
                                    else
                                    {
                                        if (PayloadGenerationCompleteFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                        else
                                        {
                                            if (row.PayLoadGeneratedFlag == 1)
                                            {
                                                row.ctlUploadFlag = "U";
                                            }
                                            else
                                            {
                                                if (blnLoadData)
                                                {
                                                    if (row.ActionFlag == row.PrevActionFlag)
                                                    {
                                                        row.ctlUploadFlag = "U";
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // As in every section, the fallback leaves the row untouched
                                    // when blnLoadData is false. A non-reset call with blnLoadData
                                    // false therefore changes only rows whose ActionFlag is set
                                    // and equals PrevActionFlag.
                                    if (blnLoadData)
                                    {
                                        if (row.ActionFlag == row.PrevActionFlag)
                                        {
                                            row.ctlUploadFlag = "U";
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error stops the remaining sections, so rows in later sections keep their
                // earlier flags.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
