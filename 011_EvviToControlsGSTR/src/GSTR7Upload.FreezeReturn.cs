/*
 * Freezes (submits) a GSTR-7 return when the freeze button is clicked, after a chain of guard
 * checks that each stop the action with a message or a silent return. The checks require that
 * every return-status entry has been checked, that the financial-year licence is available, and
 * that a downloaded summary exists. They also compare the first summary's TDS and TDSA record
 * counts and IGST/CGST/SGST totals against local rows that have a GSTIN, and refuse a return
 * already filed or submitted. After the user confirms, it calls FreezeGSTR7Async and, on success,
 * records a status entry and saves the status and the return data in that order.
 */
using System;
using System.Linq;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR7Upload
    {
        /// <summary>
        /// Exceptions are caught inside the handler and logged. InProgress is set true only after
        /// every guard passes, so the early returns never leave it set.
        /// </summary>
        private async void btnFreezeGSTR7_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null status list gives a null count, and null > 0 is false, so a missing list
                // passes this check. For example, three entries with CheckedFlag 1, 0 and 1 give a
                // count of 1, which blocks the freeze.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request" +
                                        " first check all pending status and then freeze.");
                    return;
                }
                // When the licence check fails this returns without a message of its own.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;

                if (DataSourceReturn == null)
                {
                    MessageBox.Show("First Download Summary and Check it and then Freeze the Return.", "GSTR-7 Freeze Data", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // A null summary list and an empty summary list are rejected alike.
                if ((DataSourceReturn?.Gstr7Summaries?.Count ?? 0) == 0)
                {
                    MessageBox.Show("First Download Summary and Check it and then Freeze the Return.");
                    return;
                }

                // Only the first summary is used for the comparisons below.
                var summaryRecord = DataSourceReturn?.Gstr7Summaries?.FirstOrDefault();

                // The TDS comparison runs only when both the GSTN summary section and the local
                // TDS rows exist. If either is null, every TDS check is skipped.
                if (summaryRecord.tds != null && DataSource.Tds != null)
                {
                    // A missing first tds entry yields 0, so it is then compared against the local
                    // count.
                    var summaryRecords = summaryRecord?.tds?.FirstOrDefault()?.TotalRecordCount ?? 0;
                    // Rows with a null or empty GSTIN are left out. For example, five rows with
                    // one blank GSTIN count as 4.
                    var recordCount = DataSource.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Count() ?? 0;

                    if (summaryRecords != recordCount)
                    {
                        // The message recomputes the same values instead of reusing the locals.
                        // ViewMode names the local data source in the text.
                        MessageBox.Show(string.Format("Total TDS Records i.e. {0}  in GSTN Summary not matching with " +
                                        "Records present in {1} i.e.{2}. Kindly check the data and match with summary and then try", 
                                        summaryRecord?.tds?.FirstOrDefault()?.TotalRecordCount ?? 0,
                                        ViewMode, DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Count() ?? 0));
                        return;
                    }

                    // Amounts are compared for exact equality over the same GSTIN-filtered rows.
                    // For example, a summary IGST of 1000 matches rows of 600 and 400.
                    var summaryRecordIGST = summaryRecord?.tds?.FirstOrDefault()?.IGSTAmt ?? 0;
                    var recordCountIGST = DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.IGSTAmt) ?? 0;

                    if (summaryRecordIGST != recordCountIGST)
                    {
                        MessageBox.Show(string.Format("Total IGST Amount in TDS Records i.e. {0} in GSTN Summary not matching with" +
                            " Total IGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tds?.FirstOrDefault()?.IGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.IGSTAmt) ?? 0));
                        return;
                    }

                    // The checks run in the order count, IGST, CGST, SGST, and only the first
                    // mismatch is reported.
                    var summaryRecordCGST = summaryRecord?.tds?.FirstOrDefault()?.CGSTAmt ?? 0;
                    var recordCountCGST = DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.CGSTAmt) ?? 0;

                    if (summaryRecordCGST != recordCountCGST)
                    {
                        MessageBox.Show(string.Format("Total CGST Amount in TDS Records i.e. {0} in GSTN Summary not matching with" +
                            " Total CGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tds?.FirstOrDefault()?.CGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.CGSTAmt) ?? 0));
                        return;
                    }

                    var summaryRecordSGST = summaryRecord?.tds?.FirstOrDefault()?.SGSTAmt ?? 0;
                    var recordCountSGST = DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.SGSTAmt) ?? 0;

                    if (summaryRecordSGST != recordCountSGST)
                    {
                        MessageBox.Show(string.Format("Total SGST Amount in TDS Records i.e. {0} in GSTN Summary not matching with" +
                            " Total SGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tds?.FirstOrDefault()?.SGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tds?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.SGSTAmt) ?? 0));
                        return;
                    }
                }

                // Amendment (TDSA) rows get the same four checks under the same both-non-null
                // rule.
                if (summaryRecord.tdsa != null && DataSource.Tdsa != null)
                {
                    var summaryRecords = summaryRecord?.tdsa?.FirstOrDefault()?.TotalRecordCount ?? 0;
                    var recordCount = DataSource.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Count() ?? 0;

                    if (summaryRecords != recordCount)
                    {
                        MessageBox.Show(string.Format("Total TDSA Records i.e. {0}  in GSTN Summary not matching with " +
                                        "Records present in {1} i.e.{2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tdsa?.FirstOrDefault()?.TotalRecordCount ?? 0,
                                        ViewMode, DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Count() ?? 0));
                        return;
                    }

                    var summaryRecordIGST = summaryRecord?.tdsa?.FirstOrDefault()?.IGSTAmt ?? 0;
                    var recordCountIGST = DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.IGSTAmt) ?? 0;

                    if (summaryRecordIGST != recordCountIGST)
                    {
                        MessageBox.Show(string.Format("Total IGST Amount in TDSA Records i.e. {0} in GSTN Summary not matching with" +
                            " Total IGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tdsa?.FirstOrDefault()?.IGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.IGSTAmt) ?? 0));
                        return;
                    }

                    var summaryRecordCGST = summaryRecord?.tdsa?.FirstOrDefault()?.CGSTAmt ?? 0;
                    var recordCountCGST = DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.CGSTAmt) ?? 0;

                    if (summaryRecordCGST != recordCountCGST)
                    {
                        MessageBox.Show(string.Format("Total CGST Amount in TDSA Records i.e. {0} in GSTN Summary not matching with" +
                            " Total CGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tdsa?.FirstOrDefault()?.CGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.CGSTAmt) ?? 0));
                        return;
                    }

                    var summaryRecordSGST = summaryRecord?.tdsa?.FirstOrDefault()?.SGSTAmt ?? 0;
                    var recordCountSGST = DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.SGSTAmt) ?? 0;

                    if (summaryRecordSGST != recordCountSGST)
                    {
                        MessageBox.Show(string.Format("Total SGST Amount in TDSA Records i.e. {0} in GSTN Summary not matching with" +
                            " Total SGST Amount present in {1} i.e. {2}. Kindly check the data and match with summary and then try",
                                        summaryRecord?.tdsa?.FirstOrDefault()?.SGSTAmt ?? 0,
                                        ViewMode, DataSource?.Tdsa?.Where(x => !string.IsNullOrEmpty(x.GSTIN))?.Sum(x => x.SGSTAmt) ?? 0));
                        return;
                    }
                }

                // The status check comes after the data checks, so a mismatch message can appear
                // even for an already filed return. The match is a substring match, so any status
                // containing these words blocks the freeze.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                // Only Yes proceeds. Any other answer falls through to clear InProgress.
                if (MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.",
                   "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The last action is cleared so the panel shows only this call's outcome.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await FreezeGSTR7Async(GstSession, FilingPeriod);
                    // The outcome text is shown whether or not the freeze succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR7Completed?.Invoke(this, txnResp);
                        // Because this status contains "Submitted", a later click is blocked by
                        // the status check above.
                        ReturnStatus = "Submitted (Read Only)";
                        var returnStatus = new ReturnStatusModel
                        {
                            ClientId = TaxPayerID,
                            GSTIN = GSTIN,
                            TransID = txnResp.TransactionID,
                            FilingPeriod = FilingPeriod,
                            RefID = txnResp.ReferenceID
                        };
                        // This overwrites the TransactionID set just above, so the stored TransID
                        // is the session's TxnID.
                        returnStatus.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(returnStatus);
                        // The control switches to the first tab.
                        selectedTabIndex = 0;
                        // The status save comes before the return-data save, and each is wrapped
                        // in begin/completed events. If a save throws, its completed event is not
                        // raised and the exception goes to the catch below.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR7Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        // The freeze outcome is shown again on the panel once both saves finish.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to the progress panel and not rethrown.
                Logger.APIError(ex, ProgressPanel);
            }
            // This is reached after success, a declined confirmation or a logged exception. The
            // guard returns exit before this line, but also before InProgress was set.
            InProgress = false;
        }
    }
}
