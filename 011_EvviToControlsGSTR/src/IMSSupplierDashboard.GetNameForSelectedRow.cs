/*
 * Looks up taxpayer names for the records selected in a supplier grid and keeps a per-client GSTIN
 * master list in step with the results. A context-menu click finds the grid through the menu's
 * placement target, checks the licence to choose full or demo mode, and asks the user to confirm.
 * Each selected record is then dispatched by its type name to the one or two GSTIN fields it
 * carries, and every non-empty field is searched in turn through one shared searcher. A successful
 * result writes a name onto the record and adds or updates a master entry that is saved at once,
 * while the record itself is only marked Modified in DatabaseContext.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.IMSSUPModel;
using static EvviTo.Core.SharedModel;
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        #region New GSTN Info Functionality.
        /// <summary>
        /// Every output is a side effect on shared state: names set on the selected record objects,
        /// GSTINMasterList rows saved through SearchTaxPayerDBContext, and Modified marks in
        /// DatabaseContext. e is never read. The order is fixed: build the searcher, settle the
        /// licence mode, ask the user, then walk the selection one record and one field at a time.
        /// At most one lookup is in flight, and each result is handled before the next search
        /// starts.
        /// </summary>
        private async void GetNameFromGSTINForSelectedRow(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler is async void, as a WPF event handler must be. This try covers every
            // await in it, so a failure of the lookup, of the database or of the casts below lands
            // in the catch.
            try
            {
                // The handler expects to be wired to a MenuItem that sits directly inside the
                // grid's ContextMenu. For an item in a submenu, Parent is another MenuItem, the
                // as-cast yields null and the next line throws; the catch logs that.
                ContextMenu dataGridContextMenu = ((MenuItem)sender).Parent as ContextMenu;
                // PlacementTarget is the control the menu was opened on, so one handler can serve
                // every grid that uses this menu. The cast requires that control to be an
                // SfDataGrid.
                SfDataGrid sfGrid = (SfDataGrid)dataGridContextMenu.PlacementTarget;
                // One searcher is reused for every lookup in the run. SearchGSTIN is overwritten
                // before each call, and the calls are awaited one after another, so no two lookups
                // use it at the same time.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                // The searcher gets the same SearchTaxPayerDBContext that the master-list updates
                // below use, so both work through one context and share its tracked entities.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                // GstSession is handed to the searcher once, before the first lookup, and is not
                // set again during the run, so every search below goes through the searcher with
                // this one session setting.
                TPSearch.GstSession = GstSession;
                // Full mode is the default; only the test below switches to demo mode.
                bool blnDemoVersion = false;
                // The result is written back into LicenseVersion, so this call also changes the
                // field that the next test and any other reader of LicenseVersion see.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // Any one of three conditions makes the run a demo: the licence check returned
                // false, LicenseYear is null or empty, or LicenseYear contains "Demo". Contains is
                // case-sensitive here, so a year text holding "demo" in lower case does not count.
                if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    // blnDemoVersion is read only by the record-limit tests in the two selection
                    // branches. It does not change how a lookup, a name or a master entry is
                    // handled, only how many records are reached before the loop stops.
                    blnDemoVersion = true;
                }
                // respTxn is replaced by the result of every lookup. This first instance only
                // gives the variable a value before the loops.
                TxnRespWithObj<SearchTaxPayer> respTxn = new TxnRespWithObj<SearchTaxPayer>();
                // Declining makes no lookup and changes neither the grid rows nor the master list.
                if (MessageBox.Show("Get Name from GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API. It will consume one API for every GSTIN." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine +
                    "Proceed with online validation using API?", "EvviTo - Get Name from GSTIN", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Cell selection and row selection give the selected rows in different forms.
                    // The two branches gather them differently but apply the same per-type
                    // handling, which is written out twice.
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // This returns one entry per selected cell, not per row, so the same row
                        // can appear many times.
                        var gvSelectedRows = sfGrid.GetSelectedCells();
                        // lstSelectedRows is filled once, before any lookup, so it is a snapshot:
                        // changing the grid selection while the run is awaiting does not change
                        // which records this branch handles.
                        List<object> lstSelectedRows = new List<object>();
                        // With no cells selected, nothing is added, TempItems stays empty and the
                        // loop over it never runs. The handler then returns after the prompt with
                        // no lookup and no message.
                        foreach (var item in gvSelectedRows)
                        {
                            // RowData is the record object bound to the row. The names filled in
                            // below are set on that object.
                            lstSelectedRows.Add(item.RowData);
                        }
                        // A cell selection yields one entry per selected cell, so a row with four
                        // selected cells appears four times in lstSelectedRows. Distinct keeps one
                        // of each, so every row is looked up once and the demo limit counts rows,
                        // not cells. Rows are handled in the order their cells were returned.
                        List<object> TempItems = lstSelectedRows.Distinct().ToList();
                        // This counts distinct rows handled so far. It is used only for the demo
                        // limit.
                        int cntRow = 0;
                        // Distinct compares the records with the default equality of each object,
                        // so a record that appears through several cells is handled once, at the
                        // position of its first cell. Example: cells from records A, A, B, A give
                        // TempItems A, B.
                        foreach (object RowItem in TempItems)
                        {
                            // This counts every distinct row, including rows of unlisted types and
                            // rows with no GSTIN. In demo mode such a row, if it comes first, uses
                            // up the one row allowed, and no lookup happens at all.
                            cntRow++;
                            // cntRow is raised before this test, so it equals 2 on the second
                            // distinct row, and a demo run stops after one row. The limit counts
                            // rows, not lookups. One SupB2BInv row with both CTIN and ETIN filled
                            // still makes two lookups under a demo licence.
                            if (cntRow == 2 & blnDemoVersion == true)
                            {
                                //Fields Test on Demo Version
                                break;
                            }
                            // Rows are dispatched by their short type name as a string, not by
                            // type. Rows of any type not listed fall through, because there is no
                            // default case, and are skipped without notice. If one of these
                            // classes were renamed, its rows would be skipped with no compile
                            // error.
                            switch (RowItem.GetType().Name)
                            {
                                // SupB2BInv rows carry two GSTINs, CTIN and ETIN. Each is looked
                                // up on its own and skipped when empty, so a row makes zero, one
                                // or two lookups.
                                case "SupB2BInv":
                                    // The case label already matched the short type name, so this
                                    // cast is expected to yield the record. Were it null, reading
                                    // CTIN below would throw, and the catch would end the run with
                                    // nothing further handled.
                                    var recordB2b = RowItem as SupB2BInv;
                                    // A null or empty CTIN makes no lookup and leaves the row
                                    // untouched, not even marked as modified.
                                    if (!string.IsNullOrEmpty(recordB2b.CTIN))
                                    {
                                        // This instance is overwritten by the awaited result
                                        // before anything reads it. The IsSuccess test below
                                        // therefore always sees this lookup's response and never
                                        // the previous field's.
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        // The GSTIN is uppercased and trimmed before the lookup,
                                        // so case and padding in the row do not change what is
                                        // searched. The row's own CTIN keeps its original form.
                                        TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();
                                        // The await resumes on the UI thread, because WPF supplies
                                        // a dispatcher synchronization context and the call does
                                        // not opt out of it. The record, the grid and both
                                        // contexts are therefore touched only from that thread.
                                        // The rest of this field's block runs only after this one
                                        // lookup has finished.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        // A failed lookup is not reported. The row's trade name
                                        // and the master list keep their old values, and the loop
                                        // moves on to the next field or row.
                                        if (respTxn.IsSuccess)
                                        {
                                            // The trade name is preferred and the legal name is
                                            // the fallback. With TradeName "T" and
                                            // BusinessLegalName "L" the result is "T". With an
                                            // empty TradeName and "L" it is "L". With both empty,
                                            // or a success that carries no RespObj, it is an empty
                                            // string.
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // This branch is reached only with a non-empty
                                                // TradeName, so the fallback never applies here. The
                                                // record receives TradeName exactly as returned,
                                                // with its own case and spacing.
                                                recordB2b.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                // On success this overwrites whatever CTINTradeName
                                                // held before. A result with both names missing, or
                                                // with no RespObj, sets it to an empty string rather
                                                // than keeping the old name. The ?? fallback means
                                                // it is never set to null.
                                                recordB2b.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The match is per client (TaxPayerID) and ignores
                                            // case and surrounding spaces on both sides. A stored
                                            // GSTIN that differs only in case or padding counts as
                                            // the same entry. The same GSTIN under another client
                                            // is neither read nor changed. If several entries
                                            // match, only the first one returned is updated.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                            // If there is no entry for this client and GSTIN, one
                                            // is added. Otherwise the existing entry is
                                            // overwritten in the else branch.
                                            if (recordDB == null)
                                            {
                                                // Reached only when the query found no entry for
                                                // this client and GSTIN. Members of GSTINMasterList
                                                // not assigned below keep whatever values a new
                                                // instance starts with.
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                // TPClientId is the same TaxPayerID that the query
                                                // filters on. Once saved, this entry is found by the
                                                // next lookup of the same GSTIN for the same client,
                                                // and by no lookup for another client.
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // The GSTIN is stored trimmed and uppercased, the
                                                // same form the query above compares with, so later
                                                // runs match it.
                                                CurGSTIN.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                                // An entry is marked verified only here and in the
                                                // update branch, and both are reached only after a
                                                // successful lookup.
                                                CurGSTIN.IsVerified = "Y";
                                                // Every new entry gets Category "Customer",
                                                // whichever field its GSTIN came from. Existing
                                                // entries keep their category, because the update
                                                // branch leaves it alone.
                                                CurGSTIN.Category = "Customer";
                                                // LegalName always takes the legal name, with no
                                                // fallback to the trade name, and may be empty.
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                // TraderName follows the same rule as the row's
                                                // trade name, so the row and the master entry show
                                                // the same name. Example: with TradeName empty and
                                                // BusinessLegalName "L", LegalName, TraderName and
                                                // CTINTradeName all become "L".
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    // This test and the one that filled CTINTradeName
                                                    // use the same expression on the same result, so the
                                                    // record and the master entry get the same name.
                                                    // Changing the preference in one place without the
                                                    // other would let the two differ.
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    // With an empty TradeName and a missing
                                                    // BusinessLegalName, TraderName is stored as an
                                                    // empty string, never null, because of the ??
                                                    // fallback.
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // Add only stages the new entity; the SaveChanges
                                                // call on the next line writes it.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // Each new master entry is saved at once, per GSTIN,
                                                // rather than in one batch at the end. The query
                                                // above reads the database and does not see
                                                // additions that are still unsaved. Saving now means
                                                // a later lookup of the same GSTIN in this run finds
                                                // this entry and updates it instead of adding a
                                                // second one. That later lookup may come from
                                                // another row or from the ETIN of this row. Entries
                                                // saved before an exception also stay saved.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // An existing entry is overwritten with the fresh
                                                // result. The verified flag is set, and both names
                                                // are replaced even when the new values are empty.
                                                // Its category is kept.
                                                recordDB.IsVerified = "Y";
                                                // The update rewrites only the flag and the two
                                                // names. GSTIN, TPClientId and Category stay as
                                                // stored, so an entry saved earlier as ' ab12 '
                                                // still matches a search for AB12 and keeps its
                                                // stored form.
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    // TraderName on an existing entry is replaced on
                                                    // every successful lookup, so whatever was stored
                                                    // there before is lost. With both names missing from
                                                    // the response it becomes an empty string.
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // The entity came from this same context and is
                                                // already tracked. Setting Modified marks every
                                                // column as changed, so the whole entry is written,
                                                // not only the properties that changed.
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                // The update is written at once, for the same reason
                                                // as the insert: a repeat of this GSTIN later in the
                                                // run reads these values.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }

                                        // This only marks the grid row as modified in
                                        // DatabaseContext. Nothing in this method calls
                                        // SaveChanges on DatabaseContext, so the filled trade name
                                        // reaches the database only when that context is saved.
                                        // The line runs whether the lookup succeeded or failed, so
                                        // a row with a non-empty CTIN is always marked.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // Awaiting a short delay hands control back to the WPF
                                        // dispatcher between lookups. The grid can repaint and the
                                        // window stays responsive during a long run over many
                                        // rows. Successive lookups are also spaced by at least 10
                                        // ms.
                                        await Task.Delay(10);
                                    }

                                    // ETIN is checked independently of CTIN, so an empty, failed
                                    // or skipped CTIN does not stop the ETIN lookup.
                                    if (!string.IsNullOrEmpty(recordB2b.ETIN))
                                    {
                                        // The CTIN and ETIN passes share respTxn. Once the ETIN
                                        // lookup below completes, respTxn holds only the ETIN
                                        // response, and the CTIN response can no longer be reached
                                        // from this method.
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        // Only SearchGSTIN changes between the two lookups. The
                                        // searcher's context and session stay as set at the start
                                        // of the run.
                                        TPSearch.SearchGSTIN = recordB2b.ETIN.ToUpper().Trim();
                                        // Example: CTIN 'ab12' and ETIN ' AB12' both search
                                        // 'AB12'. The record makes two lookups for one GSTIN; the
                                        // CTIN pass adds the master entry, and this pass updates
                                        // it with the second response.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        // A failed ETIN lookup leaves ETINTradeName as it was and
                                        // adds or changes no master entry. The record is still
                                        // marked Modified after this block, because the marking
                                        // sits outside the success test.
                                        if (respTxn.IsSuccess)
                                        {
                                            // ETINTradeName follows the same trade-name-first rule
                                            // as CTINTradeName above.
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // ETINTradeName and CTINTradeName are filled
                                                // independently. After a run, one can hold a fresh
                                                // name while the other keeps an older value left by
                                                // a failed or skipped lookup.
                                                recordB2b.ETINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                // With TradeName missing, the ETIN name falls back
                                                // to the legal name. With both missing,
                                                // ETINTradeName becomes empty even if it held a name
                                                // before the run.
                                                recordB2b.ETINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // When ETIN equals CTIN, the CTIN pass has already
                                            // saved an entry, so this query finds it and updates
                                            // it rather than adding a duplicate. That GSTIN is
                                            // still searched a second time.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2b.ETIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // Stored in the same trimmed, uppercased form as
                                                // CTIN entries. A GSTIN that appears as ETIN on one
                                                // record and as CTIN on another therefore ends up as
                                                // a single entry for the client.
                                                CurGSTIN.GSTIN = recordB2b.ETIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                // New entries get the same fixed category whether
                                                // their GSTIN came from CTIN or ETIN.
                                                CurGSTIN.Category = "Customer";
                                                // LegalName is stored without the trade-name
                                                // fallback. With TradeName 'T3' and no legal name,
                                                // the new entry has TraderName 'T3' and an empty
                                                // LegalName.
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // SaveChanges writes every pending change tracked by
                                                // SearchTaxPayerDBContext, not only this entry. The
                                                // searcher was given the same context, so anything
                                                // it has left pending there is written by this call
                                                // as well.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                // Example: a stored LegalName 'Old' and a response
                                                // with an empty BusinessLegalName leave LegalName
                                                // empty after the save below.
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                // If this save throws, the catch ends the run. The
                                                // record then already holds its new ETINTradeName in
                                                // memory but has not been marked Modified for this
                                                // pass, because the marking comes after this block.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // The row may already be marked by the CTIN pass. Setting
                                        // Modified again leaves it Modified, so a row with both
                                        // fields filled is marked once in effect.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // The delay runs once per non-empty GSTIN field. A record
                                        // with both fields filled waits twice, at least 20 ms in
                                        // all, and a record with neither field filled does not
                                        // wait at all.
                                        await Task.Delay(10);
                                    }

                                    // C# does not let a section fall through, so break ends this
                                    // section. The foreach then takes the next distinct record,
                                    // and the demo test runs on it before any lookup.
                                    break;
                                // SupB2BAInv rows are handled exactly like SupB2BInv rows: CTIN,
                                // then ETIN, each skipped when empty. Their names go to
                                // CTINTradeName and ETINTradeName.
                                case "SupB2BAInv":
                                    // SupB2BAInv has its own CTIN, ETIN, CTINTradeName and
                                    // ETINTradeName members, read and written exactly as for
                                    // SupB2BInv records.
                                    var recordB2ba = RowItem as SupB2BAInv;
                                    // With an empty CTIN the row still goes on to its ETIN check
                                    // below.
                                    if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                        // The cell branch works from its TempItems snapshot, so
                                        // interaction with the grid during this await cannot add
                                        // records to the run or drop records from it.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // Example: TradeName 'T1' and BusinessLegalName 'L1'
                                                // give the amendment record CTINTradeName 'T1'. The
                                                // master entry below then gets TraderName 'T1' and
                                                // LegalName 'L1'.
                                                recordB2ba.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // This uses the same per-client match that ignores
                                            // case and padding as the other fields, so an entry
                                            // written from a SupB2BInv row is found here too.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // Normalised like every stored GSTIN, so the same
                                                // GSTIN seen on an original record and on an
                                                // amendment record shares one entry per client.
                                                CurGSTIN.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // Saved before the ETIN pass of this row, so an ETIN
                                                // equal to this CTIN updates this entry.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                // Each add or update is its own database round trip.
                                                // A run over n non-empty GSTIN fields whose lookups
                                                // all succeed performs n saves on
                                                // SearchTaxPayerDBContext, one per field.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // If the record is not yet tracked by DatabaseContext,
                                        // setting State attaches it in the Modified state. A later
                                        // save of that context then writes the whole record, not
                                        // only the name that changed.
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }

                                    // ETIN for this row type runs even if the CTIN lookup failed
                                    // or was skipped.
                                    if (!string.IsNullOrEmpty(recordB2ba.ETIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.ETIN.ToUpper().Trim();
                                        // The ETIN search happens even when the CTIN search just
                                        // failed. While lookups are failing, a record with both
                                        // fields filled still makes two searches.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        // Only the success flag decides what follows. The names
                                        // are read through null checks, so a success that carries
                                        // no RespObj still adds or updates the master entry,
                                        // verified and with both names empty.
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.ETINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.ETINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // An ETIN equal to this row's CTIN finds the entry
                                            // saved just above, as in the SupB2BInv case.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2ba.ETIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordB2ba.ETIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // After this save, a later record whose CTIN equals
                                                // this ETIN finds this entry through its query and
                                                // updates it in place.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }
                                    break;
                                // SupCDNRDetail rows carry only CTIN here, so each row makes at
                                // most one lookup and only CTINTradeName is filled.
                                case "SupCDNRDetail":
                                    // SupCDNRDetail records are read only through CTIN and
                                    // CTINTradeName. Each such record costs at most one search,
                                    // one master save and one delay.
                                    var recordCdn = RowItem as SupCDNRDetail;
                                    // An empty CTIN leaves this row untouched and unmarked. In
                                    // demo mode it still uses the single row allowed.
                                    if (!string.IsNullOrEmpty(recordCdn.CTIN))
                                    {
                                        // SearchGSTIN is set on the shared searcher just before
                                        // each search, and nothing else in this method writes it.
                                        // The value searched is therefore always this record's
                                        // normalised CTIN.
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdn.CTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdn.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdn.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The query reads the master list as saved so far in
                                            // this run, so a GSTIN already handled from another
                                            // row type is updated, not added again.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordCdn.CTIN.ToUpper().Trim());
                                            // An existing entry has its names replaced by this
                                            // response even when an earlier pass in the same run
                                            // wrote them. For a GSTIN searched several times, the
                                            // last successful response is what stays stored.
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordCdn.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // IsVerified is set to 'Y' again even if it already
                                                // was. This method never clears the flag, because a
                                                // failed lookup leaves the entry alone.
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // As for the other types, this only marks the row; it is
                                        // not saved here.
                                        DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupCDNRADetail rows are handled like SupCDNRDetail rows: CTIN
                                // only, at most one lookup per row.
                                case "SupCDNRADetail":
                                    // SupCDNRADetail records are read through the same CTIN and
                                    // CTINTradeName members as SupCDNRDetail, and they share
                                    // master entries with every other type through the per-client
                                    // match.
                                    var recordCdna = RowItem as SupCDNRADetail;
                                    if (!string.IsNullOrEmpty(recordCdna.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdna.CTIN.ToUpper().Trim();
                                        // The searcher receives the normalised text, while the
                                        // record's CTIN keeps its raw form. The query below
                                        // applies the same ToUpper and Trim to that raw value, so
                                        // the search and the match use the same text.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdna.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdna.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordCdna.CTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordCdna.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;

                                        // After this delay the loop moves to the next record.
                                        // Nothing carries over from one record to the next except
                                        // saved master entries and Modified marks.
                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupEcomB2BInv rows carry RTIN and STIN. They are looked up in
                                // that order, each skipped when empty, and their names go to
                                // RTINTradeName and STINTradeName.
                                case "SupEcomB2BInv":
                                    var recordEcomB2bDetail = RowItem as SupEcomB2BInv;
                                    // A null or empty RTIN skips straight to the STIN check.
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        // Example: an RTIN of ' ab12 ' is searched as 'AB12',
                                        // while the record's RTIN itself stays ' ab12 '.
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // This is the same match as for CTIN: per client,
                                            // ignoring case and surrounding spaces.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // For the example above, the entry is stored as
                                                // 'AB12'. Any later query normalises both sides, so
                                                // it matches whether the stored value or the
                                                // record's value carries spaces or lower case.
                                                CurGSTIN.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // Saved before the STIN pass, so a STIN equal to
                                                // this RTIN updates this entry instead of adding
                                                // another.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // An entry created from a CTIN earlier in the run is
                                                // updated here when this RTIN matches it, and it
                                                // keeps the category it was stored with.
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // The record is marked after the RTIN pass even when that
                                        // lookup failed. The STIN pass below may mark the same
                                        // record again.
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);


                                    }
                                    // STIN is checked whether the RTIN lookup succeeded, failed or
                                    // was skipped.
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();
                                        // The STIN search is a separate lookup from the RTIN
                                        // search. By the prompt's own count of one API use per
                                        // GSTIN, a record with both fields filled uses two.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.STINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.STINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // If STIN equals RTIN, this finds the entry saved by
                                            // the RTIN pass above.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // The row may already be marked by the RTIN pass; marking
                                        // it again has no further effect.
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);


                                    }
                                    break;
                                // SupEcomURP2BInv rows carry only RTIN here, so each row makes at
                                // most one lookup.
                                case "SupEcomURP2BInv":
                                    var recordEcomUrpToBDetail = RowItem as SupEcomURP2BInv;
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();
                                        // This type makes at most one search per record, and the
                                        // response replaces respTxn here as it does for every
                                        // other field.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomUrpToBDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupEcomaB2BAInv rows are handled like SupEcomB2BInv rows: RTIN,
                                // then STIN, each skipped when empty.
                                case "SupEcomaB2BAInv":
                                    var recordDBEcomB2baDetail = RowItem as SupEcomaB2BAInv;
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();
                                        // After this record, TPSearch.SearchGSTIN still holds the
                                        // last GSTIN searched. Nothing reads it before the next
                                        // search, because every pass sets it first.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    // STIN runs independently of the RTIN result for this row type
                                    // too.
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // A STIN equal to this row's RTIN finds the entry
                                            // saved by the RTIN pass.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }
                                    break;
                                // SupEcomaURP2BAInv rows are handled like SupEcomURP2BInv rows:
                                // RTIN only.
                                case "SupEcomaURP2BAInv":
                                    var recordEcomUrpToBaDetail = RowItem as SupEcomaURP2BAInv;
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();
                                        // Under a demo licence, this search is reached only if
                                        // this record is the first distinct record in TempItems.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // RTINTradeName on this amendment type is filled by
                                                // the same trade-name-first rule as on
                                                // SupEcomURP2BInv.
                                                recordEcomUrpToBaDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBaDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    // This ends the last section. A record of any other type
                                    // leaves the switch with no change and no delay, and the next
                                    // record follows at once.
                                    break;
                            }
                        }

                    }
                    else
                    {
                        // In row selection SelectedItems holds each selected row once, so no
                        // de-duplication is needed. The count is read again on every pass.
                        for (int cntRow = 0; cntRow < sfGrid.SelectedItems.Count; cntRow++)
                        {
                            // Here cntRow starts at 0, so 1 is the second selected item. The test
                            // differs by one from the cell branch, but both stop a demo run after
                            // exactly one row. An item of an unlisted type, or one with no GSTIN,
                            // still uses up that one row.
                            if (cntRow == 1 & blnDemoVersion == true)
                            {
                                //Fields Test on Demo Version
                                break;
                            }
                            // Dispatch is by short type name, as in the cell branch. Unlisted
                            // types are skipped but still count toward the demo limit, since the
                            // limit uses the loop index.
                            switch (sfGrid.SelectedItems[cntRow].GetType().Name)
                            {
                                // This mirrors the SupB2BInv case of the cell branch line for
                                // line. No code is shared between the two branches, so a change to
                                // one has to be made in the other as well.
                                case "SupB2BInv":
                                    // recordB2b is fetched by index once, so this whole section
                                    // works on that one object. Between items, though,
                                    // SelectedItems and its Count are read live, not from a
                                    // snapshot.
                                    var recordB2b = sfGrid.SelectedItems[cntRow] as SupB2BInv;
                                    // An empty CTIN makes no lookup and leaves the row unmarked.
                                    // Under a demo licence this row still uses the single row
                                    // allowed.
                                    if (!string.IsNullOrEmpty(recordB2b.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();
                                        // The continuation after this await is queued on the
                                        // dispatcher, so input can be processed first. A selection
                                        // change made then changes which items the later loop
                                        // passes index into, unlike in the cell branch.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        // A failed lookup changes nothing and is not reported, as
                                        // in the cell branch.
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // Example: an empty TradeName and BusinessLegalName
                                                // 'L2' skip this assignment, and the record gets
                                                // CTINTradeName 'L2' through the fallback below.
                                                recordB2b.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2b.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The master entry is matched by client and by GSTIN,
                                            // ignoring case and padding, as in the cell branch.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                            // Whether this adds or updates depends on what is
                                            // already saved, including entries saved by
                                            // cell-branch runs. Both branches share one master
                                            // list and one matching rule.
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // Example: CTIN 'ab12 ' is stored as 'AB12', the
                                                // same text the cell branch would store for it.
                                                CurGSTIN.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // Saved before the ETIN pass of the same row, so an
                                                // ETIN equal to this CTIN updates this entry instead
                                                // of adding another.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                // Saving each update at once means that, if a later
                                                // item fails, the master entries for every field
                                                // handled before it are already written.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // This only marks the row; DatabaseContext is not saved in
                                        // this method.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // The short delay lets the window repaint between lookups,
                                        // as in the cell branch.
                                        await Task.Delay(10);
                                    }

                                    // This runs whether the CTIN lookup succeeded, failed or was
                                    // skipped.
                                    if (!string.IsNullOrEmpty(recordB2b.ETIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2b.ETIN.ToUpper().Trim();
                                        // This search starts only after the CTIN block, its save
                                        // and its delay included, has finished, so the two fields
                                        // of one item are never searched at the same time.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                // Example: with both names empty, ETINTradeName
                                                // becomes an empty string, while the master entry
                                                // below is still marked verified with empty names.
                                                recordB2b.ETINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2b.ETINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2b.ETIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordB2b.ETIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        // The row branch marks items the same way as the cell
                                        // branch; saving DatabaseContext is left to other code.
                                        DatabaseContext.Entry(recordB2b).State = System.Data.Entity.EntityState.Modified;

                                        // An item with both CTIN and ETIN filled reaches the next
                                        // item only after two delays, because the loop index moves
                                        // on only when this section has finished.
                                        await Task.Delay(10);
                                    }

                                    // After this break the for loop increments cntRow. Under a
                                    // demo licence the next pass meets cntRow 1 and stops before
                                    // reading the item.
                                    break;
                                // Same handling as the SupB2BAInv case of the cell branch: CTIN,
                                // then ETIN.
                                case "SupB2BAInv":
                                    var recordB2ba = sfGrid.SelectedItems[cntRow] as SupB2BAInv;
                                    if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }

                                    if (!string.IsNullOrEmpty(recordB2ba.ETIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.ETIN.ToUpper().Trim();
                                        // An ETIN equal to this item's CTIN is searched again here
                                        // and updates the entry that the CTIN pass has just saved.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.ETINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.ETINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordB2ba.ETIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordB2ba.ETIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                // With a response carrying TradeName 'T5' and
                                                // BusinessLegalName 'L5', the new entry stores
                                                // LegalName 'L5' and TraderName 'T5', and the item's
                                                // ETINTradeName is 'T5'.
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }
                                    break;
                                // SupCDNRDetail carries CTIN only, as in the cell branch.
                                case "SupCDNRDetail":
                                    // CDNR items under row selection take at most one search each,
                                    // as they do under cell selection.
                                    var recordCdn = sfGrid.SelectedItems[cntRow] as SupCDNRDetail;
                                    if (!string.IsNullOrEmpty(recordCdn.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdn.CTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdn.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdn.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The query runs even for a GSTIN already handled
                                            // earlier in this run. It reads the saved entry, and
                                            // the update below overwrites that entry's names with
                                            // this response.
                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordCdn.CTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // A CDNR CTIN that matches an entry stored from a
                                                // B2B ETIN leads to an update, not a new entry,
                                                // because the match ignores which field stored it.
                                                CurGSTIN.GSTIN = recordCdn.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupCDNRADetail carries CTIN only, as in the cell branch.
                                case "SupCDNRADetail":
                                    var recordCdna = sfGrid.SelectedItems[cntRow] as SupCDNRADetail;
                                    if (!string.IsNullOrEmpty(recordCdna.CTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdna.CTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdna.CTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdna.CTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordCdna.CTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordCdna.CTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupEcomB2BInv is handled with RTIN, then STIN, as in the cell
                                // branch.
                                case "SupEcomB2BInv":
                                    // RTIN is searched first, then STIN. The order matters only
                                    // when both hold the same GSTIN, because the later response
                                    // then decides the stored names.
                                    var recordEcomB2bDetail = sfGrid.SelectedItems[cntRow] as SupEcomB2BInv;
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                // Saved before the STIN pass, so an equal STIN
                                                // updates this entry.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);


                                    }
                                    // STIN is checked regardless of the RTIN outcome.
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.STINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.STINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);


                                    }
                                    break;
                                // SupEcomURP2BInv carries RTIN only, as in the cell branch.
                                case "SupEcomURP2BInv":
                                    // Only RTIN is read from this type. An empty RTIN leaves the
                                    // section with no search, save, mark or delay.
                                    var recordEcomUrpToBDetail = sfGrid.SelectedItems[cntRow] as SupEcomURP2BInv;
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomUrpToBDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    break;
                                // SupEcomaB2BAInv is handled with RTIN, then STIN, as in the cell
                                // branch.
                                case "SupEcomaB2BAInv":
                                    // The row branch keeps the same order for this amendment type,
                                    // RTIN first and then STIN, so for equal values the STIN
                                    // response decides the stored names.
                                    var recordDBEcomB2baDetail = sfGrid.SelectedItems[cntRow] as SupEcomaB2BAInv;
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);

                                    }
                                    // STIN is checked regardless of the RTIN outcome for this
                                    // type.
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                // The STIN entry is stored normalised. A STIN of
                                                // 'ab12 ' becomes 'AB12', the same text an RTIN or
                                                // CTIN of that value would store.
                                                CurGSTIN.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = System.Data.Entity.EntityState.Modified;

                                        await Task.Delay(10);
                                    }
                                    break;
                                // SupEcomaURP2BAInv carries RTIN only, as in the cell branch.
                                case "SupEcomaURP2BAInv":
                                    var recordEcomUrpToBaDetail = sfGrid.SelectedItems[cntRow] as SupEcomaURP2BAInv;
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                    {
                                        respTxn = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();
                                        // Under a demo licence this is reached only when this item
                                        // is the first selected one, since the loop stops at index
                                        // 1.
                                        respTxn = await TPSearch.SearchTaxPayer();
                                        if (respTxn.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBaDetail.RTINTradeName = respTxn?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBaDetail.RTINTradeName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var recordDB = SearchTaxPayerDBContext.dbGSTINMasterList.
                                                            FirstOrDefault(x => x.TPClientId == TaxPayerID & x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                            if (recordDB == null)
                                            {
                                                GSTINMasterList CurGSTIN = new GSTINMasterList();
                                                CurGSTIN.TPClientId = TaxPayerID;
                                                CurGSTIN.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                                CurGSTIN.IsVerified = "Y";
                                                CurGSTIN.Category = "Customer";
                                                CurGSTIN.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    CurGSTIN.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(CurGSTIN);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                recordDB.IsVerified = "Y";
                                                recordDB.LegalName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(respTxn?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDB.TraderName = respTxn?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(recordDB).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = System.Data.Entity.EntityState.Modified;

                                        // When the last selected item finishes, the method returns
                                        // with no completion message. The only results of the run
                                        // are the changed records, the saved master entries and
                                        // any logged error.
                                        await Task.Delay(10);

                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, and the remaining rows are not processed.
                // Master entries already saved stay saved, and rows already handled keep their new
                // names in memory. The catch matters because an exception escaping an async void
                // handler reaches the dispatcher unhandled.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
