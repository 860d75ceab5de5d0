/*
 * Makes the locally saved records of one mismatched document agree with its auto-filled records.
 * The handler takes the first selected row of the grid that opened the context menu. It branches
 * on whether that row is a B2B invoice or a credit/debit note, then collects every auto-filled
 * line that shares the row's counterparty and document number. Each line either overwrites the
 * saved line with the same rate or is added as a new saved row. That write is committed through
 * the saved-data context before the auto-filled row is flagged through the auto-filled context.
 * Afterwards the match list is rebuilt, the document's rows are dropped from the mismatch list,
 * both tab headers are recounted and the grids are rebound.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using System.IO.Compression;
using static EvviTo.Core.Gstr1;
using System.Windows.Interop;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data;
using static EvviTo.Core.Gstr2;
using B2BInv = EvviTo.Core.Gstr2.B2BInv;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
		 /// <summary>
		 /// Handles the "overwrite saved data" command for one mismatched row. The government
		 /// auto-filled figures replace the locally saved entries. Missing saved entries are added.
		 /// Both sides are flagged reconciled, then the matched and mismatched tabs are rebuilt.
		 /// Any exception is logged and shown in the progress panel. Steps already committed stay written.
		 /// </summary>
		 private async void OnOverwriteSavedDataForMismatchForSelectedRowClick(object sender, RoutedEventArgs e)
        {
            // When LicenseVersion is false the handler stops after the message box, before it
            // reads the grid or touches either database context.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // When Shared.CheckFYLicenseAvailable returns false for LicenseYear, FYAutoFill and
            // LicenseVersion, the handler returns here and shows no message of its own.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // Everything from the cast chain down to the final grid rebinding is inside this try,
            // so a failed cast, query or save ends the handler in the catch block.
            try
            {
                // The grid is found by walking from the clicked menu item to its parent
                // ContextMenu and then to the control the menu was opened on. If the handler is
                // wired to a menu item placed anywhere else, one of these direct casts throws
                // InvalidCastException, which the catch handles.
                var Menuitem = (MenuItem)sender;
                var contextMenu = (ContextMenu)Menuitem.Parent;
                var grid = (SfDataGrid)contextMenu.PlacementTarget;

                var dataRow = grid.ItemsSource;
                // Nothing happens when no row is selected. When several rows are selected, only
                // the first one is acted on and the rest are ignored.
                if ((grid.SelectedItems.Count()) > 0)

                {
                    object AutoFillItem = grid.SelectedItems[0];
                    // The branch is chosen by the simple name of the row's runtime type. B2B
                    // invoices and credit/debit notes take separate but parallel paths, and any
                    // other row type falls through with no effect.
                    if ((AutoFillItem?.GetType().Name) == "B2BInv")
                    {
                        var B2bItem = (AutoFillItem as B2BInv);
                        // Only an auto-filled row can start the overwrite. Choosing the saved-data
                        // half of a mismatch pair does nothing.
                        if (B2bItem.ViewMode == "Auto Filled Data")
                        {

                            // Gathers every auto-filled line of the selected invoice. CTIN and
                            // InvoiceNum are compared after ToString, Trim and ToUpper, so " ab12
                            // " and "AB12" count as the same key. An invoice split over several
                            // tax rates yields one list entry per rate line.
                            List<B2BInv> AgGroup = (from x in B2BMismatchData
                                                    where x.ViewMode == "Auto Filled Data" && x.CTIN.ToString().Trim().ToUpper() == B2bItem.CTIN.ToString().Trim().ToUpper()
                                                    && x.InvoiceNum.ToString().Trim().ToUpper() == B2bItem.InvoiceNum.ToString().Trim().ToUpper()
                                                    select x).ToList();
                            // When no line matches, the list is empty and the loop below does
                            // nothing.
                            if (AgGroup != null)
                            {
                                foreach (B2BInv B2bInvItem in AgGroup)
                                {
                                    // Pairs the auto-filled line with the saved line that has the
                                    // same invoice key and the same Rate. Example: an invoice has
                                    // auto-filled lines at rates 5 and 18, but the saved invoice
                                    // holds only an 18 line. The 18 line is overwritten in place,
                                    // and the 5 line goes to the else branch and is added.
                                    var B2bInvItemOnSavedData = (from x in B2BMismatchData
                                                                 where x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2bInvItem.CTIN.ToString().Trim().ToUpper()
                                                                 && x.InvoiceNum.ToString().Trim().ToUpper() == B2bInvItem.InvoiceNum.ToString().Trim().ToUpper() && x.Rate == B2bInvItem.Rate
                                                                 select x).FirstOrDefault();
                                    if (B2bInvItemOnSavedData != null)
                                    {
                                        // Every business field is copied across, the key fields
                                        // CTIN, InvoiceNum and Rate included. Any difference in
                                        // case or spacing in the saved keys is therefore replaced
                                        // by the auto-filled spelling.
                                        B2bInvItemOnSavedData.CGSTAmt = B2bInvItem.CGSTAmt;
                                        B2bInvItemOnSavedData.CheckSum = B2bInvItem.CheckSum;
                                        B2bInvItemOnSavedData.CounterPartyFlag = B2bInvItem.CounterPartyFlag;
                                        B2bInvItemOnSavedData.CTIN = B2bInvItem.CTIN;
                                        B2bInvItemOnSavedData.ctlUploadFlag = B2bInvItem.ctlUploadFlag;
                                        B2bInvItemOnSavedData.IGSTAmt = B2bInvItem.IGSTAmt;
                                        B2bInvItemOnSavedData.InvCessAmt = B2bInvItem.InvCessAmt;
                                        B2bInvItemOnSavedData.InvoiceDate = B2bInvItem.InvoiceDate;
                                        B2bInvItemOnSavedData.InvoiceNum = B2bInvItem.InvoiceNum;
                                        B2bInvItemOnSavedData.InvoiceType = B2bInvItem.InvoiceType;
                                        B2bInvItemOnSavedData.InvoiceValue = B2bInvItem.InvoiceValue;
                                        B2bInvItemOnSavedData.LineNo = B2bInvItem.LineNo;
                                        B2bInvItemOnSavedData.OriginalPeriod = B2bInvItem.OriginalPeriod;
                                        B2bInvItemOnSavedData.POS = B2bInvItem.POS;
                                        B2bInvItemOnSavedData.Rate = B2bInvItem.Rate;
                                        // The saved row gets ReconcilationFlag 0x01 here, and the
                                        // auto-filled row gets the same value only after this
                                        // saved change is committed.
                                        B2bInvItemOnSavedData.ReconcilationFlag = 0x01;
                                        B2bInvItemOnSavedData.ReverseCharge = B2bInvItem.ReverseCharge;
                                        B2bInvItemOnSavedData.SGSTAmt = B2bInvItem.SGSTAmt;
                                        B2bInvItemOnSavedData.TaxableValue = B2bInvItem.TaxableValue;
                                        B2bInvItemOnSavedData.TotalITCAvailableCess = B2bInvItem.TotalITCAvailableCess;
                                        B2bInvItemOnSavedData.TotalITCAvailableCGST = B2bInvItem.TotalITCAvailableCGST;
                                        B2bInvItemOnSavedData.TotalITCAvailableIGST = B2bInvItem.TotalITCAvailableIGST;
                                        B2bInvItemOnSavedData.TotalITCAvailableSGST = B2bInvItem.TotalITCAvailableSGST;
                                        B2bInvItemOnSavedData.UploadedBy = B2bInvItem.UploadedBy;
                                        // The saved side is committed first. If the auto-filled
                                        // save that follows fails, the saved line is already
                                        // overwritten in the database while the auto-filled row is
                                        // still unflagged.
                                        await DatabaseContextSavedData.SaveChangesAsync();

                                        // The flag is set on the auto-filled entity and committed
                                        // through DatabaseContextAutoFill, a separate unit of work
                                        // from the saved data.
                                        B2bInvItem.ReconcilationFlag = 0x01;
                                        await DatabaseContextAutoFill.SaveChangesAsync();
                                    }
                                    else
                                    {
                                        // No saved line exists at this rate, so a new saved row is
                                        // built from the auto-filled line. Gstr2Id is taken from
                                        // the first saved row of the same invoice at any rate, and
                                        // is 0 when the invoice has no saved row at all.
                                        var B2bInvItemOnSavedData1 = new B2BInv
                                        {
                                            Gstr2Id = (from x in B2BMismatchData
                                                       where x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2bInvItem.CTIN.ToString().Trim().ToUpper()
                                                    && x.InvoiceNum.ToString().Trim().ToUpper() == B2bInvItem.InvoiceNum.ToString().Trim().ToUpper()
                                                       select x)?.FirstOrDefault()?.Gstr2Id ?? 0,

                                            CGSTAmt = B2bInvItem.CGSTAmt,
                                            CheckSum = B2bInvItem.CheckSum,
                                            CounterPartyFlag = B2bInvItem.CounterPartyFlag,
                                            CTIN = B2bInvItem.CTIN,
                                            ctlUploadFlag = B2bInvItem.ctlUploadFlag,
                                            IGSTAmt = B2bInvItem.IGSTAmt,
                                            InvCessAmt = B2bInvItem.InvCessAmt,
                                            InvoiceDate = B2bInvItem.InvoiceDate,
                                            InvoiceNum = B2bInvItem.InvoiceNum,
                                            InvoiceType = B2bInvItem.InvoiceType,
                                            InvoiceValue = B2bInvItem.InvoiceValue,
                                            LineNo = B2bInvItem.LineNo,
                                            OriginalPeriod = B2bInvItem.OriginalPeriod,
                                            POS = B2bInvItem.POS,
                                            Rate = B2bInvItem.Rate,
                                            ReconcilationFlag = 0x01,
                                            ReverseCharge = B2bInvItem.ReverseCharge,
                                            SGSTAmt = B2bInvItem.SGSTAmt,
                                            TaxableValue = B2bInvItem.TaxableValue,
                                            TotalITCAvailableCess = B2bInvItem.TotalITCAvailableCess,
                                            TotalITCAvailableCGST = B2bInvItem.TotalITCAvailableCGST,
                                            TotalITCAvailableIGST = B2bInvItem.TotalITCAvailableIGST,
                                            TotalITCAvailableSGST = B2bInvItem.TotalITCAvailableSGST,
                                            UploadedBy = B2bInvItem.UploadedBy

                                        };
                                        // Adding to dbGstr2B2BInv on the saved-data context only
                                        // stages the insert. The SaveChangesAsync on the next line
                                        // writes it.
                                        DatabaseContextSavedData.dbGstr2B2BInv.Add(B2bInvItemOnSavedData1);
                                        await DatabaseContextSavedData.SaveChangesAsync();
                                        // The auto-filled line is flagged only after the insert
                                        // has been committed, the same order as in the overwrite
                                        // branch.
                                        B2bInvItem.ReconcilationFlag = 0x01;
                                        await DatabaseContextAutoFill.SaveChangesAsync();
                                    }
                                }
                            }

                            // Reprocess B2B matched 
                            await this.ProceccB2BMatchData();
                            // The match tab counts distinct invoices, not lines. Auto-filled rows
                            // are projected to an anonymous type of CTIN, InvoiceNum, InvoiceDate,
                            // InvoiceValue, POS and InvoiceType, and its equality compares all six
                            // values, so three rate lines of one invoice with equal header fields
                            // count as 1. Rows whose CTIN, InvoiceValue and InvoiceNum are all
                            // null are left out, and a null B2BMatchData gives 0.
                            TabB2bMatchRecord.Header = string.Format("Match Invoices({0})", (B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0));

                            // below to be execute after b2b matching and assigning
                            List<B2BInv> lstrem = (from x in B2BMismatchData
                                                   where x.CTIN.ToString().Trim().ToUpper() == B2bItem.CTIN.ToString().Trim().ToUpper()
                                                   && x.InvoiceNum.ToString().Trim().ToUpper() == B2bItem.InvoiceNum.ToString().Trim().ToUpper()
                                                   select x)?.ToList();
                            if (lstrem != null)
                            {
                                // The loop walks the separate lstrem list rather than
                                // B2BMismatchData itself, so removing from the collection inside
                                // the loop does not disturb the enumeration.
                                foreach (B2BInv itemrem in lstrem)
                                {
                                    B2BMismatchData.Remove(itemrem);
                                }
                            }
                            // The mismatch tab is recounted after the removal with the same
                            // six-field distinct-invoice rule as the match header, so the resolved
                            // invoice no longer adds to this count.
                            TabB2bMismatchRecord.Header = string.Format("Mismatch Invoices({0})", (B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0));
                            // Called last, once both lists and both tab headers have been updated.
                            await AssignItemSourceToGrid();
                        }
                    }
                    else if ((AutoFillItem?.GetType().Name) == "CreditDebit")
                    {
                        // The credit/debit path mirrors the B2B path, but a document is keyed by
                        // CTIN and NoteNum instead of CTIN and InvoiceNum.
                        var CdnItem = (AutoFillItem as CreditDebit);
                        if (CdnItem.ViewMode == "Auto Filled Data")
                        {
                            // Collects every auto-filled line of the selected note, using the same
                            // trimmed, upper-cased key comparison as the B2B path.
                            List<CreditDebit> AgGroup = (from x in CDNMismatchData
                                                         where x.ViewMode == "Auto Filled Data" && x.CTIN.ToString().Trim().ToUpper() == CdnItem.CTIN.ToString().Trim().ToUpper()
                                                     && x.NoteNum.ToString().Trim().ToUpper() == CdnItem.NoteNum.ToString().Trim().ToUpper()
                                                         select x)?.ToList();
                            if (AgGroup != null)
                            {
                                foreach (CreditDebit CdnNoteItem in AgGroup)
                                {
                                    // The saved counterpart must also have the same Rate. A note
                                    // with no saved line at this rate goes to the else branch and
                                    // is inserted.
                                    var CdnItemOnSavedData = (from x in CDNMismatchData
                                                              where x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CdnNoteItem.CTIN.ToString().Trim().ToUpper()
                                                              && x.NoteNum.ToString().Trim().ToUpper() == CdnNoteItem.NoteNum.ToString().Trim().ToUpper() && x.Rate == CdnNoteItem.Rate
                                                              select x).FirstOrDefault();
                                    if (CdnItemOnSavedData != null)
                                    {
                                        // The note fields, the linked InvoiceNum and InvoiceDate,
                                        // and all tax and ITC amounts are copied. After this, the
                                        // saved line differs from the auto-filled line only in
                                        // fields not assigned here, such as Gstr2Id and
                                        // FilingPeriod.
                                        CdnItemOnSavedData.CDNApplicableTo = CdnNoteItem.CDNApplicableTo;
                                        CdnItemOnSavedData.CGSTAmt = CdnNoteItem.CGSTAmt;
                                        CdnItemOnSavedData.CheckSum = CdnNoteItem.CheckSum;
                                        CdnItemOnSavedData.CounterPartyFlag = CdnNoteItem.CounterPartyFlag;
                                        CdnItemOnSavedData.CTIN = CdnNoteItem.CTIN;
                                        CdnItemOnSavedData.ctlUploadFlag = CdnNoteItem.ctlUploadFlag;
                                        CdnItemOnSavedData.IGSTAmt = CdnNoteItem.IGSTAmt;
                                        CdnItemOnSavedData.InvCessAmt = CdnNoteItem.InvCessAmt;
                                        CdnItemOnSavedData.InvoiceDate = CdnNoteItem.InvoiceDate;
                                        CdnItemOnSavedData.InvoiceNum = CdnNoteItem.InvoiceNum;
                                        CdnItemOnSavedData.ITCEligibilityType = CdnNoteItem.ITCEligibilityType;
                                        CdnItemOnSavedData.LineNo = CdnNoteItem.LineNo;
                                        CdnItemOnSavedData.NoteDate = CdnNoteItem.NoteDate;
                                        CdnItemOnSavedData.NoteNum = CdnNoteItem.NoteNum;
                                        CdnItemOnSavedData.NoteType = CdnNoteItem.NoteType;
                                        CdnItemOnSavedData.NoteValue = CdnNoteItem.NoteValue;
                                        CdnItemOnSavedData.OriginalPeriod = CdnNoteItem.OriginalPeriod;
                                        CdnItemOnSavedData.PreGSTRegime = CdnNoteItem.PreGSTRegime;
                                        CdnItemOnSavedData.Rate = CdnNoteItem.Rate;
                                        CdnItemOnSavedData.Reason = CdnNoteItem.Reason;
                                        CdnItemOnSavedData.ReconcilationFlag = 0x01;
                                        CdnItemOnSavedData.SGSTAmt = CdnNoteItem.SGSTAmt;
                                        CdnItemOnSavedData.TaxableValue = CdnNoteItem.TaxableValue;
                                        CdnItemOnSavedData.TotalAmount = CdnNoteItem.TotalAmount;
                                        CdnItemOnSavedData.ReverseCharge = CdnNoteItem.ReverseCharge;
                                        CdnItemOnSavedData.PlaceOfSupply = CdnNoteItem.PlaceOfSupply;
                                        CdnItemOnSavedData.TotalITCAvailableCess = CdnNoteItem.TotalITCAvailableCess;
                                        CdnItemOnSavedData.TotalITCAvailableCGST = CdnNoteItem.TotalITCAvailableCGST;
                                        CdnItemOnSavedData.TotalITCAvailableIGST = CdnNoteItem.TotalITCAvailableIGST;
                                        CdnItemOnSavedData.TotalITCAvailableSGST = CdnNoteItem.TotalITCAvailableSGST;
                                        CdnItemOnSavedData.UploadedBy = CdnNoteItem.UploadedBy;
                                        // Same commit order as the B2B path: the saved change is
                                        // written first, then the auto-filled row is flagged and
                                        // saved through its own context.
                                        await DatabaseContextSavedData.SaveChangesAsync();
                                        CdnNoteItem.ReconcilationFlag = 0x01;
                                        await DatabaseContextAutoFill.SaveChangesAsync();
                                    }
                                    else
                                    {
                                        var CdnItemOnSavedData1 = new CreditDebit();
                                        // Gstr2Id and FilingPeriod are taken from the first saved
                                        // row of the same note at any rate. They fall back to 0
                                        // and to an empty string when the note has no saved row.
                                        CdnItemOnSavedData1.Gstr2Id = (from x in CDNMismatchData
                                                                       where x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CdnNoteItem.CTIN.ToString().Trim().ToUpper()
                                                                         && x.NoteNum.ToString().Trim().ToUpper() == CdnNoteItem.NoteNum.ToString().Trim().ToUpper()
                                                                       select x)?.FirstOrDefault()?.Gstr2Id ?? 0;
                                        CdnItemOnSavedData1.FilingPeriod = (from x in CDNMismatchData
                                                                            where x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == CdnNoteItem.CTIN.ToString().Trim().ToUpper()
                                                                                    && x.NoteNum.ToString().Trim().ToUpper() == CdnNoteItem.NoteNum.ToString().Trim().ToUpper()
                                                                            select x)?.FirstOrDefault()?.FilingPeriod ?? "";
                                        CdnItemOnSavedData1.ViewMode = "Saved Data";
                                        CdnItemOnSavedData1.CDNApplicableTo = CdnNoteItem.CDNApplicableTo;
                                        CdnItemOnSavedData1.CGSTAmt = CdnNoteItem.CGSTAmt;
                                        CdnItemOnSavedData1.CheckSum = CdnNoteItem.CheckSum;
                                        CdnItemOnSavedData1.CounterPartyFlag = CdnNoteItem.CounterPartyFlag;
                                        CdnItemOnSavedData1.CTIN = CdnNoteItem.CTIN;
                                        CdnItemOnSavedData1.ctlUploadFlag = CdnNoteItem.ctlUploadFlag;
                                        CdnItemOnSavedData1.IGSTAmt = CdnNoteItem.IGSTAmt;
                                        CdnItemOnSavedData1.InvCessAmt = CdnNoteItem.InvCessAmt;
                                        CdnItemOnSavedData1.InvoiceDate = CdnNoteItem.InvoiceDate;
                                        CdnItemOnSavedData1.InvoiceNum = CdnNoteItem.InvoiceNum;
                                        CdnItemOnSavedData1.ITCEligibilityType = CdnNoteItem.ITCEligibilityType;
                                        CdnItemOnSavedData1.LineNo = CdnNoteItem.LineNo;
                                        CdnItemOnSavedData1.NoteDate = CdnNoteItem.NoteDate;
                                        CdnItemOnSavedData1.NoteNum = CdnNoteItem.NoteNum;
                                        CdnItemOnSavedData1.NoteType = CdnNoteItem.NoteType;
                                        CdnItemOnSavedData1.NoteValue = CdnNoteItem.NoteValue;
                                        CdnItemOnSavedData1.OriginalPeriod = CdnNoteItem.OriginalPeriod;
                                        CdnItemOnSavedData1.PreGSTRegime = CdnNoteItem.PreGSTRegime;
                                        CdnItemOnSavedData1.Rate = CdnNoteItem.Rate;
                                        CdnItemOnSavedData1.Reason = CdnNoteItem.Reason;
                                        CdnItemOnSavedData1.ReconcilationFlag = 0x01;
                                        CdnItemOnSavedData1.SGSTAmt = CdnNoteItem.SGSTAmt;
                                        CdnItemOnSavedData1.TaxableValue = CdnNoteItem.TaxableValue;
                                        CdnItemOnSavedData1.TotalAmount = CdnNoteItem.TotalAmount;
                                        CdnItemOnSavedData1.ReverseCharge = CdnNoteItem.ReverseCharge;
                                        CdnItemOnSavedData1.PlaceOfSupply = CdnNoteItem.PlaceOfSupply;
                                        CdnItemOnSavedData1.TotalITCAvailableCess = CdnNoteItem.TotalITCAvailableCess;
                                        CdnItemOnSavedData1.TotalITCAvailableCGST = CdnNoteItem.TotalITCAvailableCGST;
                                        CdnItemOnSavedData1.TotalITCAvailableIGST = CdnNoteItem.TotalITCAvailableIGST;
                                        CdnItemOnSavedData1.TotalITCAvailableSGST = CdnNoteItem.TotalITCAvailableSGST;
                                        CdnItemOnSavedData1.UploadedBy = CdnNoteItem.UploadedBy;
                                        // Staged on the saved-data context's dbGstr2CDN set, then
                                        // committed before the auto-filled line is flagged.
                                        DatabaseContextSavedData.dbGstr2CDN.Add(CdnItemOnSavedData1);
                                        await DatabaseContextSavedData.SaveChangesAsync();
                                        CdnNoteItem.ReconcilationFlag = 0x01;
                                        await DatabaseContextAutoFill.SaveChangesAsync();
                                    }
                                }
                            }

                            // Reprocess CDN matched 
                            await this.ProcessCDNMatchData();
                            // Distinct notes are counted over nine fields: CTIN, NoteNum,
                            // NoteDate, Reason, PreGSTRegime, InvoiceNum, InvoiceDate, NoteType
                            // and NoteValue. Two rate lines of one note with equal values in these
                            // fields count once. Rows whose CTIN, NoteNum and NoteValue are all
                            // null are skipped, and a null CDNMatchData gives 0.
                            TabCdnMatchRecord.Header = string.Format("Match Cr/Dr Note({0})", (CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime,x.InvoiceNum, x.InvoiceDate, x.NoteType,x.NoteValue })?.Distinct()?.Count() ?? 0));

                            // below to be execute after cdn matching and assigning
                            List<CreditDebit> lstrem = (from x in CDNMismatchData
                                                   where x.CTIN.ToString().Trim().ToUpper() == CdnItem.CTIN.ToString().Trim().ToUpper()
                                                   && x.NoteNum.ToString().Trim().ToUpper() == CdnItem.NoteNum.ToString().Trim().ToUpper()
                                                      select x)?.ToList();
                            // As in the B2B path, lstrem holds every row of the note in both view
                            // modes. Because it is a separate list, removing from CDNMismatchData
                            // inside the loop is allowed.
                            if (lstrem != null)
                            {
                                foreach (CreditDebit itemrem in lstrem)
                                {
                                    CDNMismatchData.Remove(itemrem);
                                }
                            }
                            // The mismatch note tab is recounted after the removal with the same
                            // nine-field rule, so the resolved note no longer adds to this count.
                            TaCdnMismatchRecord.Header = string.Format("Mismatch Cr/Dr Note({0})", (CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })?.Distinct()?.Count() ?? 0));
                            // Called last, once the note lists and both note tab headers have been
                            // updated.
                            await AssignItemSourceToGrid();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors are logged and shown in the progress panel. Changes already committed are
                // not rolled back.
                Logger.DBError(err, ProgressPanel);
            }
        }

    }
}
