/*
 * Lets a user resolve a GSTR-1 reconciliation mismatch from a grid's context menu by making the
 * saved copy of the selected invoice or credit/debit note match the downloaded copy. The handler
 * first checks the license, then finds the grid through the menu's placement target and acts on
 * its first selected row. It then branches on whether that row is a B2B invoice or a
 * registered-dealer note. For each downloaded line of that document, it overwrites the matching
 * saved line (same party, number and rate) or inserts a new one. It then flags both sides
 * reconciled, rebuilds the match list and removes the document from the mismatch list. Finally it
 * refreshes both tab counts and rebinds the grids through AssignItemSourceToGrid.
 */
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using static EvviTo.Core.Gstr1;
using System.Xml.Linq;
using EvviTo.Controls.Common;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase, IComponentConnector
    {
        /// <summary>
        /// Runs as an async void event handler, so callers cannot await it. The license checks sit
        /// outside the try block, and every later failure is only logged. Saves that finished
        /// before an exception stay committed, so a failure partway through can leave some lines
        /// overwritten and others untouched.
        /// </summary>
        async void OnOverwriteSavedDataForMismatchForSelectedRowClick(object sender, RoutedEventArgs e)
        {
            // An unlicensed build stops here with a message and no data is read.
            if (LicenseVersion == false)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // Both checks must pass before anything is touched; the second uses LicenseYear, FY
            // and LicenseVersion and reports LicenseYear back to the user when it fails.
            if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
            {
                MessageBox.Show(string.Format("Your License is Valid up to {0}", LicenseYear));
                return;
            }

            try
            {
                // Walks from the clicked MenuItem to its ContextMenu and then to the control the
                // menu was opened on. If the menu is attached to anything other than an
                // SfDataGrid, the casts throw and the catch block only logs.
                var dGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                var dGridItemSorce = dGrid.ItemsSource;
                // Only the first selected row is processed even when several are selected; with no
                // selection the handler does nothing.
                if (dGrid.SelectedItems.Count() > 0)
                {
                    var DownloadDataItem = dGrid.SelectedItems[0];
                    // Dispatches on the exact runtime type name, so a row of any other type
                    // matches neither branch and is silently ignored.
                    if (DownloadDataItem.GetType().Name == "B2BInv")
                    {
                        B2BInv B2bItem = DownloadDataItem as B2BInv;
                        // Only a row from the downloaded side starts the overwrite; choosing a
                        // "Saved Data" row does nothing and shows no message.
                        if (B2bItem.ViewMode == "Download Data")
                        {

                            // Collects every downloaded line of the same invoice, one per tax
                            // rate, comparing CTIN and invoice number trimmed and upper-cased so
                            // spacing or case differences still pair up. A null CTIN or InvoiceNum
                            // on any compared row throws at ToString and ends in the catch block.
                            var CurretnItemDataAndSavedDataEqualMisMatch = B2BMismatchData.Where(x => x.ViewMode == "Download Data" &&
                                                        x.CTIN.ToString().Trim().ToUpper() == B2bItem.CTIN.ToString().Trim().ToUpper() &&
                                                        x.InvoiceNum.ToString().Trim().ToUpper() == B2bItem.InvoiceNum.ToString().Trim().ToUpper()).ToList();
                            if (CurretnItemDataAndSavedDataEqualMisMatch != null)
                            {
                                // Example: downloaded lines at rates 5 and 12 against a saved
                                // invoice holding only a rate-5 line. The rate-5 line overwrites
                                // the saved one, and the rate-12 line becomes a new saved row.
                                foreach (var B2bInvItem in CurretnItemDataAndSavedDataEqualMisMatch)
                                {
                                    // Rate is part of the key so that each tax-rate line of the
                                    // invoice pairs with its own saved line instead of all lines
                                    // collapsing onto the first one.
                                    var savedItemData = B2BMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" &&
                                                        x.CTIN.ToString().Trim().ToUpper() == B2bInvItem.CTIN.ToString().Trim().ToUpper() &&
                                                        x.InvoiceNum.ToString().Trim().ToUpper() == B2bInvItem.InvoiceNum.ToString().Trim().ToUpper()
                                                        && x.Rate == B2bInvItem.Rate);

                                    if (savedItemData != null)
                                    {
                                        // Copies every business field from the downloaded line
                                        // over the saved line, including CTIN and InvoiceNum, so
                                        // their spelling and case now follow the downloaded data.
                                        savedItemData.CGSTAmt = B2bInvItem.CGSTAmt;
                                        savedItemData.CheckSum = B2bInvItem.CheckSum;
                                        savedItemData.CounterPartyFlag = B2bInvItem.CounterPartyFlag;
                                        savedItemData.CTIN = B2bInvItem.CTIN;
                                        savedItemData.ctlUploadFlag = B2bInvItem.ctlUploadFlag;
                                        savedItemData.IGSTAmt = B2bInvItem.IGSTAmt;
                                        savedItemData.InvCessAmt = B2bInvItem.InvCessAmt;
                                        savedItemData.InvoiceDate = B2bInvItem.InvoiceDate;
                                        savedItemData.InvoiceNum = B2bInvItem.InvoiceNum;
                                        savedItemData.InvoiceType = B2bInvItem.InvoiceType;
                                        savedItemData.InvoiceValue = B2bInvItem.InvoiceValue;
                                        savedItemData.LineNo = B2bInvItem.LineNo;
                                        savedItemData.OriginalPeriod = B2bInvItem.OriginalPeriod;
                                        savedItemData.POS = B2bInvItem.POS;
                                        savedItemData.Rate = B2bInvItem.Rate;
                                        savedItemData.InvoiceSourceType = B2bInvItem.InvoiceSourceType;
                                        savedItemData.IRN = B2bInvItem.IRN;
                                        savedItemData.IrnGenDate = B2bInvItem.IrnGenDate;
                                        savedItemData.EInvoiceStatus = B2bInvItem.EInvoiceStatus;
                                        savedItemData.AutoDraftStatus = B2bInvItem.AutoDraftStatus;
                                        savedItemData.AutoDraftedDate = B2bInvItem.AutoDraftedDate;
                                        // Marks the saved line reconciled; the downloaded line is
                                        // marked further down, after the first save.
                                        savedItemData.ReconcilationFlag = 1;
                                        savedItemData.ReverseCharge = B2bInvItem.ReverseCharge;
                                        savedItemData.SGSTAmt = B2bInvItem.SGSTAmt;
                                        savedItemData.TaxableValue = B2bInvItem.TaxableValue;
                                        savedItemData.UploadedBy = B2bInvItem.UploadedBy;
                                        // The first save persists the overwritten saved line. The
                                        // downloaded line's flag is set only after it succeeds,
                                        // and a second save then persists that flag.
                                        await DatabaseContext.SaveChangesAsync();
                                        B2bInvItem.ReconcilationFlag = 1;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                    else
                                    {
                                        // No saved line exists at this rate, so a new row is built
                                        // from the downloaded line. Unlike the note branch,
                                        // ViewMode is not assigned here.
                                        var B2bInv = new B2BInv()
                                        {
                                            Gstr1Id = B2BMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" &&
                                                        x.CTIN.ToString().Trim().ToUpper() == B2bInvItem.CTIN.ToString().Trim().ToUpper() &&
                                                        x.InvoiceNum.ToString().Trim().ToUpper() == B2bInvItem.InvoiceNum.ToString().Trim().ToUpper())?.Gstr1Id ?? 0,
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
                                            InvoiceSourceType = B2bInvItem.InvoiceSourceType,
                                            IRN = B2bInvItem.IRN,
                                            IrnGenDate = B2bInvItem.IrnGenDate,
                                            EInvoiceStatus = B2bInvItem.EInvoiceStatus,
                                            AutoDraftStatus = B2bInvItem.AutoDraftStatus,
                                            AutoDraftedDate = B2bInvItem.AutoDraftedDate,
                                            ReconcilationFlag = 1,
                                            ReverseCharge = B2bInvItem.ReverseCharge,
                                            SGSTAmt = B2bInvItem.SGSTAmt,
                                            TaxableValue = B2bInvItem.TaxableValue,
                                            UploadedBy = B2bInvItem.UploadedBy,
                                        };
                                        // The row is added to the B2B table and saved before the
                                        // downloaded line is flagged, matching the order used in
                                        // the overwrite path.
                                        DatabaseContext.dbGstr1B2BInv.Add(B2bInv);
                                        await DatabaseContext.SaveChangesAsync();
                                        B2bInvItem.ReconcilationFlag = 1;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                            }



                            // Rebuilds the match collection from the downloaded source rows whose
                            // flag is now 1, replacing the previous collection object.
                            B2BMatchData = new ObservableCollection<B2BInv>(DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 1));
                            // Counts distinct invoices rather than rows. Anonymous types compare
                            // by value, so two rate lines sharing CTIN, number, date, value, POS
                            // and type count once. Rows with CTIN, InvoiceNum and InvoiceValue all
                            // null are left out.
                            var MtachedinvoiceCount = B2BMatchData?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != default(double?)).
                                Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;

                            TabB2bMatchRecord.Header = string.Format("Match Invoices({0})", MtachedinvoiceCount);

                            // Selects every mismatch row of this invoice, downloaded and saved
                            // alike, using the same trimmed, upper-cased key. The copy made by
                            // ToList lets the loop below remove items from B2BMismatchData without
                            // enumerating the collection it changes.
                            var removeInvoiceFromMismatch = B2BMismatchData.ToList().Where(x => x.CTIN.ToString().Trim().ToUpper() == B2bItem.CTIN.ToString().Trim().ToUpper() &&
                                                        x.InvoiceNum.ToString().Trim().ToUpper() == B2bItem.InvoiceNum.ToString().Trim().ToUpper()).ToList();

                            if (removeInvoiceFromMismatch != null)
                            {
                                foreach (B2BInv b2bitem in removeInvoiceFromMismatch)
                                {
                                    // Removing from the bound collection takes the invoice off the
                                    // mismatch grid even before the grids are rebound.
                                    B2BMismatchData.Remove(b2bitem);
                                }
                            }

                            // Counts only downloaded-side rows, so each remaining mismatched
                            // invoice is counted once and not again for its saved counterpart.
                            var MismatchedinvoiceCount = B2BMismatchData?.Where(x => x.ViewMode == "Download Data"
                                                                     && (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != default(double?))
                                                                           ).
                                Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;
                            TabB2bMismatchRecord.Header = string.Format("Mismatch Invoices({0})", MismatchedinvoiceCount);
                            // Rebinds the grids last, so they show the rebuilt match list and the
                            // trimmed mismatch list together.
                            await AssignItemSourceToGrid();
                        }
                    }
                    else if (DownloadDataItem.GetType().Name == "CreditDebitRegistredDealer")
                    {
                        CreditDebitRegistredDealer CdnItem = DownloadDataItem as CreditDebitRegistredDealer;
                        // Same flow as the B2B branch, but a note is keyed by counterparty GSTIN
                        // (CGSTIN) and note number instead of CTIN and invoice number.
                        if (CdnItem.ViewMode == "Download Data")
                        {
                            // Gathers each downloaded line of the selected note, one per rate,
                            // with trimmed, case-insensitive comparison; a null CGSTIN or NoteNum
                            // throws into the catch block.
                            var CurretnItemDataAndSavedDataEqualMisMatch = CDNMismatchData.Where(x => x.ViewMode == "Download Data" &&
                                                                                                       x.CGSTIN.ToString().Trim().ToUpper() == CdnItem.CGSTIN.ToString().Trim().ToUpper() &&
                                                                                                       x.NoteNum.ToString().Trim().ToUpper() == CdnItem.NoteNum.ToString().Trim().ToUpper()).ToList();
                            if (CurretnItemDataAndSavedDataEqualMisMatch != null)
                            {
                                foreach (var CdnNoteItem in CurretnItemDataAndSavedDataEqualMisMatch)
                                {
                                    // Adding Rate to the key pairs each downloaded rate line with
                                    // the saved line at that same rate.
                                    var savedItemData = CDNMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" &&
                                                        x.CGSTIN.ToString().Trim().ToUpper() == CdnNoteItem.CGSTIN.ToString().Trim().ToUpper() &&
                                                        x.NoteNum.ToString().Trim().ToUpper() == CdnNoteItem.NoteNum.ToString().Trim().ToUpper()
                                                        && x.Rate == CdnNoteItem.Rate);

                                    if (savedItemData != null)
                                    {
                                        // Overwrites the saved note line field by field, including
                                        // the note-specific fields (applicable-to, note date and
                                        // type, pre-GST flag, reason) along with the invoice
                                        // reference it points to.
                                        savedItemData.CDNApplicableTo = CdnNoteItem.CDNApplicableTo;
                                        savedItemData.CGSTAmt = CdnNoteItem.CGSTAmt;
                                        savedItemData.CheckSum = CdnNoteItem.CheckSum;
                                        savedItemData.CounterPartyFlag = CdnNoteItem.CounterPartyFlag;
                                        savedItemData.CGSTIN = CdnNoteItem.CGSTIN;
                                        savedItemData.ctlUploadFlag = CdnNoteItem.ctlUploadFlag;
                                        savedItemData.IGSTAmt = CdnNoteItem.IGSTAmt;
                                        savedItemData.InvCessAmt = CdnNoteItem.InvCessAmt;
                                        savedItemData.InvoiceDate = CdnNoteItem.InvoiceDate;
                                        savedItemData.InvoiceNum = CdnNoteItem.InvoiceNum;
                                        savedItemData.LineNo = CdnNoteItem.LineNo;
                                        savedItemData.NoteDate = CdnNoteItem.NoteDate;
                                        savedItemData.NoteNum = CdnNoteItem.NoteNum;
                                        savedItemData.NoteType = CdnNoteItem.NoteType;
                                        savedItemData.InvoiceValue = CdnNoteItem.InvoiceValue;
                                        savedItemData.OriginalPeriod = CdnNoteItem.OriginalPeriod;
                                        savedItemData.PreGSTRegime = CdnNoteItem.PreGSTRegime;
                                        savedItemData.Rate = CdnNoteItem.Rate;
                                        savedItemData.InvoiceSourceType = CdnNoteItem.InvoiceSourceType;
                                        savedItemData.IRN = CdnNoteItem.IRN;
                                        savedItemData.IrnGenDate = CdnNoteItem.IrnGenDate;
                                        savedItemData.EInvoiceStatus = CdnNoteItem.EInvoiceStatus;
                                        savedItemData.AutoDraftStatus = CdnNoteItem.AutoDraftStatus;
                                        savedItemData.AutoDraftedDate = CdnNoteItem.AutoDraftedDate;
                                        savedItemData.Reason = CdnNoteItem.Reason;
                                        savedItemData.ReconcilationFlag = 1;
                                        savedItemData.SGSTAmt = CdnNoteItem.SGSTAmt;
                                        savedItemData.TaxableValue = CdnNoteItem.TaxableValue;
                                        savedItemData.UploadedBy = CdnNoteItem.UploadedBy;
                                        // As in the invoice branch, the saved line is persisted
                                        // first and the downloaded line is flagged and saved only
                                        // after that succeeds.
                                        await DatabaseContext.SaveChangesAsync();
                                        CdnNoteItem.ReconcilationFlag = 1;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                    else
                                    {
                                        // Builds a saved note line for a rate that has no saved
                                        // counterpart, and this branch sets ViewMode to "Saved
                                        // Data" explicitly.
                                        var Cdn = new CreditDebitRegistredDealer()
                                        {
                                            Gstr1Id = CDNMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" &&
                                                                                    x.CGSTIN.ToString().Trim().ToUpper() == CdnNoteItem.CGSTIN.ToString().Trim().ToUpper() &&
                                                                                    x.NoteNum.ToString().Trim().ToUpper() == CdnNoteItem.NoteNum.ToString().Trim().ToUpper())?.Gstr1Id ?? 0,
                                            ViewMode = "Saved Data",
                                            CDNApplicableTo = CdnNoteItem.CDNApplicableTo,
                                            CGSTAmt = CdnNoteItem.CGSTAmt,
                                            CheckSum = CdnNoteItem.CheckSum,
                                            CounterPartyFlag = CdnNoteItem.CounterPartyFlag,
                                            CGSTIN = CdnNoteItem.CGSTIN,
                                            ctlUploadFlag = CdnNoteItem.ctlUploadFlag,
                                            IGSTAmt = CdnNoteItem.IGSTAmt,
                                            InvCessAmt = CdnNoteItem.InvCessAmt,
                                            InvoiceDate = CdnNoteItem.InvoiceDate,
                                            InvoiceNum = CdnNoteItem.InvoiceNum,
                                            LineNo = CdnNoteItem.LineNo,
                                            NoteDate = CdnNoteItem.NoteDate,
                                            NoteNum = CdnNoteItem.NoteNum,
                                            NoteType = CdnNoteItem.NoteType,
                                            InvoiceValue = CdnNoteItem.InvoiceValue,
                                            OriginalPeriod = CdnNoteItem.OriginalPeriod,
                                            PreGSTRegime = CdnNoteItem.PreGSTRegime,
                                            Rate = CdnNoteItem.Rate,
                                            InvoiceSourceType = CdnNoteItem.InvoiceSourceType,
                                            IRN = CdnNoteItem.IRN,
                                            IrnGenDate = CdnNoteItem.IrnGenDate,
                                            EInvoiceStatus = CdnNoteItem.EInvoiceStatus,
                                            AutoDraftStatus = CdnNoteItem.AutoDraftStatus,
                                            AutoDraftedDate = CdnNoteItem.AutoDraftedDate,
                                            Reason = CdnNoteItem.Reason,
                                            ReconcilationFlag = 1,
                                            SGSTAmt = CdnNoteItem.SGSTAmt,
                                            TaxableValue = CdnNoteItem.TaxableValue,
                                            UploadedBy = CdnNoteItem.UploadedBy,
                                        };
                                        // The new line goes into the CDNR table and is saved
                                        // before its downloaded source is flagged.
                                        DatabaseContext.dbGstr1CDNR.Add(Cdn);
                                        await DatabaseContext.SaveChangesAsync();
                                        CdnNoteItem.ReconcilationFlag = 1;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                            }



                            // The note match list is rebuilt from the downloaded note source
                            // filtered on flag 1, replacing the old collection.
                            CDNMatchData = new ObservableCollection<CreditDebitRegistredDealer>(DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 1));

                            // Distinct over note and invoice-reference fields, so several rate
                            // lines of one note count as a single note. Rows with CGSTIN, NoteNum
                            // and InvoiceValue all null are skipped.
                            var MtachedInvoiceAndCdnCount = CDNMatchData?.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != default(double?)).
                                Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() ?? 0;

                            TabCdnMatchRecord.Header = string.Format("Match Cr/Dr Note({0})", MtachedInvoiceAndCdnCount);

                            // Takes every mismatch row of this note from both views. The earlier
                            // ToList call gives a snapshot, so the removal loop below does not
                            // change the collection it is iterating.
                            var removeInvoiceFromMismatch = CDNMismatchData.ToList().Where(x => x.CGSTIN.ToString().Trim().ToUpper() == CdnItem.CGSTIN.ToString().Trim().ToUpper() &&
                                                        x.NoteNum.ToString().Trim().ToUpper() == CdnItem.NoteNum.ToString().Trim().ToUpper()).ToList();

                            if (removeInvoiceFromMismatch != null)
                            {
                                foreach (CreditDebitRegistredDealer CDNitem in removeInvoiceFromMismatch)
                                {
                                    CDNMismatchData.Remove(CDNitem);
                                }
                            }

                            // Only downloaded-side rows are counted, giving one count per note
                            // still mismatched.
                            var MismatchedInvoiceAndCdnCount = CDNMismatchData?.Where(x => x.ViewMode == "Download Data" &&
                                                                                      (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != default(double?))).
                                Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() ?? 0;
                            TaCdnMismatchRecord.Header = string.Format("Mismatch Cr/Dr Note({0})", MismatchedInvoiceAndCdnCount);
                            // Rebinds all grids so the note tabs reflect the new match and
                            // mismatch collections.
                            await AssignItemSourceToGrid();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged without any message to the user and without rebinding, so
                // the grids can show stale lists while some saves have already been committed.
                Logger.Error(ex);
                return;
            }
        }
    }
}
