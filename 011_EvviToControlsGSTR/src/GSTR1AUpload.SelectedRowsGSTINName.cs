/*
 * Looks up the registered name behind every tax number in the selected rows of the GSTR1AUpload
 * grids. The number is typed into a customer, e-commerce or original-number column, and the result
 * is written back to the row. The handler finds the SfDataGrid that opened the context menu,
 * checks the licence, and asks the user to confirm. It then walks the selection, either by
 * distinct row from the selected cells or by index through SelectedItems. For each row it
 * dispatches on the runtime class name to the one or two number fields that class carries. Every
 * number goes through one shared SearchTaxpayer object in strict sequence. A success sets flag 1
 * and a name on the row and adds or refreshes the number in the master list of
 * SearchTaxPayerDBContext, which is saved at once. A failure sets flag 2, "V" and the outcome
 * text. Rows are only marked Modified in DatabaseContext and are never saved here, and a demo
 * licence stops the run after the first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Context-menu handler. It looks up every non-empty tax number field of the selected rows,
        /// writes the found name and a validation flag back to the row, and adds or refreshes the
        /// number in the master list. Rows are taken from the selected cells in cell mode, and from
        /// SelectedItems otherwise.
        /// </summary>
        private async void GetNameFromGSTINForSelectedRow(object sender, RoutedEventArgs e)
        {
            // The cast of sender, the licence check, the prompt and every search sit inside this
            // try. An exception at any point ends the run where it happens, and work already done
            // is not undone.
            try
            {
                // The handler relies on this chain: sender is a MenuItem, its Parent is a
                // ContextMenu, and that menu's PlacementTarget is an SfDataGrid. A different chain
                // throws a cast error or leaves cm or sfGrid null. That failure surfaces as an
                // exception and is only logged.
                var cm = ((MenuItem)sender).Parent as ContextMenu;
                // Get the SfDataGrid instance and its ItemsSource property
                var sfGrid = cm.PlacementTarget as SfDataGrid;
                var dataGridItemsSource = sfGrid.ItemsSource;

                // One search object serves every number in the run. Only SearchGSTIN changes
                // between calls, so each search must finish before the next number is assigned.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                // The search uses SearchTaxPayerDBContext, the same context whose SaveChanges
                // calls below write the master list.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                // GstSession is passed as-is; no session check is made here before the searches
                // start.
                TPSearch.GstSession = GstSession;

                // Starts false and only the licence test below can set it to true. It is read once
                // per row to apply the one-row demo limit in both selection modes.
                bool blnDemoVersion = false;
                // The result of the licence check is written back into LicenseVersion, so this
                // handler also updates the value that other code reads.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // The run counts as demo when the licence check fails, when LicenseYear is null or
                // empty, or when LicenseYear contains "Demo" (case-sensitive). Any one of the
                // three is enough.
                if (LicenseVersion == false || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo")) { blnDemoVersion = true; }

                // Declared once outside the loop and replaced on every search. Each result must be
                // consumed before the next number is looked up.
                TxnRespWithObj<SearchTaxPayer> getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                // Answering No ends the handler with no search, no row change and no save. Each
                // non-empty number field costs one search, so a row with two numbers can use two
                // lookups.
                if (MessageBox.Show("Get Name from GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API. It will consume one API for every GSTIN." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API?", "EvviTo - Get Name from GSTIN", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Only GridSelectionUnit.Cell takes this path. Row and Any selection units
                    // fall through to the SelectedItems loop.
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // GetSelectedCells gives one entry per cell, so the same row appears once
                        // for each of its selected cells.
                        var selectedCells = sfGrid.GetSelectedCells();

                        // Holds row objects, possibly repeated, until Distinct collapses them.
                        var selectedRow = new List<object>();

                        // Only RowData is taken from each selected cell. The column of the cell
                        // plays no part in which numbers are searched, because every number field
                        // of the row is tried.
                        foreach (var item in selectedCells)
                        {
                            // Access row and column information for each selected cell
                            selectedRow.Add(item.RowData);
                        }
                        // Distinct uses the row objects' default equality and keeps first-seen
                        // order. For example, three cells on row A and two on row B give [A, A, A,
                        // B, B], which becomes [A, B]. Each row is searched once, not once per
                        // cell.
                        var selectedcells = selectedRow.Distinct().ToList();
                        // i counts distinct rows visited, not numbers looked up. It rises for rows
                        // of an unhandled type and for rows whose number fields are all empty.
                        // With a demo licence the loop stops when i reaches 1, so only the first
                        // distinct row is ever processed.
                        int i = 0;
                        // Iterate over the selected rows
                        foreach (var RowItem in selectedcells)
                        {
                            // For Demo Only 1 row
                            if (i == 1 && blnDemoVersion)
                                break;

                            // Dispatch is on the simple class name. A renamed or new row model
                            // falls into default and is skipped without any message, although it
                            // still counts toward the demo limit.
                            switch (RowItem.GetType().Name)
                            {
                                // Matches only when the runtime class name is exactly B2BInv. A
                                // subclass with another simple name falls to default even though
                                // the cast below would accept it.
                                case "B2BInv":
                                    // The name test makes this cast yield the EvviTo.Core.Gstr1
                                    // B2BInv row. A different class with the same simple name
                                    // would give null, and the first property read would then
                                    // throw into the catch.
                                    var recordB2b = RowItem as EvviTo.Core.Gstr1.B2BInv;
                                    // Only null or empty skips the lookup. A value of spaces
                                    // passes this check and is searched as an empty string after
                                    // Trim.
                                    if (!String.IsNullOrEmpty(recordB2b.CTIN))
                                    {
                                        // This fresh response is replaced by the awaited result a
                                        // few lines down, so none of its default values are ever
                                        // read.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The number is searched upper-cased and trimmed, so the
                                        // search key is the same however it was typed in the grid.
                                        TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();
                                        // Awaiting on the UI thread lets the grid repaint between
                                        // searches. The row object is edited in place, so the grid
                                        // can show the result once the property changes.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // Only IsSuccess decides the outcome. A success with a
                                        // null RespObj still sets flag 1 and stores empty names
                                        // because of the ?. and ?? chains.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // In this handler flag 1 marks a verified number and 2
                                            // a failed one. No other value is ever set here.
                                            recordB2b.CtinValidationFlag = 1;
                                            // The grid shows the trade name when the service
                                            // returns a non-empty one, and otherwise the legal
                                            // name. For example, TradeName "" with
                                            // BusinessLegalName "Acme Ltd" gives "Acme Ltd". If
                                            // RespObj is null, both fall back to "" and the name
                                            // column is blanked.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2b.CTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2b.CTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                            // The match is scoped to the current TaxPayerID. Both
                                            // sides are upper-cased and trimmed, so "ab12 " and
                                            // "AB12" find the same entry. FirstOrDefault updates
                                            // only the first match when the list holds duplicates
                                            // for this taxpayer.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new master entry is created only when no entry
                                                // for this taxpayer matches the number in any case
                                                // or spacing.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The lookup filters on the same TaxPayerID. An
                                                // entry stored here is therefore only ever found
                                                // again while the same taxpayer is open.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // The stored number is trimmed and upper-cased, the
                                                // same form used for the lookup, so later lookups
                                                // will find it.
                                                NewGSTIN.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                                // "Y" is written for every number that reached this
                                                // branch, because only successful searches get here.
                                                NewGSTIN.IsVerified = "Y";
                                                // Every verified number is filed as "Customer",
                                                // whichever column of the row it came from.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the same rule as the grid name:
                                                // trade name first, legal name when the trade name
                                                // is empty.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Add only stages the entry in
                                                // SearchTaxPayerDBContext. Nothing reaches the
                                                // database until the SaveChanges that follows.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // The master list is saved at once, one SaveChanges
                                                // per number, on a different context from the rows.
                                                // Entries saved before an exception, or before the
                                                // demo limit stops the loop, stay saved even if the
                                                // row changes are never saved.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // IsVerified is forced to "Y" whatever it held
                                                // before, since this number has just been confirmed.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // LegalName is overwritten even when the service
                                                // returns none, which can replace a stored name with
                                                // "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName is refreshed by the same
                                                // trade-then-legal rule as a new entry.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Setting Modified on an entity the context already
                                                // tracks makes EF write every mapped column of the
                                                // entry, not only the three assigned just above.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // This save lands before the next number is
                                                // searched. A later failed search or exception in
                                                // the same run leaves the refreshed entry in place.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // ErrorMessage holds only the last failure on the row.
                                            // If the second number of the same row also fails, its
                                            // outcome replaces this one. A later success leaves
                                            // the message in place.
                                            recordB2b.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 leaves CTINTradeName untouched, so a name
                                            // from an earlier run stays beside a failed flag.
                                            recordB2b.CtinValidationFlag = 2;
                                            // ctlUploadFlag becomes "V" on any failed number. No
                                            // success path resets it, so a row keeps "V" from an
                                            // earlier failure in this run or a previous one until
                                            // other code changes it.
                                            recordB2b.ctlUploadFlag = "V";
                                        }

                                        // Marking the row Modified only flags it in
                                        // DatabaseContext. This method never calls SaveChanges on
                                        // that context, so the flags, names and messages set on
                                        // the row reach the database only when a later save on
                                        // DatabaseContext runs. Setting the state also attaches
                                        // the row if the context was not tracking it. The awaited
                                        // 10 ms pause after this costs time on every looked-up
                                        // number: 40 rows with two numbers each add 40 × 2 × 10 =
                                        // 800 ms on top of the searches.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // The e-commerce number is looked up independently of CTIN. It
                                    // runs whether CTIN succeeded, failed or was empty, and its
                                    // writes land on the same row object.
                                    if (!String.IsNullOrEmpty(recordB2b.EcomCTIN))
                                    {
                                        // The response is reset before the second search of this
                                        // row. The CTIN result has already been written to the row
                                        // and master list, so nothing still needs it.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The shared search object now points at EcomCTIN. The
                                        // CTIN result was fully used above, so nothing depends on
                                        // the earlier value.
                                        TPSearch.SearchGSTIN = recordB2b.EcomCTIN.ToUpper().Trim();
                                        // A row with both CTIN and EcomCTIN filled costs two
                                        // sequential searches through the same TPSearch object.
                                        // The second search starts only after the first has fully
                                        // finished.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // Success here touches only the Ecom columns and the
                                        // master list, never the CTIN flag or name.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // EcomCTINValidationFlag is tracked separately from
                                            // CtinValidationFlag, so one row can show one number
                                            // valid and the other invalid.
                                            recordB2b.EcomCTINValidationFlag = 1;

                                            // Check for Trade Name First
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2b.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2b.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.EcomCTIN.ToUpper().Trim());

                                            // The same lookup rules as for CTIN apply. If CTIN and
                                            // EcomCTIN hold the same number, the second pass finds
                                            // the entry saved by the first and updates it.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new EcomCTIN entry gets exactly the same fields
                                                // as a new CTIN entry, so the master list cannot
                                                // tell which column a number came from.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is scoped to the open taxpayer, which
                                                // keeps it visible to this handler's lookups for
                                                // that taxpayer only.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased so the lookup above
                                                // will match it next time.
                                                NewGSTIN.GSTIN = recordB2b.EcomCTIN.Trim().ToUpper();
                                                // Only successful searches reach this branch, so "Y"
                                                // is the one value written here.
                                                NewGSTIN.IsVerified = "Y";
                                                // The category is the same fixed value as for
                                                // customer numbers, whichever column supplied the
                                                // number.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // Example: TradeName "Shop A" gives TraderName "Shop
                                                // A". TradeName "" with BusinessLegalName "Firm B"
                                                // gives "Firm B", and a null RespObj gives "".
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // The entry is staged in the master-list context,
                                                // not in DatabaseContext, so the row and the master
                                                // entry are saved separately.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // There is one save per new number. Two new numbers
                                                // on one row cause two SaveChanges calls on this
                                                // context.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // A refresh overwrites names with what the service
                                                // returned for EcomCTIN.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // When the service returned no legal name, ""
                                                // replaces whatever legal name the entry held
                                                // before.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName is refreshed with the same
                                                // trade-then-legal choice used for the grid column.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // The state is forced to Modified so the update is
                                                // written even when EF has not detected a change on
                                                // its own.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // The refresh is saved at once and does not wait for
                                                // the row to be saved.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A failure here sets ErrorMessage after the flags,
                                            // replacing any CTIN failure message on the same row.
                                            recordB2b.EcomCTINValidationFlag = 2;
                                            // The row-level "V" is set whichever of the row's
                                            // numbers failed. A later success on the other number
                                            // does not clear it.
                                            recordB2b.ctlUploadFlag = "V";
                                            // The outcome text is assigned last, so a failed
                                            // EcomCTIN leaves its own message even when CTIN
                                            // failed first.
                                            recordB2b.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is marked Modified a second time. This is
                                        // harmless, and it keeps the row flagged even when only
                                        // EcomCTIN was looked up.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // A row whose number fields are all empty leaves this case
                                    // with no search, no flag change and no save.
                                    break;

                                // The amended B2B rows carry the same pair of fields as B2BInv:
                                // CTIN first, then EcomCTIN.
                                case "B2BAInv":
                                    // The B2BAInv row carries the same CTIN and EcomCTIN pair as
                                    // B2BInv, and it is handled in the same order.
                                    var recordB2ba = RowItem as EvviTo.Core.Gstr1.B2BAInv;
                                    // Null or empty CTIN skips straight to the EcomCTIN check
                                    // below.
                                    if (!String.IsNullOrEmpty(recordB2ba.CTIN))
                                    {
                                        // This default response is overwritten by the search
                                        // result before anything reads it.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is upper-cased and trimmed, as in every
                                        // branch.
                                        TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                        // Control returns to the dispatcher while the lookup runs.
                                        // The loop does not reach EcomCTIN until this await
                                        // completes.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // IsSuccess alone picks the branch. A success with a null
                                        // RespObj still takes the flag-1 path and stores "" names.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks a verified CTIN on this amended row.
                                            // The EcomCTIN flag below is independent of it.
                                            recordB2ba.CtinValidationFlag = 1;
                                            // Example: TradeName null and BusinessLegalName "Firm
                                            // B" gives CTINTradeName "Firm B". A non-empty trade
                                            // name always takes priority.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2ba.CTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2ba.CTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                            // The master lookup is scoped to TaxPayerID and
                                            // ignores case and surrounding spaces on both sides.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // Reached only when no entry for this taxpayer
                                                // matches the CTIN after upper-casing and trimming
                                                // both sides.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is tied to the open taxpayer so later
                                                // lookups under the same TaxPayerID find it.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Example: " ab12 " is stored as "AB12", the same
                                                // form the lookup compares against.
                                                NewGSTIN.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                                // A new entry from this handler always starts
                                                // verified.
                                                NewGSTIN.IsVerified = "Y";
                                                // The handler files every verified number under this
                                                // one category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName mirrors the name just written to the
                                                // grid row.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged only; the next line writes it.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // The save is immediate, so the new entry exists
                                                // even if the user never saves the amended rows.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // An entry that was earlier marked otherwise is
                                                // switched to "Y" by this confirmation.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced by the fresh result, or
                                                // by "" when none came back.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed with the
                                                // trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Forcing Modified makes EF write the entry on the
                                                // save that follows.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Each refreshed CTIN is saved before the EcomCTIN
                                                // search begins.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 leaves the row's CTINTradeName as it was,
                                            // including a name from an earlier successful run.
                                            recordB2ba.CtinValidationFlag = 2;
                                            // "V" is only ever set, never cleared, in this
                                            // handler.
                                            recordB2ba.ctlUploadFlag = "V";
                                            // The failure text is kept on the row unless the
                                            // EcomCTIN search below also fails and replaces it.
                                            recordB2ba.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is only marked Modified. It is saved later with
                                        // DatabaseContext, if at all.
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // EcomCTIN is looked up even when the CTIN search above
                                    // failed.
                                    if (!String.IsNullOrEmpty(recordB2ba.EcomCTIN))
                                    {
                                        // The response is reset for the second number of the row.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The e-commerce number is upper-cased and trimmed before
                                        // it becomes the search key.
                                        TPSearch.SearchGSTIN = recordB2ba.EcomCTIN.ToUpper().Trim();
                                        // The shared search object is re-pointed before each
                                        // await, and the previous response is already consumed.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // Success here touches only the Ecom columns of the row.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 on the Ecom column leaves CtinValidationFlag
                                            // as the CTIN search set it.
                                            recordB2ba.EcomCTINValidationFlag = 1;
                                            // The Ecom name column follows the trade-then-legal
                                            // rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2ba.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2ba.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.EcomCTIN.ToUpper().Trim());

                                            // As with CTIN, a missing entry is added and an
                                            // existing one is refreshed, each saved at once.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created when no entry for the
                                                // taxpayer matches the e-commerce number in any case
                                                // or spacing.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in the trimmed upper-case form that the
                                                // lookup uses.
                                                NewGSTIN.GSTIN = recordB2ba.EcomCTIN.Trim().ToUpper();
                                                // Only a successful search gets here, so the entry
                                                // is verified.
                                                NewGSTIN.IsVerified = "Y";
                                                // The same fixed category is used whichever column
                                                // the number came from.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is used when non-empty, otherwise
                                                // the legal name.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged in the master-list context.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved before the row is marked, so the master
                                                // entry persists even if the row never does.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is re-marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten, possibly with "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName is refreshed by the same rule as a new
                                                // entry.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified ensures the refresh is written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // The save is immediate, as for every master-list
                                                // change here.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A failed e-commerce number sets only the Ecom flag,
                                            // leaving the CTIN flag intact.
                                            recordB2ba.EcomCTINValidationFlag = 2;
                                            // The row is marked "V" whichever number failed.
                                            recordB2ba.ctlUploadFlag = "V";
                                            // This message replaces any CTIN failure text on the
                                            // same row.
                                            recordB2ba.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The second mark is needed for rows where only EcomCTIN
                                        // was set.
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // End of B2BAInv: at most two searches for this row.
                                    break;

                                // B2CL rows carry only EcomCTIN; no customer number is searched
                                // for this type.
                                case "B2CLInv":
                                    // The B2CLInv class is handled here. Only its EcomCTIN field
                                    // is searched; it has no CTIN branch.
                                    var recordB2cl = RowItem as EvviTo.Core.Gstr1.B2CLInv;
                                    // Without an EcomCTIN this row costs no search but still
                                    // counts toward the demo limit.
                                    if (!String.IsNullOrEmpty(recordB2cl.EcomCTIN))
                                    {
                                        // This default response is replaced by the awaited result.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is upper-cased and trimmed.
                                        TPSearch.SearchGSTIN = recordB2cl.EcomCTIN.ToUpper().Trim();
                                        // This is the only search a B2CLInv row can cost.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome decides between flag 1 with a name and flag
                                        // 2 with "V" and a message.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified e-commerce number.
                                            recordB2cl.EcomCTINValidationFlag = 1;
                                            // Example: TradeName "" and BusinessLegalName "Firm B"
                                            // give EcomCTINTradeName "Firm B".
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cl.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cl.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim());
                                            if (ExistingGSTINEntry == null || SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim()).Count() == 0)
                                            {
                                                // This branch creates a master entry for the
                                                // verified e-commerce number.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is tied to the taxpayer currently open.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased, matching the
                                                // lookup form.
                                                NewGSTIN.GSTIN = recordB2cl.EcomCTIN.Trim().ToUpper();
                                                // Verified, since only a successful search leads
                                                // here.
                                                NewGSTIN.IsVerified = "Y";
                                                // The same fixed category as every other number.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade-then-legal choice matches the grid
                                                // column.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // A new entry is added and saved at once on the
                                                // master-list context.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is confirmed by this search.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // A missing legal name in the result blanks the
                                                // stored one.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName is refreshed with the trade-then-legal
                                                // rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Forcing Modified makes the update get written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once on the master-list context.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed e-commerce number; its name
                                            // column keeps its old value.
                                            recordB2cl.EcomCTINValidationFlag = 2;
                                            // The row is marked "V" for the failed number.
                                            recordB2cl.ctlUploadFlag = "V";
                                            // The service's outcome text is shown on the row.
                                            recordB2cl.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The flag and name reach the database only when
                                        // DatabaseContext is saved elsewhere.
                                        DatabaseContext.Entry(recordB2cl).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // One search at most per B2CL row.
                                    break;

                                // Amended B2CL rows also carry only EcomCTIN.
                                case "B2CLAInv":
                                    // Amended B2CL rows are handled exactly like B2CLInv, with one
                                    // optional search.
                                    var recordB2cla = RowItem as EvviTo.Core.Gstr1.B2CLAInv;
                                    // A null or empty EcomCTIN leaves the row untouched.
                                    if (!String.IsNullOrEmpty(recordB2cla.EcomCTIN))
                                    {
                                        // This default response is overwritten by the search
                                        // result below.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is upper-cased and trimmed.
                                        TPSearch.SearchGSTIN = recordB2cla.EcomCTIN.ToUpper().Trim();
                                        // This is the only search for this row type.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // A failure skips the master list entirely.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified e-commerce number.
                                            recordB2cla.EcomCTINValidationFlag = 1;
                                            // The grid name is the trade name, or the legal name
                                            // when the trade name is empty.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cla.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cla.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cla.EcomCTIN.ToUpper().Trim());
                                            // An existing entry for this taxpayer is refreshed;
                                            // otherwise a new one is added.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created only when none exists for
                                                // this taxpayer.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                NewGSTIN.GSTIN = recordB2cla.EcomCTIN.Trim().ToString();
                                                // New entries start verified.
                                                NewGSTIN.IsVerified = "Y";
                                                // The category is fixed for every number stored by
                                                // this handler.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged in SearchTaxPayerDBContext.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Written immediately, one save per new number.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified again.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced by the new result or
                                                // "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed in the same way.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // The entry is flagged Modified for the save.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the row is marked.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed number.
                                            recordB2cla.EcomCTINValidationFlag = 2;
                                            // "V" is set on the row.
                                            recordB2cla.ctlUploadFlag = "V";
                                            // The outcome text becomes the row's message.
                                            recordB2cla.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is marked Modified whether the search succeeded
                                        // or failed.
                                        DatabaseContext.Entry(recordB2cla).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // B2CLAInv rows cost at most one search.
                                    break;

                                // B2CS rows: only EcomCTIN is searched.
                                case "B2CSInv":
                                    // B2CS rows carry only an e-commerce number, so at most one
                                    // search is spent per row.
                                    var recordB2cs = RowItem as EvviTo.Core.Gstr1.B2CSInv;
                                    // A null or empty EcomCTIN skips the search entirely.
                                    if (!String.IsNullOrEmpty(recordB2cs.EcomCTIN))
                                    {
                                        // This default response is replaced before use.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised by upper-casing and
                                        // trimming.
                                        TPSearch.SearchGSTIN = recordB2cs.EcomCTIN.ToUpper().Trim();
                                        // The handler waits here until the lookup completes.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // IsSuccess alone decides the branch.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks a verified EcomCTIN.
                                            recordB2cs.EcomCTINValidationFlag = 1;
                                            // The grid shows the trade name when present,
                                            // otherwise the legal name.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cs.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cs.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cs.EcomCTIN.ToUpper().Trim());
                                            // The same add-or-refresh rule as the other branches,
                                            // scoped to TaxPayerID.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is built only when the taxpayer has no
                                                // matching entry.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // The entry is tied to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in the normalised form the lookup compares.
                                                NewGSTIN.GSTIN = recordB2cs.EcomCTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // The category is fixed.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is used when present, otherwise the
                                                // legal name.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged for the save below.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is re-marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten, possibly with "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified ensures the refresh is written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 records the failure and leaves the name
                                            // column untouched.
                                            recordB2cs.EcomCTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordB2cs.ctlUploadFlag = "V";
                                            // The failure text is stored on the row.
                                            recordB2cs.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // This only marks the row; saving happens outside this
                                        // handler.
                                        DatabaseContext.Entry(recordB2cs).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // One search at most per B2CS row.
                                    break;

                                // Amended B2CS rows: only EcomCTIN is searched.
                                case "B2CSAInv":
                                    // Amended B2CS rows mirror B2CSInv, with one optional EcomCTIN
                                    // search.
                                    var recordB2csa = RowItem as EvviTo.Core.Gstr1.B2CSAInv;
                                    // A null or empty EcomCTIN skips the row.
                                    if (!String.IsNullOrEmpty(recordB2csa.EcomCTIN))
                                    {
                                        // This default response is overwritten by the awaited
                                        // result.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is upper-cased and trimmed.
                                        TPSearch.SearchGSTIN = recordB2csa.EcomCTIN.ToUpper().Trim();
                                        // Sequential await; no other number is searched until this
                                        // returns.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome selects flag 1 or flag 2.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified number.
                                            recordB2csa.EcomCTINValidationFlag = 1;
                                            // Example: TradeName "Shop A" wins over any legal
                                            // name.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2csa.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2csa.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2csa.EcomCTIN.ToUpper().Trim());
                                            // Matching ignores case and spaces on both sides, so
                                            // entries stored by other branches are found here too.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new master entry is created when none matched.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Normalised before storing.
                                                NewGSTIN.GSTIN = recordB2csa.EcomCTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName uses the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged in the master-list context.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is re-confirmed.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced by the result or "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Forcing Modified makes the update get written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the row is marked.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed number.
                                            recordB2csa.EcomCTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordB2csa.ctlUploadFlag = "V";
                                            // The outcome text is stored on the row.
                                            recordB2csa.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is marked Modified for later saving on
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordB2csa).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // B2CSAInv rows cost at most one search.
                                    break;

                                // Credit/debit note rows keep the counterparty number in CGSTIN,
                                // with its own flag and name columns.
                                case "CreditDebitRegistredDealer":
                                    // The credit/debit note row carries its counterparty number in
                                    // CGSTIN.
                                    var recordCdn = RowItem as EvviTo.Core.Gstr1.CreditDebitRegistredDealer;
                                    // Null or empty CGSTIN means no search for this row.
                                    if (!String.IsNullOrEmpty(recordCdn.CGSTIN))
                                    {
                                        // This default response is replaced by the search result.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // CGSTIN is upper-cased and trimmed for the search.
                                        TPSearch.SearchGSTIN = recordCdn.CGSTIN.ToUpper().Trim();
                                        // The note row's only lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // Only IsSuccess decides the outcome.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 on CGSTINValidationFlag marks the verified
                                            // counterparty.
                                            recordCdn.CGSTINValidationFlag = 1;
                                            // CGSTINTradeName gets the trade name, or the legal
                                            // name when the trade name is empty.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordCdn.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordCdn.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CGSTIN.ToUpper().Trim());
                                            // A CGSTIN already in the master list from a B2B row
                                            // is refreshed, not duplicated.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created when the counterparty is
                                                // not yet in this taxpayer's master list.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Tied to the open taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordCdn.CGSTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // A note counterparty is filed under the same fixed
                                                // category as an invoice customer.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged for saving.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced, possibly by "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the row is marked.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed CGSTIN and leaves
                                            // CGSTINTradeName unchanged.
                                            recordCdn.CGSTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordCdn.ctlUploadFlag = "V";
                                            // The failure text is stored on the row.
                                            recordCdn.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is marked Modified; it is not saved here.
                                        DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most one search per credit/debit note row.
                                    break;

                                // The amendment type uses the same CGSTIN fields as the
                                // credit/debit note row.
                                case "CreditDebitRegistredDealerAmendment":
                                    // Amended notes use the same CGSTIN columns, so the handling
                                    // matches the note row exactly.
                                    var recordCdna = RowItem as EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment;
                                    // Null or empty CGSTIN skips the search.
                                    if (!String.IsNullOrEmpty(recordCdna.CGSTIN))
                                    {
                                        // This default response is replaced before use.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordCdna.CGSTIN.ToUpper().Trim();
                                        // This awaits the single lookup for this row.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome picks the flag.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified CGSTIN.
                                            recordCdna.CGSTINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordCdna.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordCdna.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CGSTIN.ToUpper().Trim());
                                            // The usual add-or-refresh rule for this taxpayer's
                                            // master list.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created when no match is found.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordCdna.CGSTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified so the update is written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed number.
                                            recordCdna.CGSTINValidationFlag = 2;
                                            // "V" is set on the row.
                                            recordCdna.ctlUploadFlag = "V";
                                            // The outcome text is stored on the row.
                                            recordCdna.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        }

                                        // The row is marked Modified for a later save.
                                        DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most one search per amended note row.
                                    break;

                                // This type carries a single number, ETIN, with its own flag and
                                // name columns.
                                case "DBSupEcoSec9Of5Detail":
                                    // This row class carries one number, ETIN, with its own flag
                                    // and name columns.
                                    var recordSupEcoSec9Of5Detail = RowItem as EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail;

                                    // Null or empty ETIN skips the row.
                                    if (!String.IsNullOrEmpty(recordSupEcoSec9Of5Detail.ETIN))
                                    {
                                        // This default response is overwritten by the search
                                        // result.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // ETIN is upper-cased and trimmed for the search.
                                        TPSearch.SearchGSTIN = recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim();
                                        // The only lookup this row can cost.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // IsSuccess decides the outcome.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 on ETINValidationFlag marks a verified ETIN.
                                            recordSupEcoSec9Of5Detail.ETINValidationFlag = 1;
                                            // ETINTradeName gets the trade name, or the legal name
                                            // when the trade name is empty.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoSec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoSec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim());
                                            // An ETIN is filed in the master list as "Customer"
                                            // like every other number.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created when none exists for this
                                                // taxpayer.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Tied to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in the lookup's normalised form.
                                                NewGSTIN.GSTIN = recordSupEcoSec9Of5Detail.ETIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // The fixed category applies to ETINs as well.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged in the master-list context.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is confirmed.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced by the result or "".
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Forcing Modified makes the update get written.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the row is marked.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The outcome text is set first here; the flag and "V"
                                            // follow.
                                            recordSupEcoSec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed ETIN.
                                            recordSupEcoSec9Of5Detail.ETINValidationFlag = 2;
                                            // "V" is set on the row.
                                            recordSupEcoSec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked Modified for a later save.
                                        DatabaseContext.Entry(recordSupEcoSec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most one search per row of this type.
                                    break;

                                // Same single ETIN field as DBSupEcoSec9Of5Detail.
                                case "DBSupEcoSec52Detail":
                                    // This row class has the same single ETIN layout as
                                    // DBSupEcoSec9Of5Detail.
                                    var recordSupEcoSec52Detail = RowItem as EvviTo.Core.Gstr1.DBSupEcoSec52Detail;

                                    // Null or empty ETIN means no search.
                                    if (!String.IsNullOrEmpty(recordSupEcoSec52Detail.ETIN))
                                    {
                                        // This default response is replaced by the awaited result.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordSupEcoSec52Detail.ETIN.ToUpper().Trim();
                                        // The single lookup for this row.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome picks flag 1 or flag 2.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified ETIN.
                                            recordSupEcoSec52Detail.ETINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoSec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoSec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec52Detail.ETIN.ToUpper().Trim());
                                            // The usual add-or-refresh rule, scoped to TaxPayerID.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry is created when no match is found.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordSupEcoSec52Detail.ETIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The failure text is stored on the row.
                                            recordSupEcoSec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed ETIN.
                                            recordSupEcoSec52Detail.ETINValidationFlag = 2;
                                            // The row gets "V".
                                            recordSupEcoSec52Detail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked Modified for a later save.
                                        DatabaseContext.Entry(recordSupEcoSec52Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most one search per row of this type.
                                    break;

                                // The amendment carries two numbers, ETIN and OrginalEtin, each
                                // with its own flag and name. Both can cost a search.
                                case "DBSupEcoASec9Of5Detail":
                                    // This amended row carries ETIN and OrginalEtin, so up to two
                                    // searches can run for one row.
                                    var recordSupEcoASec9Of5Detail = RowItem as EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail;

                                    // ETIN is searched first; OrginalEtin follows whatever the
                                    // outcome.
                                    if (!String.IsNullOrEmpty(recordSupEcoASec9Of5Detail.ETIN))
                                    {
                                        // The response is reset before the ETIN search.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // ETIN is normalised for the search key.
                                        TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim();
                                        // The ETIN lookup must finish before OrginalEtin is
                                        // assigned to the shared search object.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the ETIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified ETIN.
                                            recordSupEcoASec9Of5Detail.ETINValidationFlag = 1;
                                            // ETINTradeName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the ETIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordSupEcoASec9Of5Detail.ETIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the OrginalEtin search begins.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The ETIN failure text; an OrginalEtin failure below
                                            // would replace it.
                                            recordSupEcoASec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed ETIN.
                                            recordSupEcoASec9Of5Detail.ETINValidationFlag = 2;
                                            // The row gets "V".
                                            recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked before the OrginalEtin search, so the
                                        // ETIN outcome is already tracked if that second search
                                        // throws.
                                        DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // OrginalEtin is searched independently of ETIN. A failure
                                    // here overwrites ErrorMessage from an ETIN failure.
                                    if (!String.IsNullOrEmpty(recordSupEcoASec9Of5Detail.OrginalEtin))
                                    {
                                        // The response is reset for the second number.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // OrginalEtin is normalised for the search key.
                                        TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim();
                                        // The second sequential lookup for this row.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the OrginalEtin columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // The result goes to the OrginalEtin columns, leaving
                                            // the ETIN flag and name as set above.
                                            recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 1;
                                            // OrginalEtinTradeName follows the trade-then-legal
                                            // rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec9Of5Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec9Of5Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim());
                                            // The same add-or-refresh choice as for ETIN. When
                                            // both fields hold the same number, this finds the
                                            // entry the ETIN pass saved.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the original number.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This failure text replaces any ETIN message on the
                                            // row.
                                            recordSupEcoASec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed OrginalEtin; the ETIN flag
                                            // keeps its own value.
                                            recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 2;
                                            // The row gets "V".
                                            recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        // The second mark covers rows where only OrginalEtin was
                                        // filled.
                                        DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most two searches for this row type.
                                    break;

                                // The same two-number layout as DBSupEcoASec9Of5Detail: ETIN, then
                                // OrginalEtin.
                                case "DBSupEcoASec52Detail":
                                    // This class has the two-number layout of
                                    // DBSupEcoASec9Of5Detail: ETIN, then OrginalEtin.
                                    var recordSupEcoASec52Detail = RowItem as EvviTo.Core.Gstr1.DBSupEcoASec52Detail;
                                    // Null or empty ETIN skips to the OrginalEtin check.
                                    if (!String.IsNullOrEmpty(recordSupEcoASec52Detail.ETIN))
                                    {
                                        // The response is reset before the ETIN search.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordSupEcoASec52Detail.ETIN.ToUpper().Trim();
                                        // This await must complete before OrginalEtin reuses
                                        // TPSearch.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the ETIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified ETIN.
                                            recordSupEcoASec52Detail.ETINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.ETIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the ETIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordSupEcoASec52Detail.ETIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the second number.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A later OrginalEtin failure would replace this text.
                                            recordSupEcoASec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed ETIN.
                                            recordSupEcoASec52Detail.ETINValidationFlag = 2;
                                            // The row gets "V".
                                            recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                        }

                                        // Marking the row here keeps the ETIN result tracked even
                                        // if the next search throws.
                                        DatabaseContext.Entry(recordSupEcoASec52Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // OrginalEtin is searched even when ETIN failed or was empty.
                                    if (!String.IsNullOrEmpty(recordSupEcoASec52Detail.OrginalEtin))
                                    {
                                        // The response is reset for OrginalEtin.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim();
                                        // The second sequential lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the OrginalEtin columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified original number.
                                            recordSupEcoASec52Detail.OrginalEtinValidationFlag = 1;
                                            // The name column follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec52Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec52Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim());
                                            // An entry saved by the ETIN pass for the same number
                                            // is found and refreshed here.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the original number.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordSupEcoASec52Detail.OrginalEtin.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This text replaces any ETIN failure message.
                                            recordSupEcoASec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed original number.
                                            recordSupEcoASec52Detail.OrginalEtinValidationFlag = 2;
                                            // The row gets "V".
                                            recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked Modified again for the second number.
                                        DatabaseContext.Entry(recordSupEcoASec52Detail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most two searches for this row type.
                                    break;

                                // E-commerce B2B rows carry two numbers, RTIN and STIN, each with
                                // its own flag and name.
                                case "DBEcomB2bDetail":
                                    // The e-commerce B2B row carries RTIN and STIN, searched in
                                    // that order.
                                    var recordEcomB2bDetail = RowItem as EvviTo.Core.Gstr1.DBEcomB2bDetail;
                                    // RTIN is searched first.
                                    if (!String.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                    {
                                        // The response is reset before the RTIN search.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // RTIN is normalised for the search key.
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();
                                        // The RTIN lookup must finish before STIN is assigned to
                                        // TPSearch.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the RTIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified RTIN.
                                            recordEcomB2bDetail.RTINValidationFlag = 1;
                                            // RTINTradeName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2bDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2bDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the RTIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before STIN is searched.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // An STIN failure below would replace this text.
                                            recordEcomB2bDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed RTIN.
                                            recordEcomB2bDetail.RTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomB2bDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is tracked with the RTIN result before the STIN
                                        // search starts.
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // STIN follows independently; a failure here replaces any RTIN
                                    // failure message on the row.
                                    if (!String.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                    {
                                        // The response is reset for STIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // STIN is normalised for the search key.
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();
                                        // The second sequential lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the STIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified STIN; RTINValidationFlag
                                            // is unaffected.
                                            recordEcomB2bDetail.STINValidationFlag = 1;
                                            // STINTradeName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2bDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2bDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                            // When RTIN and STIN are the same number, the RTIN
                                            // pass's entry is found and refreshed.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the STIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This failure text replaces any RTIN message.
                                            recordEcomB2bDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed STIN.
                                            recordEcomB2bDetail.STINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomB2bDetail.ctlUploadFlag = "V";
                                        }

                                        // The second mark covers rows where only STIN was filled.
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most two searches for this row type.
                                    break;

                                // E-commerce B2C rows carry only STIN.
                                case "DBEcomB2cDetail":
                                    // The e-commerce B2C row has only STIN.
                                    var recordEcomB2cDetail = RowItem as EvviTo.Core.Gstr1.DBEcomB2cDetail;
                                    // Null or empty STIN means no search for this row.
                                    if (!String.IsNullOrEmpty(recordEcomB2cDetail.STIN))
                                    {
                                        // This default response is replaced before use.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomB2cDetail.STIN.ToUpper().Trim();
                                        // The row's only lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome picks the flag.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified STIN.
                                            recordEcomB2cDetail.STINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2cDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2cDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2cDetail.STIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the STIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordEcomB2cDetail.STIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The failure text is stored on the row.
                                            recordEcomB2cDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed STIN.
                                            recordEcomB2cDetail.STINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomB2cDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked Modified for a later save on
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordEcomB2cDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // One search at most per row of this type.
                                    break;

                                // This type carries only RTIN.
                                case "DBEcomUrpToBDetail":
                                    // This row class carries a single RTIN.
                                    var recordEcomUrpToBDetail = RowItem as EvviTo.Core.Gstr1.DBEcomUrpToBDetail;
                                    // Null or empty RTIN skips the row.
                                    if (!String.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                    {
                                        // This default response is replaced before use.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();
                                        // The row's only lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome picks the flag.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified RTIN.
                                            recordEcomUrpToBDetail.RTINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the RTIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The failure text is stored on the row.
                                            recordEcomUrpToBDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed RTIN.
                                            recordEcomUrpToBDetail.RTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomUrpToBDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked for a later save; it is not written
                                        // here.
                                        DatabaseContext.Entry(recordEcomUrpToBDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // One search at most per row of this type.
                                    break;

                                // The amended e-commerce B2B rows carry RTIN then STIN, as in
                                // DBEcomB2bDetail.
                                case "DBEcomB2baDetail":
                                    // The amended e-commerce B2B row handles RTIN, then STIN, like
                                    // DBEcomB2bDetail.
                                    var recordDBEcomB2baDetail = RowItem as EvviTo.Core.Gstr1.DBEcomB2baDetail;
                                    // RTIN is searched first; STIN follows regardless of the
                                    // outcome.
                                    if (!String.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                    {
                                        // The response is reset for RTIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();
                                        // This must finish before STIN reuses TPSearch.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the RTIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified RTIN.
                                            recordDBEcomB2baDetail.RTINValidationFlag = 1;
                                            // The name column follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordDBEcomB2baDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordDBEcomB2baDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the RTIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before STIN.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A later STIN failure replaces this text.
                                            recordDBEcomB2baDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed RTIN.
                                            recordDBEcomB2baDetail.RTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is tracked before the STIN search, so the RTIN
                                        // outcome survives an exception there.
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // STIN is looked up independently, and its failure message
                                    // replaces any from RTIN.
                                    if (!String.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                    {
                                        // The response is reset for STIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();
                                        // The second sequential lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the STIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified STIN.
                                            recordDBEcomB2baDetail.STINValidationFlag = 1;
                                            // The name column follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordDBEcomB2baDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordDBEcomB2baDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                            // An entry for the same number saved by the RTIN pass
                                            // is refreshed here.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the STIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This text replaces any RTIN message.
                                            recordDBEcomB2baDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed STIN.
                                            recordDBEcomB2baDetail.STINValidationFlag = 2;
                                            // The row gets "V".
                                            recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                        }

                                        // The second mark covers rows where only STIN was filled.
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // Up to two searches per row of this type.
                                    break;

                                // This type carries STIN and OriginalSTIN.
                                case "DBEcomB2caDetail":
                                    // The amended e-commerce B2C row searches STIN, then
                                    // OriginalSTIN.
                                    var recordEcomB2caDetail = RowItem as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                                    // STIN is searched first; OriginalSTIN follows regardless of
                                    // the outcome.
                                    if (!String.IsNullOrEmpty(recordEcomB2caDetail.STIN))
                                    {
                                        // The response is reset for STIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomB2caDetail.STIN.ToUpper().Trim();
                                        // This must finish before OriginalSTIN reuses TPSearch.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the STIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified STIN.
                                            recordEcomB2caDetail.STINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2caDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2caDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.STIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the STIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordEcomB2caDetail.STIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the original number is searched.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // An OriginalSTIN failure replaces this text.
                                            recordEcomB2caDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed STIN.
                                            recordEcomB2caDetail.STINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomB2caDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is tracked with the STIN result before the next
                                        // search.
                                        DatabaseContext.Entry(recordEcomB2caDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // OriginalSTIN is searched independently and has its own flag
                                    // column.
                                    if (!String.IsNullOrEmpty(recordEcomB2caDetail.OriginalSTIN))
                                    {
                                        // The response is reset for OriginalSTIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim();
                                        // The second sequential lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the OriginalSTIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // The OriginalSTIN outcome is kept apart from
                                            // STINValidationFlag.
                                            recordEcomB2caDetail.OriginalSTINValidationFlag = 1;
                                            // OriginalSTINTradeName follows the trade-then-legal
                                            // rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2caDetail.OriginalSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2caDetail.OriginalSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim());
                                            // When STIN and OriginalSTIN match, the entry from the
                                            // STIN pass is refreshed.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the original number.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordEcomB2caDetail.OriginalSTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This text replaces any STIN message.
                                            recordEcomB2caDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed original number.
                                            recordEcomB2caDetail.OriginalSTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomB2caDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is marked Modified again for the second number.
                                        DatabaseContext.Entry(recordEcomB2caDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most two searches for this row type.
                                    break;

                                // This type carries RTIN and OriginalRTIN, each with its own flag
                                // and name.
                                case "DBEcomUrpToBaDetail":
                                    // This amended row searches RTIN, then OriginalRTIN.
                                    var recordEcomUrpToBaDetail = RowItem as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                                    // RTIN is searched first; OriginalRTIN follows regardless of
                                    // the outcome.
                                    if (!String.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                    {
                                        // The response is reset for RTIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();
                                        // This must finish before OriginalRTIN reuses TPSearch.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the RTIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // Flag 1 marks the verified RTIN.
                                            recordEcomUrpToBaDetail.RTINValidationFlag = 1;
                                            // The grid name follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBaDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBaDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                            // Add when missing, refresh when present.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the RTIN.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to the current taxpayer.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored in normalised form.
                                                NewGSTIN.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is replaced.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved before the original number.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // An OriginalRTIN failure replaces this text.
                                            recordEcomUrpToBaDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed RTIN.
                                            recordEcomUrpToBaDetail.RTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                        }

                                        // The row is tracked with the RTIN result before the next
                                        // search.
                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // OriginalRTIN is searched independently; its failure replaces
                                    // any RTIN message.
                                    if (!String.IsNullOrEmpty(recordEcomUrpToBaDetail.OriginalRTIN))
                                    {
                                        // The response is reset for OriginalRTIN.
                                        getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                        // The search key is normalised.
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim();
                                        // The second sequential lookup.
                                        getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                        // The outcome affects only the OriginalRTIN columns.
                                        if (getnamefromGSTINResp.IsSuccess)
                                        {
                                            // The result goes to the OriginalRTIN columns, leaving
                                            // the RTIN ones as set.
                                            recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 1;
                                            // OriginalRTINTradeName follows the trade-then-legal
                                            // rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBaDetail.OriginalRTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBaDetail.OriginalRTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                            // Check if the entry for GSTIN is already available in the GSTIN Data
                                            var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim());
                                            // An entry saved by the RTIN pass for the same number
                                            // is refreshed here.
                                            if (ExistingGSTINEntry == null)
                                            {
                                                // A new entry for the original number.
                                                GSTINMasterList NewGSTIN = new GSTINMasterList();
                                                // Scoped to TaxPayerID.
                                                NewGSTIN.TPClientId = this.TaxPayerID;
                                                // Stored trimmed and upper-cased.
                                                NewGSTIN.GSTIN = recordEcomUrpToBaDetail.OriginalRTIN.Trim().ToUpper();
                                                // Verified on creation.
                                                NewGSTIN.IsVerified = "Y";
                                                // Fixed category.
                                                NewGSTIN.Category = "Customer";
                                                // Check if the Legal Name is available
                                                NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the trade-then-legal rule.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Staged.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                                // Saved at once.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The existing entry is marked verified.
                                                ExistingGSTINEntry.IsVerified = "Y";
                                                // The legal name is overwritten.
                                                ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                                // The trade name is refreshed.
                                                if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                                // Modified makes EF write the update.
                                                SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                                // Saved immediately.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This text replaces any RTIN message.
                                            recordEcomUrpToBaDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                            // Flag 2 marks the failed original number.
                                            recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 2;
                                            // The row gets "V".
                                            recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                        }

                                        // The second mark covers rows where only OriginalRTIN was
                                        // filled.
                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                        // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                        await Task.Delay(10);
                                    }
                                    // At most two searches for this row type.
                                    break;

                                // Rows of any other type are skipped without a message but still
                                // count toward the demo limit.
                                default:
                                    // unexpected item
                                    break;
                            }
                            // The increment sits after the switch, so every visited row counts. A
                            // demo user whose first selected row has no number gets no lookup at
                            // all.
                            i++;
                        }
                        // Returning here keeps a cell selection from also running through the
                        // SelectedItems loop below. Cell mode and row mode each process the
                        // selection exactly once.
                        return;
                    }

                    // Count() and the indexer re-read SelectedItems on every pass. The selection
                    // must not change while the awaits below give the UI thread back, or rows can
                    // be skipped or visited twice. The cast requires SelectedItems to be an
                    // ObservableCollection<object>; any other type throws and is logged by the
                    // catch below.
                    for (int i = 0; i < sfGrid.SelectedItems.Count(); i++)
                    {
                        // For Demo Only 1 row
                        if (i == 1 && blnDemoVersion)
                            break;

                        // Dispatch by simple type name, as in cell mode. Each row is searched
                        // once, in selection order.
                        switch (sfGrid.SelectedItems[i].GetType().Name)
                        {
                            // Row-mode B2BInv: CTIN then EcomCTIN, with the same rules as the
                            // cell-mode branch.
                            case "B2BInv":
                                // The row is read from SelectedItems by index, so the selection
                                // must not have shifted during earlier awaits.
                                var recordB2b = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2BInv;
                                // Only null or empty skips the search; a value of spaces is
                                // searched as "".
                                if (!String.IsNullOrEmpty(recordB2b.CTIN))
                                {
                                    // This default response is replaced by the result of the
                                    // search just below.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // Example: a CTIN typed as " ab12c " is searched as "AB12C".
                                    TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();
                                    // The await yields the UI thread between searches; the shared
                                    // search object is reused for the next number.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // IsSuccess alone decides; a null RespObj on success still
                                    // sets flag 1.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified CTIN.
                                        recordB2b.CtinValidationFlag = 1;
                                        // The grid name is the trade name when non-empty,
                                        // otherwise the legal name, and "" when RespObj is null.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2b.CTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2b.CTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                        // The master lookup is scoped to TaxPayerID and ignores
                                        // case and spaces on both sides. Only the first duplicate
                                        // is updated.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // Created only when no entry for this taxpayer
                                            // matches.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in the lookup's normalised form.
                                            NewGSTIN.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged in the master-list context.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // This is saved at once and survives a later exception
                                            // even if the row is never saved.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is confirmed again.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced, possibly by "".
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Setting Modified writes every column of the entry on
                                            // save.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before EcomCTIN is searched.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // An EcomCTIN failure below would replace this text.
                                        recordB2b.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed CTIN; CTINTradeName keeps its
                                        // earlier value.
                                        recordB2b.CtinValidationFlag = 2;
                                        // "V" stays on the row after a later success, because
                                        // nothing here clears it.
                                        recordB2b.ctlUploadFlag = "V";
                                    }

                                    // This only marks the row in DatabaseContext; no save happens
                                    // in this handler.
                                    DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // EcomCTIN is searched whatever happened with CTIN.
                                if (!String.IsNullOrEmpty(recordB2b.EcomCTIN))
                                {
                                    // The response is reset for the second number.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2b.EcomCTIN.ToUpper().Trim();
                                    // The second sequential lookup on the shared search object.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the Ecom columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified e-commerce number, independent
                                        // of the CTIN flag.
                                        recordB2b.EcomCTINValidationFlag = 1;

                                        // Check for Trade Name First
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2b.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2b.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.EcomCTIN.ToUpper().Trim());

                                        // Add when missing, refresh when present; a CTIN entry for
                                        // the same number is found here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordB2b.EcomCTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed e-commerce number.
                                        recordB2b.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2b.ctlUploadFlag = "V";
                                        // This replaces any CTIN failure text.
                                        recordB2b.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The second mark covers rows where only EcomCTIN was set.
                                    DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches for a B2BInv row in row mode.
                                break;

                            // Row-mode B2BAInv: CTIN then EcomCTIN.
                            case "B2BAInv":
                                // The row is read by index from SelectedItems, like every row-mode
                                // case.
                                var recordB2ba = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2BAInv;
                                // Null or empty CTIN skips to the EcomCTIN check.
                                if (!String.IsNullOrEmpty(recordB2ba.CTIN))
                                {
                                    // The response is reset for CTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                    // EcomCTIN waits until this search completes.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the CTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified CTIN.
                                        recordB2ba.CtinValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2ba.CTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2ba.CTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                        // The usual add-or-refresh rule for this taxpayer.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the CTIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before EcomCTIN.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed CTIN.
                                        recordB2ba.CtinValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2ba.ctlUploadFlag = "V";
                                        // A later EcomCTIN failure would replace this text.
                                        recordB2ba.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is tracked before the second search.
                                    DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // EcomCTIN is looked up independently of CTIN.
                                if (!String.IsNullOrEmpty(recordB2ba.EcomCTIN))
                                {
                                    // The response is reset for EcomCTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2ba.EcomCTIN.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the Ecom columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified e-commerce number.
                                        recordB2ba.EcomCTINValidationFlag = 1;
                                        // The name column follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2ba.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2ba.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.EcomCTIN.ToUpper().Trim());

                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordB2ba.EcomCTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed e-commerce number.
                                        recordB2ba.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2ba.ctlUploadFlag = "V";
                                        // This replaces any CTIN failure text.
                                        recordB2ba.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The second mark covers rows where only EcomCTIN was set.
                                    DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per B2BAInv row.
                                break;

                            // Row-mode B2CL: only EcomCTIN.
                            case "B2CLInv":
                                // The row is read by index from SelectedItems.
                                var recordB2cl = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2CLInv;
                                // Without an EcomCTIN this row uses no search but still counts
                                // toward the demo limit.
                                if (!String.IsNullOrEmpty(recordB2cl.EcomCTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2cl.EcomCTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified e-commerce number.
                                        recordB2cl.EcomCTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cl.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cl.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim());
                                        if (ExistingGSTINEntry == null || SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim()).Count() == 0)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordB2cl.EcomCTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed number.
                                        recordB2cl.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2cl.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordB2cl.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save on DatabaseContext.
                                    DatabaseContext.Entry(recordB2cl).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per B2CLInv row.
                                break;

                            // Row-mode B2CLA: only EcomCTIN.
                            case "B2CLAInv":
                                // The row is read by index from SelectedItems.
                                var recordB2cla = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2CLAInv;
                                // A null or empty EcomCTIN leaves the row untouched.
                                if (!String.IsNullOrEmpty(recordB2cla.EcomCTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2cla.EcomCTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified number.
                                        recordB2cla.EcomCTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cla.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cla.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cla.EcomCTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            NewGSTIN.GSTIN = recordB2cla.EcomCTIN.Trim().ToString();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed number.
                                        recordB2cla.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2cla.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordB2cla.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordB2cla).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per B2CLAInv row.
                                break;

                            // Row-mode B2CS: only EcomCTIN.
                            case "B2CSInv":
                                // The row is read by index from SelectedItems.
                                var recordB2cs = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2CSInv;
                                // A null or empty EcomCTIN skips the search.
                                if (!String.IsNullOrEmpty(recordB2cs.EcomCTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2cs.EcomCTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified number.
                                        recordB2cs.EcomCTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2cs.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2cs.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cs.EcomCTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordB2cs.EcomCTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed number.
                                        recordB2cs.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2cs.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordB2cs.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordB2cs).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per B2CSInv row.
                                break;

                            // Row-mode B2CSA: only EcomCTIN.
                            case "B2CSAInv":
                                // The row is read by index from SelectedItems.
                                var recordB2csa = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.B2CSAInv;
                                // A null or empty EcomCTIN skips the search.
                                if (!String.IsNullOrEmpty(recordB2csa.EcomCTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordB2csa.EcomCTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified number.
                                        recordB2csa.EcomCTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordB2csa.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordB2csa.EcomCTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2csa.EcomCTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the e-commerce number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordB2csa.EcomCTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed number.
                                        recordB2csa.EcomCTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordB2csa.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordB2csa.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordB2csa).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per B2CSAInv row.
                                break;

                            // Row-mode credit/debit note rows: only CGSTIN.
                            case "CreditDebitRegistredDealer":
                                // The row is read by index from SelectedItems.
                                var recordCdn = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.CreditDebitRegistredDealer;
                                // Null or empty CGSTIN means no search.
                                if (!String.IsNullOrEmpty(recordCdn.CGSTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // CGSTIN is normalised for the search key.
                                    TPSearch.SearchGSTIN = recordCdn.CGSTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified counterparty.
                                        recordCdn.CGSTINValidationFlag = 1;
                                        // CGSTINTradeName follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordCdn.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordCdn.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CGSTIN.ToUpper().Trim());
                                        // A CGSTIN already stored from another row type is
                                        // refreshed rather than added again.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the counterparty.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordCdn.CGSTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed CGSTIN.
                                        recordCdn.CGSTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordCdn.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordCdn.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per note row.
                                break;

                            // Row-mode amendment of credit/debit notes: only CGSTIN.
                            case "CreditDebitRegistredDealerAmendment":
                                // The row is read by index from SelectedItems.
                                var recordCdna = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment;
                                // Null or empty CGSTIN skips the row.
                                if (!String.IsNullOrEmpty(recordCdna.CGSTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordCdna.CGSTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified CGSTIN.
                                        recordCdna.CGSTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordCdna.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordCdna.CGSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CGSTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the counterparty.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordCdna.CGSTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // Flag 2 marks the failed CGSTIN.
                                        recordCdna.CGSTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordCdna.ctlUploadFlag = "V";
                                        // The failure text is stored on the row.
                                        recordCdna.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per amended note row.
                                break;

                            // Row-mode DBSupEcoSec9Of5Detail: only ETIN.
                            case "DBSupEcoSec9Of5Detail":
                                // The row is read by index from SelectedItems.
                                var recordSupEcoSec9Of5Detail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail;

                                // Null or empty ETIN skips the row.
                                if (!String.IsNullOrEmpty(recordSupEcoSec9Of5Detail.ETIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // ETIN is normalised for the search key.
                                    TPSearch.SearchGSTIN = recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified ETIN.
                                        recordSupEcoSec9Of5Detail.ETINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoSec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoSec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the ETIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordSupEcoSec9Of5Detail.ETIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text is stored on the row.
                                        recordSupEcoSec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed ETIN.
                                        recordSupEcoSec9Of5Detail.ETINValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoSec9Of5Detail.ctlUploadFlag = "V";
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordSupEcoSec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per row of this type.
                                break;

                            // Row-mode DBSupEcoSec52Detail: only ETIN.
                            case "DBSupEcoSec52Detail":
                                // The row is read by index from SelectedItems.
                                var recordSupEcoSec52Detail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBSupEcoSec52Detail;

                                // Null or empty ETIN skips the row.
                                if (!String.IsNullOrEmpty(recordSupEcoSec52Detail.ETIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordSupEcoSec52Detail.ETIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified ETIN.
                                        recordSupEcoSec52Detail.ETINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoSec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoSec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec52Detail.ETIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the ETIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordSupEcoSec52Detail.ETIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text is stored on the row.
                                        recordSupEcoSec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed ETIN.
                                        recordSupEcoSec52Detail.ETINValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoSec52Detail.ctlUploadFlag = "V";
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordSupEcoSec52Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per row of this type.
                                break;

                            // Row-mode amendment: ETIN, then OrginalEtin, each with its own flag.
                            case "DBSupEcoASec9Of5Detail":
                                // The row is read by index from SelectedItems.
                                var recordSupEcoASec9Of5Detail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail;

                                // ETIN goes first; OrginalEtin is checked afterwards whatever the
                                // outcome.
                                if (!String.IsNullOrEmpty(recordSupEcoASec9Of5Detail.ETIN))
                                {
                                    // The response is reset for ETIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim();
                                    // This must finish before OrginalEtin reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the ETIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified ETIN.
                                        recordSupEcoASec9Of5Detail.ETINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec9Of5Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the ETIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordSupEcoASec9Of5Detail.ETIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before the original number.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later OrginalEtin failure replaces this text.
                                        recordSupEcoASec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed ETIN.
                                        recordSupEcoASec9Of5Detail.ETINValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the second search, so the ETIN
                                    // outcome survives an exception there.
                                    DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // OrginalEtin is searched even when ETIN failed; its failure
                                // message replaces ETIN's.
                                if (!String.IsNullOrEmpty(recordSupEcoASec9Of5Detail.OrginalEtin))
                                {
                                    // The response is reset for OrginalEtin.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the OrginalEtin columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified original number.
                                        recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 1;
                                        // The name column follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec9Of5Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec9Of5Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim());
                                        // An entry saved by the ETIN pass for the same number is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the original number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text is stored on the row.
                                        recordSupEcoASec9Of5Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed original number.
                                        recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only OrginalEtin was
                                    // filled.
                                    DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type.
                                break;

                            // Row-mode DBSupEcoASec52Detail: ETIN, then OrginalEtin.
                            case "DBSupEcoASec52Detail":
                                // The row is read by index from SelectedItems.
                                var recordSupEcoASec52Detail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBSupEcoASec52Detail;
                                // ETIN goes first; a null or empty value skips straight to
                                // OrginalEtin.
                                if (!String.IsNullOrEmpty(recordSupEcoASec52Detail.ETIN))
                                {
                                    // The response is reset for ETIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordSupEcoASec52Detail.ETIN.ToUpper().Trim();
                                    // This must finish before OrginalEtin reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the ETIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified ETIN.
                                        recordSupEcoASec52Detail.ETINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec52Detail.ETINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.ETIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the ETIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordSupEcoASec52Detail.ETIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before the original number.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later OrginalEtin failure replaces this text.
                                        recordSupEcoASec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed ETIN.
                                        recordSupEcoASec52Detail.ETINValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the second search.
                                    DatabaseContext.Entry(recordSupEcoASec52Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // OrginalEtin is looked up independently of the ETIN result.
                                if (!String.IsNullOrEmpty(recordSupEcoASec52Detail.OrginalEtin))
                                {
                                    // The response is reset for OrginalEtin.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the OrginalEtin columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified original number.
                                        recordSupEcoASec52Detail.OrginalEtinValidationFlag = 1;
                                        // The name column follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordSupEcoASec52Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordSupEcoASec52Detail.OrginalEtinTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim());
                                        // An entry for the same number saved by the ETIN pass is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the original number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordSupEcoASec52Detail.OrginalEtin.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // This text replaces any ETIN message.
                                        recordSupEcoASec52Detail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed original number.
                                        recordSupEcoASec52Detail.OrginalEtinValidationFlag = 2;
                                        // The row gets "V".
                                        recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only OrginalEtin was
                                    // filled.
                                    DatabaseContext.Entry(recordSupEcoASec52Detail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type.
                                break;

                            // Row-mode DBEcomB2bDetail: RTIN, then STIN.
                            case "DBEcomB2bDetail":
                                // The row is read by index from SelectedItems.
                                var recordEcomB2bDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomB2bDetail;
                                // RTIN goes first; STIN follows whatever the outcome.
                                if (!String.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                {
                                    // The response is reset for RTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();
                                    // This must finish before STIN reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the RTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified RTIN.
                                        recordEcomB2bDetail.RTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2bDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2bDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the RTIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before STIN.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later STIN failure replaces this text.
                                        recordEcomB2bDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed RTIN.
                                        recordEcomB2bDetail.RTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomB2bDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the STIN search.
                                    DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // STIN is searched whatever happened with RTIN.
                                if (!String.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                {
                                    // The response is reset for STIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the STIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified STIN.
                                        recordEcomB2bDetail.STINValidationFlag = 1;
                                        // The name column follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2bDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2bDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                        // An entry for the same number saved by the RTIN pass is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the STIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // This text replaces any RTIN message.
                                        recordEcomB2bDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed STIN.
                                        recordEcomB2bDetail.STINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomB2bDetail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only STIN was filled.
                                    DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type.
                                break;

                            // Row-mode DBEcomB2cDetail: only STIN.
                            case "DBEcomB2cDetail":
                                // The row is read by index from SelectedItems.
                                var recordEcomB2cDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomB2cDetail;
                                // Null or empty STIN means no search.
                                if (!String.IsNullOrEmpty(recordEcomB2cDetail.STIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomB2cDetail.STIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified STIN.
                                        recordEcomB2cDetail.STINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2cDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2cDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2cDetail.STIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the STIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordEcomB2cDetail.STIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text is stored on the row.
                                        recordEcomB2cDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed STIN.
                                        recordEcomB2cDetail.STINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomB2cDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordEcomB2cDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per row of this type.
                                break;

                            // Row-mode DBEcomUrpToBDetail: only RTIN.
                            case "DBEcomUrpToBDetail":
                                // The row is read by index from SelectedItems.
                                var recordEcomUrpToBDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomUrpToBDetail;
                                // Null or empty RTIN skips the row.
                                if (!String.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                {
                                    // This default response is replaced before use.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();
                                    // The row's only lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome picks the flag.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified RTIN.
                                        recordEcomUrpToBDetail.RTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the RTIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // The failure text is stored on the row.
                                        recordEcomUrpToBDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed RTIN.
                                        recordEcomUrpToBDetail.RTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomUrpToBDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is marked for a later save.
                                    DatabaseContext.Entry(recordEcomUrpToBDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most one search per row of this type.
                                break;

                            // Row-mode DBEcomB2baDetail: RTIN, then STIN.
                            case "DBEcomB2baDetail":
                                // The row is read by index from SelectedItems.
                                var recordDBEcomB2baDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomB2baDetail;
                                // RTIN goes first; STIN follows whatever the outcome.
                                if (!String.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                {
                                    // The response is reset for RTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();
                                    // This must finish before STIN reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the RTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified RTIN.
                                        recordDBEcomB2baDetail.RTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordDBEcomB2baDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordDBEcomB2baDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the RTIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before STIN.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later STIN failure replaces this text.
                                        recordDBEcomB2baDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed RTIN.
                                        recordDBEcomB2baDetail.RTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the STIN search.
                                    DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // STIN is looked up independently of RTIN.
                                if (!String.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                {
                                    // The response is reset for STIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the STIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified STIN.
                                        recordDBEcomB2baDetail.STINValidationFlag = 1;
                                        // The name column follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordDBEcomB2baDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordDBEcomB2baDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                        // An entry for the same number saved by the RTIN pass is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the STIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // This text replaces any RTIN message.
                                        recordDBEcomB2baDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed STIN.
                                        recordDBEcomB2baDetail.STINValidationFlag = 2;
                                        // The row gets "V".
                                        recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only STIN was filled.
                                    DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type.
                                break;

                            // Row-mode DBEcomB2caDetail: STIN, then OriginalSTIN.
                            case "DBEcomB2caDetail":
                                // The row is read by index from SelectedItems.
                                var recordEcomB2caDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                                // STIN goes first; OriginalSTIN follows whatever the outcome.
                                if (!String.IsNullOrEmpty(recordEcomB2caDetail.STIN))
                                {
                                    // The response is reset for STIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomB2caDetail.STIN.ToUpper().Trim();
                                    // This must finish before OriginalSTIN reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the STIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified STIN.
                                        recordEcomB2caDetail.STINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2caDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2caDetail.STINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.STIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the STIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordEcomB2caDetail.STIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before the original number.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later OriginalSTIN failure replaces this text.
                                        recordEcomB2caDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed STIN.
                                        recordEcomB2caDetail.STINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomB2caDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the second search.
                                    DatabaseContext.Entry(recordEcomB2caDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // OriginalSTIN is searched even when STIN failed or was empty.
                                if (!String.IsNullOrEmpty(recordEcomB2caDetail.OriginalSTIN))
                                {
                                    // The response is reset for OriginalSTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the OriginalSTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // The OriginalSTIN outcome has its own flag, separate from
                                        // STINValidationFlag.
                                        recordEcomB2caDetail.OriginalSTINValidationFlag = 1;
                                        // OriginalSTINTradeName follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomB2caDetail.OriginalSTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomB2caDetail.OriginalSTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim());
                                        // An entry saved by the STIN pass for the same number is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the original number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordEcomB2caDetail.OriginalSTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // This text replaces any STIN message.
                                        recordEcomB2caDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed original number.
                                        recordEcomB2caDetail.OriginalSTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomB2caDetail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only OriginalSTIN was
                                    // filled.
                                    DatabaseContext.Entry(recordEcomB2caDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type.
                                break;

                            // Row-mode DBEcomUrpToBaDetail: RTIN, then OriginalRTIN.
                            case "DBEcomUrpToBaDetail":
                                // The row is read by index from SelectedItems.
                                var recordEcomUrpToBaDetail = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                                // RTIN goes first; OriginalRTIN follows whatever the outcome.
                                if (!String.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                {
                                    // The response is reset for RTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();
                                    // This must finish before OriginalRTIN reuses TPSearch.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the RTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified RTIN.
                                        recordEcomUrpToBaDetail.RTINValidationFlag = 1;
                                        // The grid name follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBaDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBaDetail.RTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                        // Add when missing, refresh when present.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the RTIN.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to the current taxpayer.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored in normalised form.
                                            NewGSTIN.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is replaced.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved before the original number.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // A later OriginalRTIN failure replaces this text.
                                        recordEcomUrpToBaDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed RTIN.
                                        recordEcomUrpToBaDetail.RTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                    }

                                    // The row is tracked before the second search.
                                    DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // OriginalRTIN is searched independently; its failure replaces any
                                // RTIN message.
                                if (!String.IsNullOrEmpty(recordEcomUrpToBaDetail.OriginalRTIN))
                                {
                                    // The response is reset for OriginalRTIN.
                                    getnamefromGSTINResp = new TxnRespWithObj<SearchTaxPayer>();
                                    // The search key is normalised.
                                    TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim();
                                    // The second sequential lookup.
                                    getnamefromGSTINResp = await TPSearch.SearchTaxPayer();
                                    // The outcome affects only the OriginalRTIN columns.
                                    if (getnamefromGSTINResp.IsSuccess)
                                    {
                                        // Flag 1 marks the verified original number;
                                        // RTINValidationFlag is left as set.
                                        recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 1;
                                        // OriginalRTINTradeName follows the trade-then-legal rule.
                                        if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { recordEcomUrpToBaDetail.OriginalRTINTradeName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { recordEcomUrpToBaDetail.OriginalRTINTradeName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }

                                        // Check if the entry for GSTIN is already available in the GSTIN Data
                                        var ExistingGSTINEntry = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim());
                                        // An entry for the same number saved by the RTIN pass is
                                        // refreshed here.
                                        if (ExistingGSTINEntry == null)
                                        {
                                            // A new entry for the original number.
                                            GSTINMasterList NewGSTIN = new GSTINMasterList();
                                            // Scoped to TaxPayerID.
                                            NewGSTIN.TPClientId = this.TaxPayerID;
                                            // Stored trimmed and upper-cased.
                                            NewGSTIN.GSTIN = recordEcomUrpToBaDetail.OriginalRTIN.Trim().ToUpper();
                                            // Verified on creation.
                                            NewGSTIN.IsVerified = "Y";
                                            // Fixed category.
                                            NewGSTIN.Category = "Customer";
                                            // Check if the Legal Name is available
                                            NewGSTIN.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // TraderName follows the trade-then-legal rule.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { NewGSTIN.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Staged.
                                            SearchTaxPayerDBContext.dbGSTINMasterList.Add(NewGSTIN);
                                            // Saved at once.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                        else
                                        {
                                            // The existing entry is marked verified.
                                            ExistingGSTINEntry.IsVerified = "Y";
                                            // The legal name is overwritten.
                                            ExistingGSTINEntry.LegalName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? "";
                                            // The trade name is refreshed.
                                            if (!string.IsNullOrEmpty(getnamefromGSTINResp?.RespObj?.TradeName ?? "")) { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.TradeName ?? ""; } else { ExistingGSTINEntry.TraderName = getnamefromGSTINResp?.RespObj?.BusinessLegalName ?? ""; }
                                            // Modified makes EF write the update.
                                            SearchTaxPayerDBContext.Entry(ExistingGSTINEntry).State = System.Data.Entity.EntityState.Modified;
                                            // Saved immediately.
                                            SearchTaxPayerDBContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        // This text replaces any RTIN message.
                                        recordEcomUrpToBaDetail.ErrorMessage = getnamefromGSTINResp.TxnOutcome;
                                        // Flag 2 marks the failed original number.
                                        recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 2;
                                        // The row gets "V".
                                        recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                    }

                                    // The second mark covers rows where only OriginalRTIN was
                                    // filled.
                                    DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                    // Small delay added to ensure The Spinning Ball Cursors in the User Controls
                                    await Task.Delay(10);
                                }
                                // At most two searches per row of this type; after the last
                                // selected row the handler ends without saving DatabaseContext.
                                break;

                            // Unknown row types are skipped silently; the for loop still advances
                            // i, so they count toward the demo limit.
                            default:
                                // unexpected item
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure aborts the remaining rows and is only logged; the user sees no
                // message. Rows already changed stay changed in memory and master entries already
                // saved stay saved, so a partial run is possible.
                Logger.Error(ex);
            }
        }
    }
}
