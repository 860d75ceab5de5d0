/*
 * Copies GSTR-2 auto-filled rows into the saved data from three button handlers on the annual
 * reconciliation control. Two handlers walk the "Auto Filled Data" rows of the B2B invoice and
 * credit/debit note mismatch lists, in a fixed order. Each one overwrites the "Saved Data" row
 * with the same trimmed, upper-cased CTIN and number and an equal rate, or inserts a new saved row
 * when none matches. The third inserts every row of B2BNotInSavedData as a saved row, first
 * creating the period's Gstr2 header if needed. Every row saves DatabaseContextSavedData before
 * DatabaseContextAutoFill. All three share ProgressPanel and finish with LoadReconcileData(true).
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Replaces mismatched saved B2B invoice lines with their auto-filled counterparts. It is
        /// async void, so the try/catch inside is the only place its exceptions are handled. A
        /// failure is logged rather than propagated to the dispatcher.
        /// </summary>
        private async void btnReplaceAllSavedDataWithAutoFillDataForMismatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // Without mismatch data there is nothing to do. Returning here leaves ProgressPanel
            // untouched, so the busy state is never set and never needs clearing.
            if (B2BMismatchData == null)
            {
                return;
            }
            try
            {
                // All four panel fields are reset before work starts, so messages from an earlier
                // run do not show beside this one.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Only auto-fill rows drive the loop. They are sorted by CTIN, invoice date,
                // invoice number and rate, which fixes the order in which rows are written and in
                // which progress text appears. ToList takes a snapshot before any row is changed.
                var OrderedB2BAutoFillItemList = B2BMismatchData.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.CTIN).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum).ThenBy(x => x.Rate).ToList();
                if (OrderedB2BAutoFillItemList != null)
                {
                    foreach (var B2BAutoFillItem in OrderedB2BAutoFillItemList)
                    {
                        // The progress text names the invoice about to be processed. The awaited
                        // delay gives the UI thread a moment to repaint it before the database
                        // work starts.
                        ProgressPanel.progressText = $"Processing Autofill Inv No. {B2BAutoFillItem.InvoiceNum}";
                        await Task.Delay(5);
                        // The match key is CTIN plus invoice number, both compared after Trim and
                        // ToUpper, plus an exactly equal Rate. The invoice date is not part of the
                        // key. For example, auto-fill CTIN "29abc " with number "inv-1" at rate 18
                        // matches a saved "29ABC"/"INV-1" at 18, but not the same invoice at rate
                        // 12. If several saved rows match, only the first is updated.
                        var B2BSavedDataItem = B2BMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2BAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == B2BAutoFillItem.InvoiceNum.ToString().Trim().ToUpper() && x.Rate == B2BAutoFillItem.Rate).FirstOrDefault();
                        if (B2BSavedDataItem != null)
                        {
                            // Every field from the auto-fill row is copied except Gstr2Id,
                            // FilingPeriod and ViewMode. The edited row therefore stays under its
                            // existing saved header and period. The key fields CTIN, InvoiceNum
                            // and Rate are overwritten with the auto-fill values, which differ
                            // from the saved values at most in case and spacing.
                            B2BSavedDataItem.CGSTAmt = B2BAutoFillItem.CGSTAmt;
                            B2BSavedDataItem.CheckSum = B2BAutoFillItem.CheckSum;
                            B2BSavedDataItem.CounterPartyFlag = B2BAutoFillItem.CounterPartyFlag;
                            B2BSavedDataItem.CTIN = B2BAutoFillItem.CTIN;
                            B2BSavedDataItem.ctlUploadFlag = B2BAutoFillItem.ctlUploadFlag;
                            B2BSavedDataItem.IGSTAmt = B2BAutoFillItem.IGSTAmt;
                            B2BSavedDataItem.InvCessAmt = B2BAutoFillItem.InvCessAmt;
                            B2BSavedDataItem.InvoiceDate = B2BAutoFillItem.InvoiceDate;
                            B2BSavedDataItem.InvoiceNum = B2BAutoFillItem.InvoiceNum;
                            B2BSavedDataItem.InvoiceType = B2BAutoFillItem.InvoiceType;
                            B2BSavedDataItem.InvoiceValue = B2BAutoFillItem.InvoiceValue;
                            B2BSavedDataItem.LineNo = B2BAutoFillItem.LineNo;
                            B2BSavedDataItem.OriginalPeriod = B2BAutoFillItem.OriginalPeriod;
                            B2BSavedDataItem.POS = B2BAutoFillItem.POS;
                            B2BSavedDataItem.Rate = B2BAutoFillItem.Rate;
                            // The reconciled flag is set to 1 rather than copied, so the saved row
                            // counts as reconciled whatever the auto-fill row held.
                            B2BSavedDataItem.ReconcilationFlag = 1;
                            B2BSavedDataItem.ReverseCharge = B2BAutoFillItem.ReverseCharge;
                            B2BSavedDataItem.SGSTAmt = B2BAutoFillItem.SGSTAmt;
                            B2BSavedDataItem.TaxableValue = B2BAutoFillItem.TaxableValue;
                            B2BSavedDataItem.TotalITCAvailableCess = B2BAutoFillItem.TotalITCAvailableCess;
                            B2BSavedDataItem.TotalITCAvailableCGST = B2BAutoFillItem.TotalITCAvailableCGST;
                            B2BSavedDataItem.TotalITCAvailableIGST = B2BAutoFillItem.TotalITCAvailableIGST;
                            B2BSavedDataItem.TotalITCAvailableSGST = B2BAutoFillItem.TotalITCAvailableSGST;
                            B2BSavedDataItem.UploadedBy = B2BAutoFillItem.UploadedBy;

                            // Each row is committed on its own. The saved row is written first,
                            // and only after that save succeeds is the auto-fill row flagged and
                            // saved. If the first save throws, the auto-fill row stays unflagged.
                            // Rows processed earlier in the loop remain committed.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            B2BAutoFillItem.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                        else
                        {
                            // No saved row shares this CTIN, number and rate. This happens, for
                            // example, when the saved invoice exists only at 12% while the
                            // auto-fill line is at 18%. A new saved row is built instead.
                            B2BSavedDataItem = new B2BInv();
                            // The header id and filing period are borrowed from any saved row with
                            // the same CTIN and invoice number, ignoring rate. In the 12%/18%
                            // example the new 18% line joins the 12% line's header and period.
                            // When the invoice is not saved at all, the defaults are 0 and "".
                            B2BSavedDataItem.Gstr2Id = B2BMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2BAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == B2BAutoFillItem.InvoiceNum.ToString().Trim().ToUpper()).FirstOrDefault()?.Gstr2Id ?? 0;
                            B2BSavedDataItem.FilingPeriod = B2BMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2BAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.InvoiceNum.ToString().Trim().ToUpper() == B2BAutoFillItem.InvoiceNum.ToString().Trim().ToUpper()).FirstOrDefault()?.FilingPeriod ?? "";
                            B2BSavedDataItem.ViewMode = "Saved Data";
                            B2BSavedDataItem.CGSTAmt = B2BAutoFillItem.CGSTAmt;
                            B2BSavedDataItem.CheckSum = B2BAutoFillItem.CheckSum;
                            B2BSavedDataItem.CounterPartyFlag = B2BAutoFillItem.CounterPartyFlag;
                            B2BSavedDataItem.CTIN = B2BAutoFillItem.CTIN;
                            B2BSavedDataItem.ctlUploadFlag = B2BAutoFillItem.ctlUploadFlag;
                            B2BSavedDataItem.IGSTAmt = B2BAutoFillItem.IGSTAmt;
                            B2BSavedDataItem.InvCessAmt = B2BAutoFillItem.InvCessAmt;
                            B2BSavedDataItem.InvoiceDate = B2BAutoFillItem.InvoiceDate;
                            B2BSavedDataItem.InvoiceNum = B2BAutoFillItem.InvoiceNum;
                            B2BSavedDataItem.InvoiceType = B2BAutoFillItem.InvoiceType;
                            B2BSavedDataItem.InvoiceValue = B2BAutoFillItem.InvoiceValue;
                            B2BSavedDataItem.LineNo = B2BAutoFillItem.LineNo;
                            B2BSavedDataItem.OriginalPeriod = B2BAutoFillItem.OriginalPeriod;
                            B2BSavedDataItem.POS = B2BAutoFillItem.POS;
                            B2BSavedDataItem.Rate = B2BAutoFillItem.Rate;
                            B2BSavedDataItem.ReconcilationFlag = 1;
                            B2BSavedDataItem.ReverseCharge = B2BAutoFillItem.ReverseCharge;
                            B2BSavedDataItem.SGSTAmt = B2BAutoFillItem.SGSTAmt;
                            B2BSavedDataItem.TaxableValue = B2BAutoFillItem.TaxableValue;
                            B2BSavedDataItem.TotalITCAvailableCess = B2BAutoFillItem.TotalITCAvailableCess;
                            B2BSavedDataItem.TotalITCAvailableCGST = B2BAutoFillItem.TotalITCAvailableCGST;
                            B2BSavedDataItem.TotalITCAvailableIGST = B2BAutoFillItem.TotalITCAvailableIGST;
                            B2BSavedDataItem.TotalITCAvailableSGST = B2BAutoFillItem.TotalITCAvailableSGST;
                            B2BSavedDataItem.UploadedBy = B2BAutoFillItem.UploadedBy;
                            // The new entity is added to the saved-data context so the following
                            // SaveChangesAsync inserts it. The row is not added to
                            // B2BMismatchData, so a later auto-fill row cannot match it during
                            // this loop.
                            DatabaseContextSavedData.dbGstr2B2BInv.Add(B2BSavedDataItem);

                            await DatabaseContextSavedData.SaveChangesAsync();
                            B2BAutoFillItem.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();

                        }


                    }

                    // The reconciliation view is reloaded only after the whole loop has finished.
                    // The success message is set only when no exception occurred.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";

                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop at the failing row and is reported through the
                // panel. Changes committed for earlier rows are not rolled back.
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs after both success and a caught exception, so the busy state is always
            // cleared once it has been set.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Inserts every B2B row listed in B2BNotInSavedData into the saved data, creating a saved
        /// Gstr2 header per filing period where none exists. It then marks each source row
        /// reconciled.
        /// </summary>
        private async void btnAddRecordToSavedDataForB2b_Click(object sender, RoutedEventArgs e)
        {
            // The feature is refused with a message box unless LicenseVersion is set.
            if (!this.LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // When the financial-year license check for LicenseYear and FYAutoFill fails, the
            // handler returns with no message of its own.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }

            // A null list returns before the panel is touched. An empty list still runs the
            // refresh below.
            if (B2BNotInSavedData == null)
            {
                return;
            }
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Rows are inserted in the list's own order. No duplicate check is done against
                // rows that already exist in the saved data.
                foreach (var item in B2BNotInSavedData)
                {
                    // The header is looked up per row, by TaxPayerID, the row's FilingPeriod and
                    // the "Saved Data" view mode. A header created for the first row of a period
                    // is therefore found for the later rows of that period. For example, three
                    // rows in one period produce one header, not three.
                    var b2b = await DatabaseContextSavedData.dbGstr2.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == item.FilingPeriod && s.ViewMode == "Saved Data");
                    Gstr2 gstr;
                    gstr = b2b;
                    int Gstr2ID;
                    if (gstr != null)
                        Gstr2ID = gstr.Gstr2Id;
                    else
                    {
                        // A missing header is created for this client, period and GSTIN and saved
                        // at once. The id read on the following lines is the one assigned by that
                        // save, and the child row needs it as its Gstr2Id.
                        gstr = DatabaseContextSavedData.dbGstr2.Create();
                        gstr.ClientId = TaxPayerID;
                        gstr.FilingPeriod = item.FilingPeriod;
                        gstr.GSTIN = GSTIN;
                        gstr.ViewMode = "Saved Data";
                        DatabaseContextSavedData.dbGstr2.Add(gstr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        Gstr2ID = gstr.Gstr2Id;
                    }

                    // The progress text names the invoice about to be added. The short awaited
                    // delay lets the UI repaint before the database work continues.
                    ProgressPanel.progressText = $"Adding Inv No. {item.InvoiceNum}";
                    await Task.Delay(5);

                    // The new saved row copies more than the mismatch path does, including
                    // CounterPartyFilingStatus, ITCEligibilityType, TotalAmount and the source
                    // FilingPeriod. ActionFlag is cleared to "".
                    var B2BSavedDataItem = new B2BInv();
                    B2BSavedDataItem.ActionFlag = "";
                    B2BSavedDataItem.CGSTAmt = item.CGSTAmt;
                    B2BSavedDataItem.CheckSum = item.CheckSum;
                    B2BSavedDataItem.CounterPartyFilingStatus = item.CounterPartyFilingStatus;
                    B2BSavedDataItem.CounterPartyFlag = item.CounterPartyFlag;
                    B2BSavedDataItem.CTIN = item.CTIN;
                    B2BSavedDataItem.ctlUploadFlag = item.ctlUploadFlag;
                    B2BSavedDataItem.FilingPeriod = item.FilingPeriod;
                    // The row is tied to the header found or created above, not to any id carried
                    // by the source row.
                    B2BSavedDataItem.Gstr2Id = Gstr2ID;
                    B2BSavedDataItem.IGSTAmt = item.IGSTAmt;
                    B2BSavedDataItem.InvCessAmt = item.InvCessAmt;
                    B2BSavedDataItem.InvoiceDate = item.InvoiceDate;
                    B2BSavedDataItem.InvoiceNum = item.InvoiceNum;
                    B2BSavedDataItem.InvoiceType = item.InvoiceType;
                    B2BSavedDataItem.InvoiceValue = item.InvoiceValue;
                    B2BSavedDataItem.ITCEligibilityType = item.ITCEligibilityType;
                    B2BSavedDataItem.LineNo = item.LineNo;
                    B2BSavedDataItem.OriginalPeriod = item.OriginalPeriod;
                    B2BSavedDataItem.POS = item.POS;
                    B2BSavedDataItem.Rate = item.Rate;
                    // The new row is flagged as reconciled at insert time, independent of the
                    // source row's flag.
                    B2BSavedDataItem.ReconcilationFlag = 1;
                    B2BSavedDataItem.ReverseCharge = item.ReverseCharge;
                    B2BSavedDataItem.SGSTAmt = item.SGSTAmt;
                    B2BSavedDataItem.TaxableValue = item.TaxableValue;
                    B2BSavedDataItem.TotalAmount = item.TotalAmount;
                    B2BSavedDataItem.TotalITCAvailableCess = item.TotalITCAvailableCess;
                    B2BSavedDataItem.TotalITCAvailableCGST = item.TotalITCAvailableCGST;
                    B2BSavedDataItem.TotalITCAvailableIGST = item.TotalITCAvailableIGST;
                    B2BSavedDataItem.TotalITCAvailableSGST = item.TotalITCAvailableSGST;
                    B2BSavedDataItem.UploadedBy = item.UploadedBy;
                    // ViewMode is set to "Saved Data" whatever mode the source row had, so the
                    // new row belongs to the saved data.
                    B2BSavedDataItem.ViewMode = "Saved Data";
                    DatabaseContextSavedData.dbGstr2B2BInv.Add(B2BSavedDataItem);
                    // The insert is committed first. The source row is flagged and the auto-fill
                    // context saved only after that succeeds, so a failed insert leaves its source
                    // row unflagged. Rows inserted earlier remain committed.
                    await DatabaseContextSavedData.SaveChangesAsync();
                    item.ReconcilationFlag = 1;
                    await DatabaseContextAutoFill.SaveChangesAsync();

                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(10);
                await LoadReconcileData(true);
                // The success message is set only after every row has been inserted and the data
                // has been reloaded.
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // An error stops the loop at the failing row. Headers and rows committed before it
                // remain in the database.
                Logger.DBError(ex, ProgressPanel);
            }
            // The busy state is cleared whether the loop completed or the exception was logged.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Credit/debit note version of the B2B mismatch replacement. It uses CDNMismatchData,
        /// NoteNum in place of InvoiceNum, CreditDebit entities and the dbGstr2CDN set. The save
        /// order and error handling are the same as the B2B version.
        /// </summary>
        private async void btnReplaceAllSavedDataWithAutoFillDataForMismatchCDN_Click(object sender, RoutedEventArgs e)
        {
            if (CDNMismatchData == null)
            {
                return;
            }
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Auto-fill notes are processed in order of CTIN, note date, note number and rate.
                // The list is fixed before any saved row changes.
                var OrderedCDNAutoFillItemList = CDNMismatchData.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.CTIN).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum).ThenBy(x => x.Rate).ToList();
                if (OrderedCDNAutoFillItemList != null)
                {
                    foreach (var CDNAutoFillItem in OrderedCDNAutoFillItemList)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Note No. {CDNAutoFillItem.NoteNum}";
                        await Task.Delay(5);
                        // A saved note matches on trimmed, upper-cased CTIN and note number plus
                        // an exactly equal Rate. The note date and the referenced invoice are not
                        // part of the key.
                        var CDNSavedDataItem = CDNMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CDNAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == CDNAutoFillItem.NoteNum.ToString().Trim().ToUpper() && x.Rate == CDNAutoFillItem.Rate).FirstOrDefault();
                        if (CDNSavedDataItem != null)
                        {
                            // This copies the note-specific fields and also ITCEligibilityType and
                            // TotalAmount. Gstr2Id, FilingPeriod and ViewMode keep their saved
                            // values.
                            CDNSavedDataItem.CDNApplicableTo = CDNAutoFillItem.CDNApplicableTo;
                            CDNSavedDataItem.CGSTAmt = CDNAutoFillItem.CGSTAmt;
                            CDNSavedDataItem.CheckSum = CDNAutoFillItem.CheckSum;
                            CDNSavedDataItem.CounterPartyFlag = CDNAutoFillItem.CounterPartyFlag;
                            CDNSavedDataItem.CTIN = CDNAutoFillItem.CTIN;
                            CDNSavedDataItem.ctlUploadFlag = CDNAutoFillItem.ctlUploadFlag;
                            CDNSavedDataItem.IGSTAmt = CDNAutoFillItem.IGSTAmt;
                            CDNSavedDataItem.InvCessAmt = CDNAutoFillItem.InvCessAmt;
                            CDNSavedDataItem.InvoiceDate = CDNAutoFillItem.InvoiceDate;
                            CDNSavedDataItem.InvoiceNum = CDNAutoFillItem.InvoiceNum;
                            CDNSavedDataItem.ITCEligibilityType = CDNAutoFillItem.ITCEligibilityType;
                            CDNSavedDataItem.LineNo = CDNAutoFillItem.LineNo;
                            CDNSavedDataItem.NoteDate = CDNAutoFillItem.NoteDate;
                            CDNSavedDataItem.NoteNum = CDNAutoFillItem.NoteNum;
                            CDNSavedDataItem.NoteType = CDNAutoFillItem.NoteType;
                            CDNSavedDataItem.NoteValue = CDNAutoFillItem.NoteValue;
                            CDNSavedDataItem.OriginalPeriod = CDNAutoFillItem.OriginalPeriod;
                            CDNSavedDataItem.PreGSTRegime = CDNAutoFillItem.PreGSTRegime;
                            CDNSavedDataItem.Rate = CDNAutoFillItem.Rate;
                            CDNSavedDataItem.Reason = CDNAutoFillItem.Reason;
                            // The reconciled flag is set to 1 rather than taken from the auto-fill
                            // row.
                            CDNSavedDataItem.ReconcilationFlag = 1;
                            CDNSavedDataItem.SGSTAmt = CDNAutoFillItem.SGSTAmt;
                            CDNSavedDataItem.TaxableValue = CDNAutoFillItem.TaxableValue;
                            CDNSavedDataItem.TotalAmount = CDNAutoFillItem.TotalAmount;
                            CDNSavedDataItem.ReverseCharge = CDNAutoFillItem.ReverseCharge;
                            CDNSavedDataItem.PlaceOfSupply = CDNAutoFillItem.PlaceOfSupply;
                            CDNSavedDataItem.TotalITCAvailableCess = CDNAutoFillItem.TotalITCAvailableCess;
                            CDNSavedDataItem.TotalITCAvailableCGST = CDNAutoFillItem.TotalITCAvailableCGST;
                            CDNSavedDataItem.TotalITCAvailableIGST = CDNAutoFillItem.TotalITCAvailableIGST;
                            CDNSavedDataItem.TotalITCAvailableSGST = CDNAutoFillItem.TotalITCAvailableSGST;
                            CDNSavedDataItem.UploadedBy = CDNAutoFillItem.UploadedBy;

                            // The saved note is committed before the auto-fill note is flagged, so
                            // a failed save leaves the auto-fill side unflagged.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            CDNAutoFillItem.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();

                        }
                        else
                        {
                            // No saved note has this CTIN, number and rate, so a new saved note is
                            // built.
                            CDNSavedDataItem = new CreditDebit();
                            // The header and period are taken from a saved note with the same CTIN
                            // and note number at any rate. With no such note, the defaults are 0
                            // and "".
                            CDNSavedDataItem.Gstr2Id = CDNMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CDNAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == CDNAutoFillItem.NoteNum.ToString().Trim().ToUpper()).FirstOrDefault()?.Gstr2Id ?? 0;
                            CDNSavedDataItem.FilingPeriod = CDNMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CDNAutoFillItem.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == CDNAutoFillItem.NoteNum.ToString().Trim().ToUpper()).FirstOrDefault()?.FilingPeriod ?? "";
                            CDNSavedDataItem.ViewMode = "Saved Data";

                            CDNSavedDataItem.CDNApplicableTo = CDNAutoFillItem.CDNApplicableTo;
                            CDNSavedDataItem.CGSTAmt = CDNAutoFillItem.CGSTAmt;
                            CDNSavedDataItem.CheckSum = CDNAutoFillItem.CheckSum;
                            CDNSavedDataItem.CounterPartyFlag = CDNAutoFillItem.CounterPartyFlag;
                            CDNSavedDataItem.CTIN = CDNAutoFillItem.CTIN;
                            CDNSavedDataItem.ctlUploadFlag = CDNAutoFillItem.ctlUploadFlag;
                            CDNSavedDataItem.IGSTAmt = CDNAutoFillItem.IGSTAmt;
                            CDNSavedDataItem.InvCessAmt = CDNAutoFillItem.InvCessAmt;
                            CDNSavedDataItem.InvoiceDate = CDNAutoFillItem.InvoiceDate;
                            CDNSavedDataItem.InvoiceNum = CDNAutoFillItem.InvoiceNum;
                            CDNSavedDataItem.ITCEligibilityType = CDNAutoFillItem.ITCEligibilityType;
                            CDNSavedDataItem.LineNo = CDNAutoFillItem.LineNo;
                            CDNSavedDataItem.NoteDate = CDNAutoFillItem.NoteDate;
                            CDNSavedDataItem.NoteNum = CDNAutoFillItem.NoteNum;
                            CDNSavedDataItem.NoteType = CDNAutoFillItem.NoteType;
                            CDNSavedDataItem.NoteValue = CDNAutoFillItem.NoteValue;
                            CDNSavedDataItem.OriginalPeriod = CDNAutoFillItem.OriginalPeriod;
                            CDNSavedDataItem.PreGSTRegime = CDNAutoFillItem.PreGSTRegime;
                            CDNSavedDataItem.Rate = CDNAutoFillItem.Rate;
                            CDNSavedDataItem.Reason = CDNAutoFillItem.Reason;
                            CDNSavedDataItem.ReconcilationFlag = 1;
                            CDNSavedDataItem.SGSTAmt = CDNAutoFillItem.SGSTAmt;
                            CDNSavedDataItem.TaxableValue = CDNAutoFillItem.TaxableValue;
                            CDNSavedDataItem.TotalAmount = CDNAutoFillItem.TotalAmount;
                            CDNSavedDataItem.ReverseCharge = CDNAutoFillItem.ReverseCharge;
                            CDNSavedDataItem.PlaceOfSupply = CDNAutoFillItem.PlaceOfSupply;
                            CDNSavedDataItem.TotalITCAvailableCess = CDNAutoFillItem.TotalITCAvailableCess;
                            CDNSavedDataItem.TotalITCAvailableCGST = CDNAutoFillItem.TotalITCAvailableCGST;
                            CDNSavedDataItem.TotalITCAvailableIGST = CDNAutoFillItem.TotalITCAvailableIGST;
                            CDNSavedDataItem.TotalITCAvailableSGST = CDNAutoFillItem.TotalITCAvailableSGST;
                            CDNSavedDataItem.UploadedBy = CDNAutoFillItem.UploadedBy;
                            // Adding the entity to dbGstr2CDN makes the next save insert it.
                            // CDNMismatchData is not changed, so the new note cannot be matched
                            // again within this loop.
                            DatabaseContextSavedData.dbGstr2CDN.Add(CDNSavedDataItem);

                            await DatabaseContextSavedData.SaveChangesAsync();
                            CDNAutoFillItem.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }


                    }

                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(10);
                    // The data is reloaded once after all notes are processed. The success message
                    // follows only if nothing threw.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";

                }
            }
            catch (Exception ex)
            {
                // An exception stops processing at the current note. Notes already written stay
                // saved.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
    }
}
