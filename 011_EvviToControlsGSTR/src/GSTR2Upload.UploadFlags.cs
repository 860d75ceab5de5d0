/*
 * Uploads GSTR2 invoice data for the schedules checked in a drop-down check list, and keeps
 * per-row upload flags in the schedule collections of DataSource. The drop-down handler checks the
 * return status and stores the checked schedule names in lstUploadSchedules. After the user
 * confirms, it saves the data, uploads it through UplaodDataAsync, and on success marks the rows
 * of those schedules, adds a return status row and saves twice more. The two SetUploadFlag
 * overloads put "U" on rows whose flag is empty: one covers every collection it checks, and the
 * other only the collections whose schedule name is in the given list. UnmarkUploadFlag does the
 * reverse for listed schedules and clears their flags to an empty string. All of them read and
 * write the shared DataSource, and the handler also drives InProgress and ProgressPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        #region Upload Data for selected Schedule only
        /// <summary>
        /// Runs when the upload drop-down closes. Only the schedules checked in its list are
        /// uploaded and flagged. Closing it with nothing checked just shows a message.
        /// </summary>
        private async void btnUploadGSTR2_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // Both last-action texts are cleared first, so the panel does not show the outcome of
            // an earlier run while this one starts.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            try
            {
                // The "== true" comparisons let a null ReturnStatus through. Any status containing
                // "Return Filed" or "Submitted", such as "Submitted", stops the upload before
                // InProgress is set.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is " + ReturnStatus);
                    return;
                }
                // The sender must be a DropDownButtonAdv whose Content is a CheckListBox.
                // Otherwise an "as" cast gives null, the next line throws NullReferenceException,
                // and the catch below logs it.
                var chkLstBox = ((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as CheckListBox);
                if (chkLstBox.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }
                // A new list is built on every close, so schedules checked in an earlier run do
                // not carry over. Each entry is the item Content as text, and SetUploadFlag later
                // matches it against exact, case-sensitive names such as "B2B" or "HSN Summary".
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem item in chkLstBox.SelectedItems)
                {
                    lstUploadSchedules.Add(item.Content.ToString());
                }
                // The current DataSource is assigned to _DataSource before the confirmation, so
                // this happens even when the user answers No.
                this._DataSource = DataSource;
                // Answering No skips the save and the upload; control falls through to reset
                // InProgress.
                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // InProgress stays true through the save, the upload and the follow-up saves.
                    // It is reset after the try block, which is reached on success, on failure and
                    // after a caught exception.
                    InProgress = true;
                    // The Begin and Completed events bracket the save. If SaveGSTR2Data throws,
                    // SaveDataCompleted is not raised and the upload does not start, because
                    // control jumps to the catch.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR2Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.progressText = "Compiling Data...";
                    // The upload uses the session and filing period held by the control. Its
                    // TxnOutcome is shown in the progress panel whether or not it succeeded.
                    var txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure nothing more happens: flags, ReturnStatus and the status list
                    // stay as they were, and there is no further save.
                    if (txnResp.IsSuccess)
                    {
                        // Listeners get the transaction response as event data before any flag is
                        // changed.
                        UploadDataCompleted?.Invoke(this, txnResp);
                        // Setting ReturnStatus here does not block a second upload: "Data
                        // Uploaded" contains neither text checked at the start of this handler.
                        ReturnStatus = "Data Uploaded";
                        // This calls the overload with the selected schedule list, so empty flags
                        // are marked "U" only in the collections of the selected schedules.
                        await SetUploadFlag(lstUploadSchedules);
                        // When DataSourceReturnStatus is null the null-conditional skips the add,
                        // so no status row is recorded. RefID comes from the upload response and
                        // TransID from the session.
                        DataSourceReturnStatus?.Add(new ReturnStatusModel
                        {
                            ClientId = this.TaxPayerID,
                            GSTIN = this.GSTIN,
                            FilingPeriod = this.FilingPeriod,
                            FormName = "GSTR2",
                            RefID = txnResp.ReferenceID,
                            TransID = GstSession.TxnID,
                        });
                        selectedTabIndex = 2;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        // The history is saved before the second data save, so when the status
                        // list is loaded the new row is stored even if saving the updated flags fails.
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // The first save ran before SetUploadFlag, so this second save is the one
                        // that comes after the "U" flags were set. Its events are raised with this
                        // as sender and null data, unlike the first pair.
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR2Data();
                        SaveDataCompleted?.Invoke(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to the progress panel and not rethrown. Because the
                // handler is async void, nothing else would observe it.
                Logger.APIError(ex, ProgressPanel);
            }
            // The early returns for the status and empty-selection checks leave the method before
            // this line. They run before InProgress is set to true, so this reset is not needed
            // for them.
            InProgress = false;
        }
        /// <summary>
        /// Marks every row with a null or empty ctlUploadFlag as "U" and, for most collections,
        /// clears its ErrorCode and ErrorMessage. Rows that already have any non-empty flag keep
        /// both the flag and their error texts. For example, rows flagged "", "U" and "E" end up as
        /// "U", "U" and "E".
        /// </summary>
        private async Task SetUploadFlag()
        {
            try
            {
                // The short await yields to the caller before the loops run, so the caller gets an
                // incomplete task back first.
                await Task.Delay(10);
                // DataSource itself is not null-checked; a null DataSource throws here and is
                // caught and logged below.
                if(DataSource.B2BInvs != null)
                {
                    foreach (var item in DataSource.B2BInvs)
                    {
                        if(string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.B2BAInvs != null)
                {
                    foreach (var item in DataSource.B2BAInvs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.B2burs != null)
                {
                    foreach (var item in DataSource.B2burs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // importGoods is marked only in this overload; the list overload has no schedule
                // name for it.
                if (DataSource.importGoods != null)
                {
                    foreach (var item in DataSource.importGoods)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // Impg and ImpgSez rows get only the flag; their ErrorCode and ErrorMessage are
                // left as they were.
                if (DataSource.Impg != null)
                {
                    foreach (var item in DataSource.Impg)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                        }
                    }
                }
                if (DataSource.ImpgSez != null)
                {
                    foreach (var item in DataSource.ImpgSez)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                        }
                    }
                }
                if (DataSource.ImportServices != null)
                {
                    foreach (var item in DataSource.ImportServices)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.CreditDebits != null)
                {
                    foreach (var item in DataSource.CreditDebits)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.CreditDebitsAmendment != null)
                {
                    foreach (var item in DataSource.CreditDebitsAmendment)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.CreditDebitsUnregister != null)
                {
                    foreach (var item in DataSource.CreditDebitsUnregister)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.nilData != null)
                {
                    foreach (var item in DataSource.nilData)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // Each collection is checked on its own null test, so a missing collection skips
                // only its own block.
                if (DataSource.AdvTaxPaidForReverseCharge != null)
                {
                    foreach (var item in DataSource.AdvTaxPaidForReverseCharge)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.AdvanceAdjustedForReverseCharge != null)
                {
                    foreach (var item in DataSource.AdvanceAdjustedForReverseCharge)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.HsnSummary != null)
                {
                    foreach (var item in DataSource.HsnSummary)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.ItcReversal != null)
                {
                    foreach (var item in DataSource.ItcReversal)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // The error is logged to the progress panel and the task completes normally, so an
                // awaiting caller cannot tell a failure apart from success.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filtered form: a collection is processed only when its schedule name is in lstSchedule
        /// and the collection is not null. For example, {"B2B", "CDN"} marks empty flags in B2BInvs
        /// and CreditDebits and leaves every other collection unchanged. A null lstSchedule throws
        /// at the first Contains and is caught.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule)
        {
            try
            {
                await Task.Delay(10);
                // Names are matched with List.Contains and default string equality, so "b2b" or
                // "B2B " would match nothing. DataSource is dereferenced without a null check
                // here.
                if (lstSchedule.Contains("B2B") && DataSource.B2BInvs != null)
                {
                    foreach (var item in DataSource.B2BInvs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BA") && DataSource.B2BAInvs != null)
                {
                    foreach (var item in DataSource.B2BAInvs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BUR") && DataSource.B2burs != null)
                {
                    foreach (var item in DataSource.B2burs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // As in the unfiltered overload, import-of-goods rows get only the flag and keep
                // their error fields.
                if (lstSchedule.Contains("IMPG") && DataSource.Impg != null)
                {
                    foreach (var item in DataSource.Impg)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPGSEZ") && DataSource.ImpgSez != null)
                {
                    foreach (var item in DataSource.ImpgSez)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPS") && DataSource.ImportServices != null)
                {
                    foreach (var item in DataSource.ImportServices)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDN") && DataSource.CreditDebits != null)
                {
                    foreach (var item in DataSource.CreditDebits)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDNA") && DataSource.CreditDebitsAmendment != null)
                {
                    foreach (var item in DataSource.CreditDebitsAmendment)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDNUR") && DataSource.CreditDebitsUnregister != null)
                {
                    foreach (var item in DataSource.CreditDebitsUnregister)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // Multi-word names such as "Nil_Supplies" and "Advance Tax Paid" must equal the
                // check list item text exactly, including underscores and spaces.
                if (lstSchedule.Contains("Nil_Supplies") && DataSource.nilData != null)
                {
                    foreach (var item in DataSource.nilData)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Tax Paid") && DataSource.AdvTaxPaidForReverseCharge != null)
                {
                    foreach (var item in DataSource.AdvTaxPaidForReverseCharge)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted") && DataSource.AdvanceAdjustedForReverseCharge != null)
                {
                    foreach (var item in DataSource.AdvanceAdjustedForReverseCharge)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("HSN Summary") && DataSource.HsnSummary != null)
                {
                    foreach (var item in DataSource.HsnSummary)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // A schedule name that matches none of these tests, such as an unknown item text,
                // is ignored without an error.
                if (lstSchedule.Contains("ITC Reversal") && DataSource.ItcReversal != null)
                {
                    foreach (var item in DataSource.ItcReversal)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // ECOM and ECOMA exist only in this overload, so the unfiltered SetUploadFlag
                // never marks them.
                if (lstSchedule.Contains("ECOM") && DataSource.EcomInvs != null)
                {
                    foreach (var item in DataSource.EcomInvs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (lstSchedule.Contains("ECOMA") && DataSource.EcomaInvs != null)
                {
                    foreach (var item in DataSource.EcomaInvs)
                    {
                        if (string.IsNullOrEmpty(item.ctlUploadFlag))
                        {
                            item.ctlUploadFlag = "U";
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // This overload logs through Logger.Error without the progress panel, unlike the
                // unfiltered one.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clears ctlUploadFlag to an empty string on every row of each listed schedule, whatever
        /// its current value. ErrorCode and ErrorMessage are not touched. The cleared rows have
        /// empty flags again, so a later SetUploadFlag call for the same schedule would mark them
        /// "U". Unlike SetUploadFlag it runs synchronously.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                // The schedule names are the same exact strings used by the SetUploadFlag
                // overload, ECOM and ECOMA included.
                if (lstSchedule.Contains("B2B"))
                {
                    // The null-conditional on DataSource means a missing data source skips each
                    // block instead of throwing.
                    if (DataSource?.B2BInvs != null)
                    {
                        foreach (var item in DataSource?.B2BInvs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BA"))
                {
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (var item in DataSource?.B2BAInvs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("B2BUR"))
                {
                    if (DataSource?.B2burs != null)
                    {
                        foreach (var item in DataSource?.B2burs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPG"))
                {
                    if (DataSource?.Impg != null)
                    {
                        foreach (var item in DataSource?.Impg)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPGSEZ"))
                {
                    if (DataSource?.ImpgSez != null)
                    {
                        foreach (var item in DataSource?.ImpgSez)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("IMPS"))
                {
                    if (DataSource?.ImportServices != null)
                    {
                        foreach (var item in DataSource?.ImportServices)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDN"))
                {
                    if (DataSource?.CreditDebits != null)
                    {
                        foreach (var item in DataSource?.CreditDebits)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDNA"))
                {
                    if (DataSource?.CreditDebitsAmendment != null)
                    {
                        foreach (var item in DataSource?.CreditDebitsAmendment)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("CDNUR"))
                {
                    if (DataSource?.CreditDebitsUnregister != null)
                    {
                        foreach (var item in DataSource?.CreditDebitsUnregister)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Nil_Supplies"))
                {
                    if (DataSource?.nilData != null)
                    {
                        foreach (var item in DataSource?.nilData)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Tax Paid"))
                {
                    if (DataSource?.AdvTaxPaidForReverseCharge != null)
                    {
                        foreach (var item in DataSource?.AdvTaxPaidForReverseCharge)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted"))
                {
                    if (DataSource?.AdvanceAdjustedForReverseCharge != null)
                    {
                        foreach (var item in DataSource?.AdvanceAdjustedForReverseCharge)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                // ITC Reversal is handled before HSN Summary here, the reverse of SetUploadFlag.
                // Each block touches only its own collection, so the order does not change the
                // result.
                if (lstSchedule.Contains("ITC Reversal"))
                {
                    if (DataSource?.ItcReversal != null)
                    {
                        foreach (var item in DataSource?.ItcReversal)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("HSN Summary"))
                {
                    if (DataSource?.HsnSummary != null)
                    {
                        foreach (var item in DataSource?.HsnSummary)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                // ECOM and ECOMA can be cleared here, just as the list overload can mark them.
                if (lstSchedule.Contains("ECOM"))
                {
                    if (DataSource?.EcomInvs != null)
                    {
                        foreach (var item in DataSource?.EcomInvs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("ECOMA"))
                {
                    if (DataSource?.EcomaInvs != null)
                    {
                        foreach (var item in DataSource?.EcomaInvs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Failures, such as a null lstSchedule at the first Contains, are logged to the
                // progress panel. Schedules already cleared before the failure stay cleared.
                Logger.DBError(e, this.ProgressPanel);
            }
        }

        #endregion
    }
}
