/*
 * Keeps the per-record upload flag across the GSTR4 sections and loads a fresh portal download
 * into the screen. Sections are picked by plain schedule-name strings, and the same strings are
 * used by the download drop-down, SetUploadFlag, UnmarkUploadFlag and the merge step, so a name
 * must match character for character everywhere. A download confirms with the user, fetches the
 * ticked schedules, and copies the unticked sections of any stored download onto the response. It
 * then makes that response the DataSource, marks the fetched sections "U" and saves it as a new
 * record. DataSource, lstDownloadSchedules, DatabaseContext, ProgressPanel and InProgress are
 * shared state that these methods read and replace.
 */
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Marks records in the named schedules as pending upload with the flag "U". Only records
        /// whose flag is null or empty are marked, so a record that already carries a flag keeps it
        /// along with its error details. A schedule name not in the list leaves that section
        /// untouched. An empty list changes nothing. Any exception is logged to the progress panel
        /// and not rethrown.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule)
        {
            try
            {
                // The short delay makes the method yield before marking, so the caller's await
                // returns to the UI thread's message loop first.
                await Task.Delay(10);

                // Names are compared with List.Contains, so matching is exact and case-sensitive,
                // and "b2b" marks nothing. A null list throws here, and the exception is logged.
                // Example: for B2B rows whose flags are null, "" and "U", the first two become "U"
                // with errors cleared, and the third is left as it was.
                if (lstSchedule.Contains("B2B"))
                {
                    // A null DataSource or section skips the block, so marking works on a screen
                    // that has loaded only some sections.
                    if (DataSource?.B2BInvs != null)
                    {
                        foreach (var item in DataSource?.B2BInvs)
                        {
                            // Only unflagged records are marked. Their error code and message are
                            // cleared so that errors from an earlier upload are not shown against
                            // the newly pending record.
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // Each block below applies the B2B rule to one more section. The sections are
                // independent, so the order of names in the list does not matter.
                if (lstSchedule.Contains("B2BA"))
                {
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (var item in DataSource?.B2BAInvs)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("B2BUR"))
                {
                    if (DataSource?.B2burs != null)
                    {
                        foreach (var item in DataSource?.B2burs)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // Contains compares whole strings, so "B2BUR" in the list does not select this
                // section, and "B2BURA" does not select the one above.
                if (lstSchedule.Contains("B2BURA"))
                {
                    if (DataSource?.B2burAs != null)
                    {
                        foreach (var item in DataSource?.B2burAs)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // Import-service rows marked here stay "U" through later grid edits, because the
                // cell-edit handlers clear only other flags. Their ActionFlag is also not changed
                // by an edit to a matching row.
                if (lstSchedule.Contains("IMPS"))
                {
                    if (DataSource?.ImportServices != null)
                    {
                        foreach (var item in DataSource?.ImportServices)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("IMPSA"))
                {
                    if (DataSource?.ImportServiceAmedments != null)
                    {
                        foreach (var item in DataSource?.ImportServiceAmedments)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // Credit/debit rows marked here also stay "U" through grid edits. However, an
                // ActionFlag edit on a matching note still changes them, because that propagation
                // does not check the upload flag.
                if (lstSchedule.Contains("CDNR"))
                {
                    if (DataSource?.CreditDebits != null)
                    {
                        foreach (var item in DataSource?.CreditDebits)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("CDNRA"))
                {
                    if (DataSource?.CreditDebitAmedments != null)
                    {
                        foreach (var item in DataSource?.CreditDebitAmedments)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("CDNUR"))
                {
                    if (DataSource?.CreditDebitsUnregister != null)
                    {
                        foreach (var item in DataSource?.CreditDebitsUnregister)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("CDNURA"))
                {
                    if (DataSource?.CDNURA != null)
                    {
                        foreach (var item in DataSource?.CDNURA)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("TXOS"))
                {
                    if (DataSource?.TaxOnOutwardSupply != null)
                    {
                        foreach (var item in DataSource?.TaxOnOutwardSupply)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("TXOSA"))
                {
                    if (DataSource?.TaxOnOutwardSupplyAmedment != null)
                    {
                        foreach (var item in DataSource?.TaxOnOutwardSupplyAmedment)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // Names with spaces are matched as whole phrases. "Advance Paid Reverse Charge"
                // does not also select the amendment section, which has its own entry.
                if (lstSchedule.Contains("Advance Paid Reverse Charge"))
                {
                    if (DataSource?.AdvTaxPaidForReverseCharge != null)
                    {
                        foreach (var item in DataSource?.AdvTaxPaidForReverseCharge)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Paid Reverse Charge Amedment"))
                {
                    if (DataSource?.AdvTaxPaidForReverseChargeAmedment != null)
                    {
                        foreach (var item in DataSource?.AdvTaxPaidForReverseChargeAmedment)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted"))
                {
                    if (DataSource?.AdvanceAdjusted != null)
                    {
                        foreach (var item in DataSource?.AdvanceAdjusted)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted Amedment"))
                {
                    if (DataSource?.AdvanceAdjustedAmedment != null)
                    {
                        foreach (var item in DataSource?.AdvanceAdjustedAmedment)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
                // TDS is the last section checked. A name in the list that matches none of these
                // blocks is ignored.
                if (lstSchedule.Contains("TDS"))
                {
                    if (DataSource?.TDSDetails != null)
                    {
                        foreach (var item in DataSource?.TDSDetails)
                        {
                            if (string.IsNullOrEmpty(item.ctlUploadFlag))
                            {
                                item.ctlUploadFlag = "U";
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // DBError receives the progress panel, so the failure is reported there. Sections
                // handled before the exception stay marked.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears the upload flag on every record in the named schedules, whatever value it held.
        /// Error code and message are left as they are. A null section is skipped, and any
        /// exception is logged to the progress panel and not rethrown.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                // Unlike SetUploadFlag, this runs synchronously with no delay, but it uses the
                // same exact name matching. Calling it and then SetUploadFlag with the same list
                // marks every record in those sections "U" and clears all their errors, because
                // every flag is then empty.
                if (lstSchedule.Contains("B2B"))
                {
                    if (DataSource?.B2BInvs != null)
                    {
                        foreach (var item in DataSource?.B2BInvs)
                        {
                            // Every record in the section is cleared, including those flagged by
                            // an earlier upload, not only the ones marked "U".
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

                if (lstSchedule.Contains("B2BURA"))
                {
                    if (DataSource?.B2burAs != null)
                    {
                        foreach (var item in DataSource?.B2burAs)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }

                // Once these flags are empty, an ActionFlag edit in the import-service grid
                // reaches every matching row of this section, since that propagation skips only
                // rows with a non-empty flag.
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
                if (lstSchedule.Contains("IMPSA"))
                {
                    if (DataSource?.ImportServiceAmedments != null)
                    {
                        foreach (var item in DataSource?.ImportServiceAmedments)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }

                if (lstSchedule.Contains("CDNR"))
                {
                    if (DataSource?.CreditDebits != null)
                    {
                        foreach (var item in DataSource?.CreditDebits)
                        {
                            item.ctlUploadFlag = "";

                        }
                    }
                }
                if (lstSchedule.Contains("CDNRA"))
                {
                    if (DataSource?.CreditDebitAmedments != null)
                    {
                        foreach (var item in DataSource?.CreditDebitAmedments)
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
                if (lstSchedule.Contains("CDNURA"))
                {
                    if (DataSource?.CDNURA != null)
                    {
                        foreach (var item in DataSource?.CDNURA)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TXOS"))
                {
                    if (DataSource?.TaxOnOutwardSupply != null)
                    {
                        foreach (var item in DataSource?.TaxOnOutwardSupply)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TXOSA"))
                {
                    if (DataSource?.TaxOnOutwardSupplyAmedment != null)
                    {
                        foreach (var item in DataSource?.TaxOnOutwardSupplyAmedment)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Paid Reverse Charge"))
                {
                    if (DataSource?.AdvTaxPaidForReverseCharge != null)
                    {
                        foreach (var item in DataSource?.AdvTaxPaidForReverseCharge)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Paid Reverse Charge Amedment"))
                {
                    if (DataSource?.AdvTaxPaidForReverseChargeAmedment != null)
                    {
                        foreach (var item in DataSource?.AdvTaxPaidForReverseChargeAmedment)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted"))
                {
                    if (DataSource?.AdvanceAdjusted != null)
                    {
                        foreach (var item in DataSource?.AdvanceAdjusted)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("Advance Adjusted Amedment"))
                {
                    if (DataSource?.AdvanceAdjustedAmedment != null)
                    {
                        foreach (var item in DataSource?.AdvanceAdjustedAmedment)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TDS"))
                {
                    if (DataSource?.TDSDetails != null)
                    {
                        foreach (var item in DataSource?.TDSDetails)
                        {
                            item.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Sections cleared before an exception stay cleared, and the failure is reported
                // on the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Downloads the chosen sections from the portal when the drop-down closes. If a download
        /// for this client and period is already stored, the sections not chosen are taken from it
        /// and the old record is deleted. The chosen sections are then flagged for upload and the
        /// return is saved locally.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is downloaded or changed unless the user answers Yes.
                if (System.Windows.MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    
                        // A new list is built on every download, so ticks from an earlier download
                        // do not carry over. It is kept in a field that the merge and
                        // SetUploadFlag read below. With nothing ticked, the list is empty: every
                        // stored section is carried over and no section is marked for upload.
                        lstDownloadSchedules = new List<string>();
                        // Schedule names are the text content of the checked CheckListBox items.
                        // The same strings decide which sections are flagged and which stored
                        // sections are kept.
                        foreach (var item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                        {
                            // A sender that is not a DropDownButtonAdv holding a CheckListBox, or
                            // an item that is not a CheckListBoxItem, yields null and throws here.
                            // The catch logs it, and nothing is fetched.
                            lstDownloadSchedules.Add((item as Syncfusion.Windows.Tools.Controls.CheckListBoxItem).Content.ToString());
                        }
                        // The last action text is cleared so that an outcome from an earlier call
                        // is not shown while this one runs.
                        ProgressPanel.apiLastAction = "";
                        // InProgress stays true across the await below and is set back to false
                        // only at the end of the handler.
                        InProgress = true;
                    // The call receives the session, the screen's GSTIN, the filing period and the
                    // ticked schedule names, and "N" is passed as given. Because this handler is
                    // async void, the try block is the only place its exceptions are caught.
                    var rec = await GetGstr4FullDataAsync(GstSession, this.GSTIN, ReturnPeriodForFiling, "N", lstDownloadSchedules);
                    var txnResp = rec;
                    // The outcome text is shown whether or not the call succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // On failure nothing is merged or saved. Only the outcome text is shown, and
                    // InProgress is cleared after the try block.
                    if (txnResp.IsSuccess)
                    {
                        // This ViewMode is saved with the return, so the next download for the
                        // same client and period finds this record in the lookup below.
                        txnResp.RespObj.ViewMode = "Download Data";
                        // Listeners get the raw response before stored sections are merged in and
                        // before anything is saved.
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        // Setting the text again after the event means the panel shows the
                        // transaction outcome even if a listener changed it.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // This finds the earlier download for the same client and filing period.
                        // The ViewMode filter matches the value set on the response just above, so
                        // only previously downloaded returns are merged and replaced.
                        var d = DatabaseContext.dbGstr4.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data");

                        // A non-null d is the earlier download. Its unticked sections are merged
                        // into the response, and it is deleted before the new return is saved.
                        if (d != null)
                        {
                            // When the response has no return object, nothing is merged and d is
                            // not removed.
                            if (txnResp.RespObj != null)
                            {
                                // Cash and ITC balance rows come from the return on screen, not
                                // from the stored record d. They are carried over whichever
                                // sections were chosen, because no schedule in the list replaces
                                // them.
                                if (DataSource?.ItcCashBalDetails?.Count > 0)
                                {
                                    txnResp.RespObj.ItcCashBalDetails = new ObservableCollection<Gstr4.ITCCashBalanceDetails>();
                                    foreach (var i in DataSource?.ItcCashBalDetails)
                                    {
                                        // Setting Gstr4Id to 0 detaches each balance row from the
                                        // stored return. That return is removed at the end of this
                                        // block, and the rows then belong to the downloaded one.
                                        i.Gstr4Id = 0;
                                        txnResp.RespObj.ItcCashBalDetails.Add(i);
                                    }
                                }
                                // Each block below keeps one stored section that was not
                                // downloaded. A section named in lstDownloadSchedules takes the
                                // portal's data instead, and a stored section that is null is
                                // skipped. The strings tested here must match the CheckListBox
                                // item text collected above.
                                if (!lstDownloadSchedules.Contains("B2B"))
                                {
                                    if (d.B2BInvs != null)
                                    {
                                        // A fresh collection replaces whatever the response held
                                        // for B2B, so stored and downloaded rows are never mixed
                                        // within one section.
                                        txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr4.B2BInv>();
                                        foreach (var i in d.B2BInvs)
                                        {
                                            // The row's parent key is cleared because the stored
                                            // return it points at is deleted below. The row is
                                            // re-added under the downloaded return.
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.B2BInvs.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("B2BA"))
                                {
                                    if (d.B2BAInvs != null)
                                    {
                                        txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr4.B2BAInv>();
                                        foreach (var i in d.B2BAInvs)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.B2BAInvs.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("B2BUR"))
                                {
                                    if (d.B2burs != null)
                                    {
                                        txnResp.RespObj.B2burs = new ObservableCollection<Gstr4.B2BUr>();
                                        foreach (var i in d.B2burs)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.B2burs.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("B2BURA"))
                                {
                                    if (d.B2burAs != null)
                                    {
                                        txnResp.RespObj.B2burAs = new ObservableCollection<Gstr4.B2BUrA>();
                                        foreach (var i in d.B2burAs)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.B2burAs.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPS"))
                                {
                                    if (d.ImportServices != null)
                                    {
                                        txnResp.RespObj.ImportServices = new ObservableCollection<Gstr4.ImportService>();
                                        foreach (var i in d.ImportServices)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.ImportServices.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("IMPSA"))
                                {
                                    if (d.ImportServiceAmedments != null)
                                    {
                                        txnResp.RespObj.ImportServiceAmedments = new ObservableCollection<Gstr4.ImportServiceAmedment>();
                                        foreach (var i in d.ImportServiceAmedments)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.ImportServiceAmedments.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("CDNR"))
                                {
                                    if (d.CreditDebits != null)
                                    {
                                        // Example: with only "B2B" ticked and a stored return
                                        // holding CDNR notes, the response keeps its portal B2B
                                        // invoices and gets the stored notes as CreditDebits.
                                        // SetUploadFlag later marks only the B2B invoices, so the
                                        // carried notes keep their upload flags and errors.
                                        txnResp.RespObj.CreditDebits = new ObservableCollection<Gstr4.CreditDebit>();
                                        foreach (var i in d.CreditDebits)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.CreditDebits.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("CDNRA"))
                                {
                                    if (d.CreditDebitAmedments != null)
                                    {
                                        txnResp.RespObj.CreditDebitAmedments = new ObservableCollection<Gstr4.CreditDebitAmedment>();
                                        foreach (var i in d.CreditDebitAmedments)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.CreditDebitAmedments.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("CDNUR"))
                                {
                                    if (d.CreditDebitsUnregister != null)
                                    {
                                        txnResp.RespObj.CreditDebitsUnregister = new ObservableCollection<Gstr4.CDNur>();
                                        foreach (var i in d.CreditDebitsUnregister)
                                        {
                                            i.Gstr4Id = 0;
                                            // Each of the following blocks keeps a stored section
                                            // in the same way. The section collection is recreated
                                            // on the response, and each row's parent key is reset
                                            // before the row is added.
                                            txnResp.RespObj.CreditDebitsUnregister.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("CDNURA"))
                                {
                                    if (d.CDNURA != null)
                                    {
                                        txnResp.RespObj.CDNURA = new ObservableCollection<Gstr4.CDNurA>();
                                        foreach (var i in d.CDNURA)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.CDNURA.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("TXOS"))
                                {
                                    if (d.TaxOnOutwardSupply != null)
                                    {
                                        txnResp.RespObj.TaxOnOutwardSupply = new ObservableCollection<Gstr4.TXOS>();
                                        foreach (var i in d.TaxOnOutwardSupply)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.TaxOnOutwardSupply.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("TXOSA"))
                                {
                                    if (d.TaxOnOutwardSupplyAmedment != null)
                                    {
                                        txnResp.RespObj.TaxOnOutwardSupplyAmedment = new ObservableCollection<Gstr4.TXOSA>();
                                        foreach (var i in d.TaxOnOutwardSupplyAmedment)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.TaxOnOutwardSupplyAmedment.Add(i);
                                        }
                                    }
                                }
                                // These names contain spaces and must match the drop-down text in
                                // full. Otherwise the stored section is carried over even when the
                                // user ticked it.
                                if (!lstDownloadSchedules.Contains("Advance Paid Reverse Charge"))
                                {
                                    if (d.AdvTaxPaidForReverseCharge != null)
                                    {
                                        txnResp.RespObj.AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr4.AdvTaxPaid>();
                                        foreach (var i in d.AdvTaxPaidForReverseCharge)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.AdvTaxPaidForReverseCharge.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("Advance Paid Reverse Charge Amedment"))
                                {
                                    if (d.AdvTaxPaidForReverseChargeAmedment != null)
                                    {
                                        txnResp.RespObj.AdvTaxPaidForReverseChargeAmedment = new ObservableCollection<Gstr4.AdvTaxPaidAmedment>();
                                        foreach (var i in d.AdvTaxPaidForReverseChargeAmedment)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.AdvTaxPaidForReverseChargeAmedment.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("Advance Adjusted"))
                                {
                                    if (d.AdvanceAdjusted != null)
                                    {
                                        txnResp.RespObj.AdvanceAdjusted = new ObservableCollection<Gstr4.AdvTaxAdj>();
                                        foreach (var i in d.AdvanceAdjusted)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.AdvanceAdjusted.Add(i);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("Advance Adjusted Amedment"))
                                {
                                    if (d.AdvanceAdjustedAmedment != null)
                                    {
                                        txnResp.RespObj.AdvanceAdjustedAmedment = new ObservableCollection<Gstr4.AdvTaxAdjAmedment>();
                                        foreach (var i in d.AdvanceAdjustedAmedment)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.AdvanceAdjustedAmedment.Add(i);
                                        }
                                    }
                                }
                                // TDS is the last section merged, so any section not handled above
                                // comes only from the response.
                                if (!lstDownloadSchedules.Contains("TDS"))
                                {
                                    if (d.TDSDetails != null)
                                    {
                                        txnResp.RespObj.TDSDetails = new ObservableCollection<Gstr4.TDS>();
                                        foreach (var i in d.TDSDetails)
                                        {
                                            i.Gstr4Id = 0;
                                            txnResp.RespObj.TDSDetails.Add(i);
                                        }
                                    }
                                }
                                // The stored return is removed and saved only after every section
                                // the user did not download has been copied onto the new response.
                                // Moving this earlier would delete those rows before they were
                                // carried over.
                                DatabaseContext.dbGstr4.Remove(d);
                                // This call commits the removal before the merged return is added
                                // and saved.
                                var status = await DatabaseContext.SaveChangesAsync();
                            }

                            // The merged response becomes the screen's return. Upload flags are
                            // set only after this, so they land on the rows that will be saved.
                            DataSource = txnResp.RespObj;
                            await SetUploadFlag(lstDownloadSchedules);
                            // The entity is marked Added so that SaveGSTR4Data inserts the whole
                            // return, including the rows just moved onto it.
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            // The begin and completed events are raised around the save, so
                            // listeners can show and hide save progress.
                            await SaveGSTR4Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else
                        {
                            // No earlier download exists for this client and period, so the
                            // response is used as it came back, with nothing merged in.
                            DataSource = txnResp.RespObj;
                            await SetUploadFlag(lstDownloadSchedules);
                            // Follows the same save sequence as the merge branch: mark the ticked
                            // sections, add the return as a new entity, raise the begin event,
                            // save, and raise the completed event.
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR4Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // A failure at any step is reported on the progress panel. Steps finished before
                // it, such as a committed removal, stay done.
                Logger.DBError(ex, ProgressPanel);
            }

            // This runs after both success and any logged exception, so the progress state is
            // always cleared.
            InProgress = false;

        }

    }
}
