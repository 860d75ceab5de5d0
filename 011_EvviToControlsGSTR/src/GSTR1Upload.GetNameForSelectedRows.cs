/*
 * Checks the counterparty GSTINs on the return rows selected in a grid and records each result in
 * two places. Every ID goes through one shared SearchTaxpayer. The outcome is written onto the row
 * as a flag, a trade name or error text, and a verified ID is also written to the GSTIN master of
 * the current TaxPayerID. Rows come either from the selected cells, deduplicated before any
 * lookup, or from the grid's SelectedItems, and each row type is routed by its type name to the ID
 * fields it carries. Master writes are saved at once through SearchTaxPayerDBContext, while row
 * edits are only marked Modified in DatabaseContext.
 */
#region References
using System;
using System.Linq;
using System.Data;
using System.Data.Entity;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.NetworkInformation;

using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using GenerateUDIN;
using static EvviTo.Core.Gstr1;
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using Syncfusion.Windows.Tools.Controls;
using System.Net.Mail;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using System.Data.Entity.Infrastructure;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Context-menu handler for the selected return rows. For each counterparty GSTIN on those
        /// rows it sets a validation flag, fills in the trade name, and adds or refreshes the GSTIN
        /// in the master for the current TaxPayerID. Lookups are awaited one at a time, so none
        /// overlap within a run. Because the method is async void, it returns to its caller at the
        /// first await. Any exception after that point lands in the catch at the end.
        /// </summary>
        private async void GetNameFromGSTINForSelectedRow(object sender, RoutedEventArgs e)
        {
            // Everything from the casts to the last save sits inside this try. A failure at any
            // step therefore ends the run in the catch at the bottom, rather than escaping an
            // async void method, whose caller could not catch it.
            try
            {
                // Two conditions must hold here. The sender must be a MenuItem placed directly in
                // a ContextMenu, and that menu must be opened on an SfDataGrid. Any other
                // arrangement makes one of these casts throw, and the catch below only logs it.
                ContextMenu cm = (ContextMenu)((MenuItem)sender).Parent;
                // PlacementTarget is the element the context menu was opened over, so the grid is
                // resolved at click time. The same handler attached to menus on different grids
                // acts on whichever grid the user clicked.
                SfDataGrid sfGrid = (SfDataGrid)cm.PlacementTarget;

                // A single SearchTaxpayer serves every lookup in the run. It receives
                // SearchTaxPayerDBContext, not this class's DatabaseContext, so its lookups share
                // a context with the GSTIN master updates below.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                // GstSession is handed to TPSearch once, before any lookup. Between lookups only
                // SearchGSTIN changes on TPSearch, so every ID in the run is searched with this
                // same session value.
                TPSearch.GstSession = GstSession;

                // Set once, before any row is read, so the demo decision is fixed for the whole
                // run even if the licence values change while a lookup is being awaited.
                bool blnDemoVersion = false;
                // The result is written back to LicenseVersion, so this call also changes the
                // value the rest of the class reads.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // Demo mode applies in three cases: the licence check fails, LicenseYear is null
                // or empty, or LicenseYear contains "Demo". The Contains match is ordinal and
                // case-sensitive, so "demo" does not count. The null test comes before Contains,
                // so a null LicenseYear never reaches Contains.
                if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    blnDemoVersion = true;
                }

                // Counts the rows already handled, and the demo cap tests against it. The row-mode
                // loop further down reuses this variable as its index.
                int i = 0;

                // Each ID's lookup replaces this result before it is read, so no outcome carries
                // over from one ID to the next.
                TxnRespWithObj<SearchTaxPayer> txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();

                // Answering No ends the handler with no lookups and no changes. The prompt warns
                // that each GSTIN may use one public API call. A single row can hold two GSTINs,
                // so one row can use two calls.
                if (MessageBox.Show("Get Name from GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API. It will consume one API for every GSTIN." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API?", "GalreRen GST - Get Name from GSTIN", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell mode the rows are gathered from the selected cells. Any other
                    // selection unit uses the SelectedItems loop further down.
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // Returns one entry per selected cell, not per row. Two rows with three
                        // selected columns each give six entries here, which the Distinct step
                        // below reduces to two records.
                        var lstSelectedCell = sfGrid.GetSelectedCells();
                        // Typed as object so that records of every supported row type can share
                        // one list. The switch below recovers the concrete type of each entry from
                        // its runtime type name.
                        List<object> selectedItems = new List<object>();
                        foreach (var item in lstSelectedCell)
                        {
                            // Each selected cell contributes the record bound to its row, so a row
                            // appears once per selected cell.
                            selectedItems.Add(item.RowData);
                        }
                        // A row with three selected cells appears three times in the list above.
                        // Distinct folds those into one entry, so the row is looked up once and
                        // counts once against the demo cap. The list is built before the first
                        // await, so selection changes made during the run do not alter which rows
                        // are processed.
                        var SelectRowItems = selectedItems.Distinct().ToList();

                        // RowItem is the bound record object itself, not a copy. The flag,
                        // trade-name and error writes below therefore change the same instance the
                        // grid row is bound to.
                        foreach (var RowItem in SelectRowItems)
                        {
                            // A demo licence processes only the first row. The test runs before
                            // the switch, so i is 0 for the first row and 1 for the second, which
                            // breaks. The cap counts rows, not lookups, so the first row can still
                            // make two lookups when it carries two GSTINs.
                            if (i == 1 && blnDemoVersion)
                            {
                                // Leaves only the foreach. The return after the loop still runs,
                                // so a demo break does not fall through into the row-mode loop.
                                break;
                            }

                            // Rows are dispatched on their simple runtime type name. A row whose
                            // type name matches no case, such as a subclass, is passed over with
                            // no lookup and no change.
                            switch (RowItem.GetType().Name)
                            {
                                // B2BInv carries two GSTINs, each looked up on its own, CTIN
                                // first. CTIN has CtinValidationFlag and CTINTradeName, and
                                // EcomCTIN has EcomCTINValidationFlag and EcomCTINTradeName.
                                case "B2BInv":
                                    {
                                        // All later writes for this row go through recordB2b. The
                                        // CTIN step and the EcomCTIN step below therefore update
                                        // one and the same record.
                                        B2BInv recordB2b = RowItem as B2BInv;
                                        // A null or empty CTIN is skipped. No lookup runs, and the
                                        // row's flag, trade name and error text keep their earlier
                                        // values.
                                        if (!string.IsNullOrEmpty(recordB2b.CTIN))
                                        {
                                            // Gives each ID a fresh result holder. The awaited
                                            // call two lines down assigns its own return value, so
                                            // the result read afterwards is always that call's
                                            // return.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            // The ID is upper-cased and trimmed before the search,
                                            // so " ab12 " is sent as "AB12". The master match and
                                            // insert below normalise the same way.
                                            TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();

                                            // SearchGSTIN must be assigned before this call. The
                                            // same TPSearch object serves every ID in the run, so
                                            // otherwise it would search the previous ID again.
                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            // The flag becomes 1 on success and 2 on failure.
                                            // Success does not touch ErrorMessage or
                                            // ctlUploadFlag.
                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Set before any master work. If the master query or
                                                // its SaveChanges below throws, the record in memory
                                                // already carries 1 when the catch ends the run.
                                                recordB2b.CtinValidationFlag = 1;
                                                // The trade name falls back to the legal name. For
                                                // example, TradeName "" with BusinessLegalName "ABC
                                                // Pvt Ltd" stores "ABC Pvt Ltd". When both are
                                                // missing, or RespObj is null, the null-conditional
                                                // chain yields "", so a successful result with no
                                                // RespObj stores an empty name instead of throwing.
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    // The non-empty check just above means the ??
                                                    // fallback cannot apply on this branch, so the
                                                    // TradeName that was tested is the value stored.
                                                    recordB2b.CTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    // Runs when TradeName is null or empty. If
                                                    // BusinessLegalName is also missing, the row gets ""
                                                    // and loses whatever trade name it held before.
                                                    recordB2b.CTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // The master is keyed on the taxpayer client
                                                // (TPClientId equal to TaxPayerID) and the GSTIN.
                                                // Both sides are upper-cased and trimmed, so a
                                                // stored " ab12 " matches "AB12". When several
                                                // entries match, FirstOrDefault returns one and only
                                                // that one is refreshed.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                                // No match means the GSTIN is new for this
                                                // TaxPayerID and gets inserted. Otherwise the
                                                // existing entry is refreshed.
                                                if (getRecord == null)
                                                {

                                                    // New entries are stored upper-cased and trimmed,
                                                    // marked verified with "Y", and given Category
                                                    // "Customer", whichever GSTIN field of the row they
                                                    // came from.
                                                    var GstinMasterList = new GSTINMasterList();
                                                    // TaxPayerID is the same key the query above
                                                    // filtered on. The entry created here is therefore
                                                    // what the next search for this GSTIN in this run
                                                    // will find.
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    // Trim followed by ToUpper gives the same text as
                                                    // the ToUpper followed by Trim used in the match.
                                                    // For example, " ab12 " becomes "AB12" in both
                                                    // orders.
                                                    GstinMasterList.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                                    // Set only on this success path. A GSTIN whose
                                                    // lookup fails gets no master entry from this
                                                    // handler.
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    // LegalName takes BusinessLegalName even when the
                                                    // row received the trade name. An entry can
                                                    // therefore hold two different names, one in each
                                                    // column, e.g. LegalName "ABC Pvt Ltd" and
                                                    // TraderName "ABC Stores".
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    // Same three-step choice as for the row: TradeName
                                                    // if it is non-empty, otherwise BusinessLegalName,
                                                    // otherwise "".
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    // SaveChanges runs after every insert. EF queries go
                                                    // to the database, not to entities that were added
                                                    // but not yet saved. So a second lookup of the same
                                                    // GSTIN in this run, from the same row or a later
                                                    // one, finds the saved entry and updates it instead
                                                    // of inserting it again. Entries saved before an
                                                    // exception also stay saved.
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // If this save throws, the catch ends the run and
                                                    // the new entry is still tracked as Added by
                                                    // SearchTaxPayerDBContext. A later SaveChanges on
                                                    // that same context would try to insert it again.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // An existing entry keeps its Category. IsVerified,
                                                    // LegalName and TraderName are overwritten, and
                                                    // LegalName becomes "" when the response carries no
                                                    // legal name.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    // Setting the state to Modified marks every property
                                                    // of the entry as changed. SaveChanges therefore
                                                    // writes all of its columns, not only the three
                                                    // assigned above.
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    // This save also writes any other changes pending on
                                                    // SearchTaxPayerDBContext, including any that
                                                    // TPSearch may have left there, because both use the
                                                    // same context object.
                                                    SearchTaxPayerDBContext.SaveChanges();

                                                }
                                            }
                                            else
                                            {
                                                // A failed lookup stores the outcome text in
                                                // ErrorMessage, sets the flag to 2 and sets
                                                // ctlUploadFlag to "V". The trade name keeps its
                                                // earlier value.
                                                recordB2b.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                // The flag is kept per ID. CtinValidationFlag 2 next
                                                // to EcomCTINValidationFlag 1 shows which of the two
                                                // failed, even though the row has only one
                                                // ErrorMessage.
                                                recordB2b.CtinValidationFlag = 2;

                                                // No success path in this handler resets
                                                // ctlUploadFlag. A row that got "V" from a failed
                                                // lookup keeps it after a later run in which the
                                                // same lookup succeeds.
                                                recordB2b.ctlUploadFlag = "V";
                                            }
                                            // Setting the state only marks the return row as
                                            // Modified in DatabaseContext. Its new flags, names
                                            // and error text reach the database only when that
                                            // context's SaveChanges runs. If the context was not
                                            // tracking the row, setting the state also attaches
                                            // it.
                                            DatabaseContext.Entry(recordB2b).State = EntityState.Modified;
                                            // Awaiting this short pause hands control back to the
                                            // WPF dispatcher after each lookup, so the grid can
                                            // repaint. It also puts at least 10 ms between
                                            // successive lookups.
                                            await Task.Delay(10);
                                        }

                                        // The EcomCTIN check runs whether or not the CTIN lookup
                                        // succeeded. Both lookups write the row's single
                                        // ErrorMessage. When both fail, the EcomCTIN outcome is
                                        // the one kept, and a successful EcomCTIN lookup leaves a
                                        // CTIN error in place.
                                        if (!string.IsNullOrEmpty(recordB2b.EcomCTIN))
                                        {
                                            // Drops the CTIN result, so nothing from that lookup
                                            // can carry into the EcomCTIN outcome.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            // Overwrites the CTIN value just searched. For a row
                                            // with CTIN "A1" and EcomCTIN "B2", the shared
                                            // TPSearch searches "A1" and then "B2".
                                            TPSearch.SearchGSTIN = recordB2b.EcomCTIN.ToUpper().Trim();

                                            // If this call throws, the CTIN changes already made
                                            // to the row and the master stay in place, and the
                                            // row's EcomCTIN fields keep their earlier values.
                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // EcomCTINValidationFlag is independent of
                                                // CtinValidationFlag. A row can end with any mix of
                                                // 1 and 2, or with one flag untouched when its field
                                                // was empty.
                                                recordB2b.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2b.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2b.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // When CTIN and EcomCTIN hold the same GSTIN, the
                                                // CTIN step has already saved its entry. This query
                                                // then finds it, and the else branch refreshes it
                                                // instead of inserting a second one.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.EcomCTIN.ToUpper().Trim());
                                                // An entry for this GSTIN under another TPClientId
                                                // is not a match. The same GSTIN can therefore have
                                                // one master entry per taxpayer.
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2b.EcomCTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // If the stored GSTIN was " ab12 ", it stays that
                                                    // way. The match normalises only for comparison, and
                                                    // the refresh does not rewrite the GSTIN column.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    // Each refresh is saved on its own. A failure in a
                                                    // later lookup or row leaves this refresh in the
                                                    // database.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                recordB2b.EcomCTINValidationFlag = 2;
                                                recordB2b.ctlUploadFlag = "V";
                                                // TxnOutcome is stored exactly as returned, with
                                                // nothing marking which ID it came from. After two
                                                // failures, only the two flags show that both IDs
                                                // failed.
                                                recordB2b.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // The row was already marked Modified if CTIN was
                                            // checked, and marking it again has no further effect.
                                            DatabaseContext.Entry(recordB2b).State = EntityState.Modified;
                                            // The next row cannot start until this pause ends. A
                                            // row with two IDs therefore adds at least 20 ms of
                                            // pauses to the run, on top of its two lookups.
                                            await Task.Delay(10);
                                        }
                                    }
                                    // Control goes on to the counter step whether the row made
                                    // zero, one or two lookups. Each B2BInv row therefore counts
                                    // as one row.
                                    break;
                                // B2BAInv checks the same pair as B2BInv, CTIN then EcomCTIN, each
                                // with its own flag and trade name.
                                case "B2BAInv":
                                    {
                                        // recordB2ba serves both ID steps, so the CTIN results and
                                        // the EcomCTIN results land on the same B2BAInv object.
                                        B2BAInv recordB2ba = RowItem as B2BAInv;
                                        // Only null or "" skip the step. A CTIN made of spaces
                                        // passes this test, is trimmed to "" and is still sent to
                                        // the lookup.
                                        if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // This flag belongs to the B2BAInv record. A B2BInv
                                                // row with the same CTIN keeps its own flag until
                                                // that row is processed as well.
                                                recordB2ba.CtinValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2ba.CTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2ba.CTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // Keyed the same way as in the B2BInv case. A GSTIN
                                                // first met on a B2BInv row and later on a B2BAInv
                                                // row shares one master entry per TaxPayerID.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                                // Example: under TaxPayerID 7 with a stored GSTIN
                                                // "AB12", a CTIN of "ab12 " finds the entry and
                                                // takes the else branch. Under TaxPayerID 8 the same
                                                // CTIN leads to a new insert.
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once. If the EcomCTIN step of this same
                                                    // row carries the same GSTIN, its query finds this
                                                    // entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // The entry is marked "Y" again even if it already
                                                    // was. The Modified state below then writes the
                                                    // whole entry back.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // A failure leaves CTINTradeName as it was, so a
                                                // name from an earlier successful run can sit next
                                                // to flag 2.
                                                recordB2ba.CtinValidationFlag = 2;

                                                // Set here by a failed CTIN lookup and again by a
                                                // failed EcomCTIN lookup. Either failure alone is
                                                // enough for the row to carry "V".
                                                recordB2ba.ctlUploadFlag = "V";
                                                recordB2ba.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }
                                            // The row is marked Modified on the success path and
                                            // the failure path alike. A failure's flag, "V" and
                                            // error text are therefore also pending for
                                            // DatabaseContext's next save.
                                            DatabaseContext.Entry(recordB2ba).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // Runs whatever the outcome of the CTIN lookup, and writes
                                        // the same ErrorMessage on failure.
                                        if (!string.IsNullOrEmpty(recordB2ba.EcomCTIN))
                                        {
                                            // Starts the EcomCTIN step for this B2BAInv row,
                                            // whatever the outcome of the CTIN step.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2ba.EcomCTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Sets only the EcomCTIN flag. CtinValidationFlag
                                                // keeps what the CTIN step gave it, or its earlier
                                                // value if CTIN was empty.
                                                recordB2ba.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2ba.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2ba.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Looks up the master by EcomCTIN. A match under
                                                // this TaxPayerID is refreshed even if a CTIN step
                                                // created it.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.EcomCTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2ba.EcomCTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    // The new entry is added to SearchTaxPayerDBContext,
                                                    // not to DatabaseContext. It is saved on the next
                                                    // line, independently of the row changes.
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // An EcomCTIN failure sets 2 on this field only. The
                                                // CTIN flag and CTINTradeName stay as the step above
                                                // left them.
                                                recordB2ba.EcomCTINValidationFlag = 2;
                                                recordB2ba.ctlUploadFlag = "V";
                                                recordB2ba.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // Marking the row again after the EcomCTIN step keeps
                                            // it Modified. The results of both steps then go out
                                            // together when DatabaseContext is saved.
                                            DatabaseContext.Entry(recordB2ba).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                    }
                                    break;
                                // For B2CLInv only EcomCTIN is checked. A row without one passes
                                // through unchanged, though it still counts as a processed row.
                                case "B2CLInv":
                                    {
                                        // This row type has one ID checked, so a B2CLInv row costs
                                        // at most one lookup and one master write.
                                        B2CLInv recordB2cl = RowItem as B2CLInv;
                                        // Without an EcomCTIN there is no lookup, no flag change
                                        // and no Modified mark, so the row is left exactly as it
                                        // was.
                                        if (!string.IsNullOrEmpty(recordB2cl.EcomCTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2cl.EcomCTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Example: a response with TradeName "" and
                                                // BusinessLegalName "XYZ Traders" gives flag 1 and
                                                // EcomCTINTradeName "XYZ Traders".
                                                recordB2cl.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2cl.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2cl.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // getRecord is fetched here and used by the refresh
                                                // branch. The choice between insert and refresh is
                                                // made by the count on the next line.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim());
                                                // Counts master entries under the same filter as
                                                // getRecord. Zero leads to an insert; any other
                                                // count leads to a refresh of the entry that
                                                // FirstOrDefault returned above.
                                                if (SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim()).Count() == 0)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    // Stored trimmed and upper-cased, so the count above
                                                    // finds it the next time this GSTIN is looked up.
                                                    GstinMasterList.GSTIN = recordB2cl.EcomCTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before the next row starts, so a later
                                                    // B2CLInv row with the same EcomCTIN refreshes this
                                                    // entry instead of inserting it again.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // Reached when the count was not zero, so getRecord
                                                    // holds a matched entry here.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // This case checks no other ID, so the EcomCTIN
                                                // outcome is the only text this handler writes to
                                                // the row's ErrorMessage.
                                                recordB2cl.EcomCTINValidationFlag = 2;
                                                recordB2cl.ctlUploadFlag = "V";
                                                recordB2cl.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // Marks the B2CLInv row for DatabaseContext's next
                                            // save, with the flag and the trade name or error text
                                            // set above.
                                            DatabaseContext.Entry(recordB2cl).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // For B2CLAInv only EcomCTIN is checked.
                                case "B2CLAInv":
                                    {
                                        // Routed on the type name "B2CLAInv", a separate case from
                                        // "B2CLInv", so each type reaches its own block even
                                        // though both check only EcomCTIN.
                                        B2CLAInv recordB2cla = RowItem as B2CLAInv;
                                        // An empty EcomCTIN skips the row without a lookup, yet
                                        // the row still counts toward the demo cap.
                                        if (!string.IsNullOrEmpty(recordB2cla.EcomCTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2cla.EcomCTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // 1 means the lookup succeeded. The flag is set even
                                                // when the response carries no names, in which case
                                                // the trade name becomes "".
                                                recordB2cla.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2cla.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2cla.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // A null result leads to the insert below and a
                                                // match leads to a refresh, under the same
                                                // TaxPayerID and normalised-GSTIN rule as the other
                                                // cases.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cla.EcomCTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    // Built only after a successful lookup, so every
                                                    // field comes from the same response that set the
                                                    // row's flag.
                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2cla.EcomCTIN.Trim().ToString();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once. A failed save ends the run in the
                                                    // catch after the row has already received flag 1
                                                    // and its trade name.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // Refreshes the matched entry with this response's
                                                    // names. An earlier TraderName is replaced even when
                                                    // the new value falls back to the legal name.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // A failure keeps the earlier EcomCTINTradeName;
                                                // only the flag, "V" and the error text change.
                                                recordB2cla.EcomCTINValidationFlag = 2;
                                                recordB2cla.ctlUploadFlag = "V";
                                                recordB2cla.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // The row is marked Modified after the lookup, whether
                                            // it succeeded or failed, so DatabaseContext can
                                            // persist the result.
                                            DatabaseContext.Entry(recordB2cla).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // For B2CSInv only EcomCTIN is checked.
                                case "B2CSInv":
                                    {
                                        // B2CSInv checks only EcomCTIN, and here the choice
                                        // between insert and refresh is a test of getRecord for
                                        // null.
                                        B2CSInv recordB2cs = RowItem as B2CSInv;
                                        // The test reads the raw field. The value sent to the
                                        // lookup is an upper-cased, trimmed copy, and EcomCTIN on
                                        // the row is left unchanged.
                                        if (!string.IsNullOrEmpty(recordB2cs.EcomCTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2cs.EcomCTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // The flag is set first, then the trade name, then
                                                // the master entry. A failure in the master step
                                                // leaves the first two already changed on the
                                                // record.
                                                recordB2cs.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2cs.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2cs.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // TaxPayerID is read when the query runs, so the
                                                // master key is whatever taxpayer the control holds
                                                // at this moment.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cs.EcomCTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    // The new entry starts empty. TPClientId, GSTIN,
                                                    // IsVerified, Category and the two names are the
                                                    // only fields this handler sets on it.
                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2cs.EcomCTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Writes the insert at once, separately from
                                                    // DatabaseContext. The master can therefore hold a
                                                    // verified GSTIN even if the row change is never
                                                    // saved.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // Refreshes an entry found for this taxpayer. It is
                                                    // marked "Y" whatever its previous IsVerified value
                                                    // was.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // Flag 2 marks this row's EcomCTIN as not verified.
                                                // No master entry is created or changed for it.
                                                recordB2cs.EcomCTINValidationFlag = 2;
                                                recordB2cs.ctlUploadFlag = "V";
                                                recordB2cs.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // Marks the row Modified so the outcome above is kept
                                            // when DatabaseContext is saved. Until then it exists
                                            // only on the in-memory record.
                                            DatabaseContext.Entry(recordB2cs).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // For B2CSAInv only EcomCTIN is checked.
                                case "B2CSAInv":
                                    {
                                        // Handled like B2CSInv: a single EcomCTIN check that
                                        // writes to this record's EcomCTIN fields.
                                        B2CSAInv recordB2csa = RowItem as B2CSAInv;
                                        // A missing EcomCTIN leaves the row untouched, so a flag
                                        // of 1 or 2 from an earlier run stays as it was.
                                        if (!string.IsNullOrEmpty(recordB2csa.EcomCTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordB2csa.EcomCTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // When a row that failed before now succeeds, its
                                                // flag goes back to 1, but the old ErrorMessage and
                                                // "V" stay in place.
                                                recordB2csa.EcomCTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2csa.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2csa.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2csa.EcomCTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    // Example: EcomCTIN " ab12 " with TradeName "Shop"
                                                    // and BusinessLegalName "Shop Pvt" stores GSTIN
                                                    // "AB12", LegalName "Shop Pvt" and TraderName
                                                    // "Shop".
                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordB2csa.EcomCTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // The save must finish before the pause and the next
                                                    // lookup begin, so each insert adds one database
                                                    // round trip to the run.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // The failure text is the TxnOutcome of this failed
                                                // call. Any earlier text in ErrorMessage is
                                                // replaced.
                                                recordB2csa.EcomCTINValidationFlag = 2;
                                                recordB2csa.ctlUploadFlag = "V";
                                                recordB2csa.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // The record is marked Modified once per checked ID.
                                            // With only EcomCTIN here, that is once per row.
                                            DatabaseContext.Entry(recordB2csa).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // For credit and debit notes the counterparty is in CGSTIN, with
                                // CGSTINValidationFlag and CGSTINTradeName.
                                case "CreditDebitRegistredDealer":
                                    {
                                        // The ID on this row type is CGSTIN; no e-commerce ID is
                                        // checked for it.
                                        CreditDebitRegistredDealer recordCdn = RowItem as CreditDebitRegistredDealer;
                                        // A row without a CGSTIN passes through with no lookup and
                                        // no Modified mark.
                                        if (!string.IsNullOrEmpty(recordCdn.CGSTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            // Sent as upper-cased, trimmed text. The row's CGSTIN
                                            // itself is not rewritten, so a lower-case value stays
                                            // lower-case on the row.
                                            TPSearch.SearchGSTIN = recordCdn.CGSTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // CGSTINValidationFlag 1 records that this CGSTIN
                                                // was found. It is set before the trade name and the
                                                // master writes.
                                                recordCdn.CGSTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordCdn.CGSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordCdn.CGSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Uses the same taxpayer and normalisation rules as
                                                // the invoice cases, so invoices and notes for one
                                                // GSTIN share one master entry.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CGSTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordCdn.CGSTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    // Notes also get Category "Customer"; the category
                                                    // does not depend on the row type.
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once, so a later row in this run with the
                                                    // same CGSTIN finds this entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // The refresh replaces LegalName and TraderName with
                                                    // the values from this response, discarding their
                                                    // previous values.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // Flag 2 and "V" mark the failed CGSTIN.
                                                // CGSTINTradeName is left as it was.
                                                recordCdn.CGSTINValidationFlag = 2;
                                                recordCdn.ctlUploadFlag = "V";
                                                recordCdn.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // Marks the note Modified in DatabaseContext. On
                                            // success the master change above is already saved
                                            // through the other context.
                                            DatabaseContext.Entry(recordCdn).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // Amended notes use the same CGSTIN fields as the case above.
                                case "CreditDebitRegistredDealerAmendment":
                                    {
                                        // Applies the same CGSTIN fields and flags as the case
                                        // above, here to CreditDebitRegistredDealerAmendment
                                        // records.
                                        CreditDebitRegistredDealerAmendment recordCdna = RowItem as CreditDebitRegistredDealerAmendment;
                                        // A null or "" CGSTIN skips all work for the row, though
                                        // the row still counts toward the demo cap.
                                        if (!string.IsNullOrEmpty(recordCdna.CGSTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordCdna.CGSTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // A successful lookup sets flag 1 even when the
                                                // response has no usable name.
                                                recordCdna.CGSTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordCdna.CGSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordCdna.CGSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // If a CreditDebitRegistredDealer row earlier in
                                                // this run inserted this CGSTIN, that saved entry is
                                                // found here.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CGSTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    // Normalised the same way as the match, so the next
                                                    // search with ToUpper and Trim finds this stored
                                                    // value.
                                                    GstinMasterList.GSTIN = recordCdna.CGSTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Each insert is saved on its own. A failure here
                                                    // stops the run, and rows after this one are not
                                                    // looked up.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // A refreshed entry keeps its GSTIN text as stored;
                                                    // only IsVerified and the names change before the
                                                    // save.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // A failure stores the lookup's outcome text, and
                                                // the previous CGSTINTradeName stays.
                                                recordCdna.CGSTINValidationFlag = 2;
                                                recordCdna.ctlUploadFlag = "V";
                                                recordCdna.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            }

                                            // Pending in DatabaseContext until its SaveChanges
                                            // runs. If that save never runs, the row keeps its old
                                            // stored values while any master change above is
                                            // already in the database.
                                            DatabaseContext.Entry(recordCdna).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBSupEcoSec9Of5Detail has a single ID, ETIN, with
                                // ETINValidationFlag and ETINTradeName.
                                case "DBSupEcoSec9Of5Detail":
                                    {
                                        // This row type has one ID, ETIN, with its own flag and
                                        // trade-name properties.
                                        DBSupEcoSec9Of5Detail recordSupEcoSec9Of5Detail = RowItem as DBSupEcoSec9Of5Detail;
                                        // An empty ETIN leaves ETINValidationFlag and
                                        // ETINTradeName untouched.
                                        if (!string.IsNullOrEmpty(recordSupEcoSec9Of5Detail.ETIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // ETINValidationFlag is written before the names, so
                                                // it is already 1 if filling the trade name or the
                                                // master throws.
                                                recordSupEcoSec9Of5Detail.ETINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoSec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoSec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Keyed by TaxPayerID and the normalised ETIN. An
                                                // entry created from a CTIN or CGSTIN with the same
                                                // text is matched too.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoSec9Of5Detail.ETIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    // An ETIN is filed with Category "Customer", like
                                                    // every other ID this handler inserts.
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before the 10 ms pause, so the database
                                                    // holds the entry before the next lookup starts.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // A found entry is refreshed, and a stored
                                                    // IsVerified other than "Y" becomes "Y".
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // This case writes the error text before the flag.
                                                // The stored values are the same as in the cases
                                                // that write it last.
                                                recordSupEcoSec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoSec9Of5Detail.ETINValidationFlag = 2;

                                                recordSupEcoSec9Of5Detail.ctlUploadFlag = "V";
                                            }

                                            // Marks the ETIN outcome for DatabaseContext's save.
                                            // On success the master part was already saved above.
                                            DatabaseContext.Entry(recordSupEcoSec9Of5Detail).State = EntityState.Modified;
                                            // Pauses at least 10 ms before the next row, so five
                                            // ETIN rows add at least 50 ms of pauses on top of
                                            // their lookups.
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBSupEcoSec52Detail also checks only ETIN.
                                case "DBSupEcoSec52Detail":
                                    {
                                        // Same single-ETIN handling as DBSupEcoSec9Of5Detail,
                                        // writing to this record type's ETIN fields.
                                        DBSupEcoSec52Detail recordSupEcoSec52Detail = RowItem as DBSupEcoSec52Detail;
                                        // Skipped when ETIN is null or "", though such a row still
                                        // uses a place in the demo allowance.
                                        if (!string.IsNullOrEmpty(recordSupEcoSec52Detail.ETIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordSupEcoSec52Detail.ETIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // The handler keeps no cache of its own. Two rows
                                                // with the same ETIN each get their own flag, and
                                                // each makes a lookup call.
                                                recordSupEcoSec52Detail.ETINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoSec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoSec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // A second row with the same ETIN lands on this
                                                // query after the first row's insert has been saved,
                                                // so it takes the refresh branch.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec52Detail.ETIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoSec52Detail.ETIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Committed at once; nothing here batches master
                                                    // writes across rows.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // Example: an entry with LegalName "Old" and a
                                                    // response without a legal name ends this refresh
                                                    // with LegalName "".
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // On failure the ETIN flag becomes 2 and
                                                // ErrorMessage takes the outcome text. An
                                                // ETINTradeName from an earlier success stays.
                                                recordSupEcoSec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoSec52Detail.ETINValidationFlag = 2;
                                                recordSupEcoSec52Detail.ctlUploadFlag = "V";
                                            }

                                            // The record is marked Modified whether the lookup
                                            // succeeded or failed.
                                            DatabaseContext.Entry(recordSupEcoSec52Detail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBSupEcoASec9Of5Detail checks ETIN and then OrginalEtin, a
                                // property name used as spelled in the model.
                                case "DBSupEcoASec9Of5Detail":
                                    {
                                        // This type carries two IDs, ETIN and OrginalEtin, each
                                        // looked up on its own, ETIN first.
                                        DBSupEcoASec9Of5Detail recordSupEcoASec9Of5Detail = RowItem as DBSupEcoASec9Of5Detail;
                                        // The ETIN result does not decide whether OrginalEtin is
                                        // checked below.
                                        if (!string.IsNullOrEmpty(recordSupEcoASec9Of5Detail.ETIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Sets the ETIN flag only; OrginalEtinValidationFlag
                                                // is set by the second step.
                                                recordSupEcoASec9Of5Detail.ETINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoASec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoASec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // If ETIN and OrginalEtin hold the same GSTIN, this
                                                // step's saved insert is found by the OrginalEtin
                                                // step, which then refreshes it.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoASec9Of5Detail.ETIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before OrginalEtin is looked up, so the
                                                    // entry is visible to that step's query.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // ETIN refresh: the names come from this response
                                                    // and overwrite the entry's earlier values.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // After an ETIN failure the OrginalEtin step still
                                                // runs. If it fails as well, its text replaces this
                                                // one.
                                                recordSupEcoASec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoASec9Of5Detail.ETINValidationFlag = 2;
                                                recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                            }

                                            // Marking the record now keeps the ETIN outcome
                                            // pending in DatabaseContext even if the OrginalEtin
                                            // lookup throws.
                                            DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // OrginalEtin has its own flag and trade name. On failure
                                        // it writes the same ErrorMessage and ctlUploadFlag as the
                                        // ETIN lookup, so the later failure's text is the one
                                        // kept.
                                        if (!string.IsNullOrEmpty(recordSupEcoASec9Of5Detail.OrginalEtin))
                                        {
                                            // Discards the ETIN result before the OrginalEtin
                                            // lookup.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            // The shared TPSearch now holds OrginalEtin. For ETIN
                                            // "E1" and OrginalEtin "E2", the lookups are "E1" and
                                            // then "E2".
                                            TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // OrginalEtinValidationFlag records this ID on its
                                                // own; the ETIN flag set by the step above is not
                                                // touched.
                                                recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoASec9Of5Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoASec9Of5Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // Matched on OrginalEtin with the same taxpayer key
                                                // and normalisation as the ETIN step.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once like every other insert, so a repeat
                                                    // of this GSTIN later in the run is refreshed
                                                    // instead.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // Refresh for OrginalEtin. The entry keeps whatever
                                                    // Category it had, even if an ETIN step created it.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // An OrginalEtin failure sets its own flag to 2, and
                                                // ErrorMessage takes this lookup's text.
                                                recordSupEcoASec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 2;
                                                recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                            }

                                            // The second mark leaves the record Modified, and the
                                            // results of both steps go out in one save of
                                            // DatabaseContext.
                                            DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBSupEcoASec52Detail checks ETIN and then OrginalEtin, like the
                                // case above.
                                case "DBSupEcoASec52Detail":
                                    {
                                        // Two IDs again, ETIN and then OrginalEtin, on a
                                        // DBSupEcoASec52Detail record.
                                        DBSupEcoASec52Detail recordSupEcoASec52Detail = RowItem as DBSupEcoASec52Detail;
                                        // An empty ETIN skips only the first step; OrginalEtin is
                                        // still checked below.
                                        if (!string.IsNullOrEmpty(recordSupEcoASec52Detail.ETIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordSupEcoASec52Detail.ETIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Flag 1 on ETIN; the OrginalEtin flag is decided
                                                // separately.
                                                recordSupEcoASec52Detail.ETINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoASec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoASec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Example: a stored "XY9 " matches an ETIN of "xy9",
                                                // since both sides become "XY9" before they are
                                                // compared.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.ETIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoASec52Detail.ETIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once. If OrginalEtin holds the same
                                                    // GSTIN, the next step refreshes this entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // The ETIN failure text survives only if the
                                                // OrginalEtin step does not also fail.
                                                recordSupEcoASec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoASec52Detail.ETINValidationFlag = 2;
                                                recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                            }

                                            DatabaseContext.Entry(recordSupEcoASec52Detail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // Runs for a non-empty OrginalEtin whether ETIN was
                                        // absent, failed or succeeded.
                                        if (!string.IsNullOrEmpty(recordSupEcoASec52Detail.OrginalEtin))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            // OrginalEtin replaces ETIN as the search value on the
                                            // shared TPSearch.
                                            TPSearch.SearchGSTIN = recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // A successful OrginalEtin lookup sets only its own
                                                // flag and trade name.
                                                recordSupEcoASec52Detail.OrginalEtinValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordSupEcoASec52Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordSupEcoASec52Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Same taxpayer key and normalised comparison, this
                                                // time with OrginalEtin.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordSupEcoASec52Detail.OrginalEtin.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // The insert is saved before the pause and before
                                                    // the next row.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // OrginalEtin failure: flag 2 and "V", and its
                                                // outcome text replaces any ETIN error.
                                                recordSupEcoASec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordSupEcoASec52Detail.OrginalEtinValidationFlag = 2;
                                                recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                            }

                                            // Marks the row Modified for DatabaseContext; a mark
                                            // already made by the ETIN step changes nothing
                                            // further.
                                            DatabaseContext.Entry(recordSupEcoASec52Detail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomB2bDetail carries RTIN and STIN, each with its own flag
                                // and trade name, checked in that order.
                                case "DBEcomB2bDetail":
                                    {
                                        // DBEcomB2bDetail carries two IDs, and the writes for both
                                        // go through this one typed reference.
                                        DBEcomB2bDetail recordEcomB2bDetail = RowItem as DBEcomB2bDetail;
                                        // An empty RTIN skips the first step; STIN below is still
                                        // checked.
                                        if (!string.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Sets RTINValidationFlag only; STINValidationFlag
                                                // is set by the second step.
                                                recordEcomB2bDetail.RTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomB2bDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomB2bDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Master match for RTIN under the current taxpayer,
                                                // using upper-cased, trimmed text on both sides.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved now, so if STIN equals RTIN on this row, the
                                                    // STIN step refreshes the entry instead of inserting
                                                    // it.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // RTIN refresh: only the verification mark and the
                                                    // names change.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // This case writes the RTIN error text first, then
                                                // flag 2 and "V". A later STIN failure replaces the
                                                // text.
                                                recordEcomB2bDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomB2bDetail.RTINValidationFlag = 2;
                                                recordEcomB2bDetail.ctlUploadFlag = "V";
                                            }

                                            // Marks the row so the RTIN outcome stays pending in
                                            // DatabaseContext even if the STIN step throws.
                                            DatabaseContext.Entry(recordEcomB2bDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // Runs even when the RTIN lookup failed, and shares the
                                        // row's ErrorMessage with it.
                                        if (!string.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                        {
                                            // Fresh holder for the STIN lookup; the RTIN result is
                                            // not read again after this.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // STIN success sets only STINValidationFlag.
                                                // RTINValidationFlag keeps what the first step gave
                                                // it.
                                                recordEcomB2bDetail.STINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomB2bDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomB2bDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Same rule as for every ID: the taxpayer key plus
                                                // the upper-cased, trimmed GSTIN.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved per insert, so the next row that carries
                                                    // this STIN or RTIN refreshes the entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // A STIN failure replaces any RTIN error text. When
                                                // both lookups failed, both flags read 2.
                                                recordEcomB2bDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomB2bDetail.STINValidationFlag = 2;
                                                recordEcomB2bDetail.ctlUploadFlag = "V";
                                            }

                                            // Second Modified mark for the same row. Both outcomes
                                            // are saved together by DatabaseContext.
                                            DatabaseContext.Entry(recordEcomB2bDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomB2cDetail checks only STIN.
                                case "DBEcomB2cDetail":
                                    {
                                        // A single STIN check, writing to this record's STIN
                                        // fields.
                                        DBEcomB2cDetail recordEcomB2cDetail = RowItem as DBEcomB2cDetail;
                                        // Without a STIN there is no work: the row is neither
                                        // looked up nor marked Modified.
                                        if (!string.IsNullOrEmpty(recordEcomB2cDetail.STIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomB2cDetail.STIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // STIN flag 1. The trade name follows the usual
                                                // order: TradeName, then the legal name, then "".
                                                recordEcomB2cDetail.STINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomB2cDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomB2cDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }


                                                // Looks for an entry with this STIN under the
                                                // current taxpayer. An entry saved by an earlier row
                                                // in this run is found here.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2cDetail.STIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomB2cDetail.STIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Immediate save of the new entry, before the pause
                                                    // and the next row.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    // The existing entry is refreshed with this
                                                    // response's names, replacing the earlier ones.
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // STIN failure: error text, flag 2 and "V".
                                                // STINTradeName keeps its earlier value.
                                                recordEcomB2cDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomB2cDetail.STINValidationFlag = 2;
                                                recordEcomB2cDetail.ctlUploadFlag = "V";
                                            }

                                            // Marks the row Modified; its STIN outcome reaches the
                                            // database only with DatabaseContext's own save.
                                            DatabaseContext.Entry(recordEcomB2cDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomUrpToBDetail checks only RTIN.
                                case "DBEcomUrpToBDetail":
                                    {
                                        // Only RTIN is checked on this type. It writes
                                        // RTINValidationFlag and RTINTradeName.
                                        DBEcomUrpToBDetail recordEcomUrpToBDetail = RowItem as DBEcomUrpToBDetail;
                                        // A null or "" RTIN leaves the row as it was, with no
                                        // lookup and no Modified mark.
                                        if (!string.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // RTIN flag 1 is set before the names and the master
                                                // step, so it is already on the record if those
                                                // throw.
                                                recordEcomUrpToBDetail.RTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomUrpToBDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomUrpToBDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Finds an entry whose normalised GSTIN equals the
                                                // normalised RTIN under this TaxPayerID. Entries of
                                                // other taxpayers are ignored.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once, so the entry exists in the database
                                                    // before the next row's lookup starts.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // RTIN failure: the outcome text, flag 2 and "V".
                                                // RTINTradeName is kept.
                                                recordEcomUrpToBDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomUrpToBDetail.RTINValidationFlag = 2;
                                                recordEcomUrpToBDetail.ctlUploadFlag = "V";
                                            }

                                            // The record is marked Modified after the single RTIN
                                            // step, success or failure.
                                            DatabaseContext.Entry(recordEcomUrpToBDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomB2baDetail checks RTIN and then STIN, like
                                // DBEcomB2bDetail.
                                case "DBEcomB2baDetail":
                                    {
                                        // Two IDs, RTIN and then STIN, each with its own flag and
                                        // trade name on the DBEcomB2baDetail record.
                                        DBEcomB2baDetail recordDBEcomB2baDetail = RowItem as DBEcomB2baDetail;
                                        // An empty RTIN skips only the first step; the STIN check
                                        // below still runs.
                                        if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // RTINValidationFlag only. STIN's flag is decided by
                                                // the second step.
                                                recordDBEcomB2baDetail.RTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDBEcomB2baDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDBEcomB2baDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // If RTIN and STIN are the same GSTIN, this step's
                                                // saved insert is what the STIN query finds.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before the STIN step begins, so its query
                                                    // can see the entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // An RTIN failure is kept in ErrorMessage unless the
                                                // STIN lookup also fails.
                                                recordDBEcomB2baDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordDBEcomB2baDetail.RTINValidationFlag = 2;
                                                recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                            }

                                            DatabaseContext.Entry(recordDBEcomB2baDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // Runs for a non-empty STIN whatever happened to RTIN.
                                        if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // STIN success sets its own flag, leaving
                                                // RTINValidationFlag as the first step set it.
                                                recordDBEcomB2baDetail.STINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordDBEcomB2baDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordDBEcomB2baDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // STIN is matched under the same taxpayer key and
                                                // normalisation as RTIN.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved per insert, like every other master write in
                                                    // this handler.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // STIN failure replaces any RTIN error text on the
                                                // row.
                                                recordDBEcomB2baDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordDBEcomB2baDetail.STINValidationFlag = 2;
                                                recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                            }

                                            // Second Modified mark; both steps' results are saved
                                            // together when DatabaseContext is saved.
                                            DatabaseContext.Entry(recordDBEcomB2baDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomB2caDetail checks STIN and then OriginalSTIN.
                                case "DBEcomB2caDetail":
                                    {
                                        // Two IDs, STIN and then OriginalSTIN, on a
                                        // DBEcomB2caDetail record.
                                        DBEcomB2caDetail recordEcomB2caDetail = RowItem as DBEcomB2caDetail;
                                        // An empty STIN skips only the first step; OriginalSTIN is
                                        // still checked.
                                        if (!string.IsNullOrEmpty(recordEcomB2caDetail.STIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomB2caDetail.STIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // STINValidationFlag only.
                                                // OriginalSTINValidationFlag is set by the second
                                                // step.
                                                recordEcomB2caDetail.STINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomB2caDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomB2caDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // If STIN and OriginalSTIN hold the same GSTIN, this
                                                // step's saved insert is refreshed by the second
                                                // step.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.STIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomB2caDetail.STIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before the OriginalSTIN lookup, so that
                                                    // step's query sees this entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // A STIN failure's text stays in ErrorMessage unless
                                                // the OriginalSTIN lookup also fails.
                                                recordEcomB2caDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomB2caDetail.STINValidationFlag = 2;
                                                recordEcomB2caDetail.ctlUploadFlag = "V";
                                            }

                                            // Marking now keeps the STIN outcome pending even if
                                            // the OriginalSTIN step throws.
                                            DatabaseContext.Entry(recordEcomB2caDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // OriginalSTIN is looked up separately and sets
                                        // OriginalSTINValidationFlag. An empty OriginalSTIN leaves
                                        // that flag untouched.
                                        if (!string.IsNullOrEmpty(recordEcomB2caDetail.OriginalSTIN))
                                        {
                                            // Discards the STIN result before the second lookup.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Sets only OriginalSTIN's flag; STINValidationFlag
                                                // keeps the value from the step above.
                                                recordEcomB2caDetail.OriginalSTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomB2caDetail.OriginalSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomB2caDetail.OriginalSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Same taxpayer key and normalised comparison, now
                                                // with OriginalSTIN.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomB2caDetail.OriginalSTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved at once, so a repeat of this GSTIN later in
                                                    // the run refreshes the entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // OriginalSTIN failure: its flag becomes 2, "V" is
                                                // set, and its text replaces any STIN error.
                                                recordEcomB2caDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomB2caDetail.OriginalSTINValidationFlag = 2;
                                                recordEcomB2caDetail.ctlUploadFlag = "V";
                                            }

                                            // The row is marked Modified again, and both outcomes
                                            // go out in one DatabaseContext save.
                                            DatabaseContext.Entry(recordEcomB2caDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    break;
                                // DBEcomUrpToBaDetail checks RTIN and then OriginalRTIN.
                                case "DBEcomUrpToBaDetail":
                                    {
                                        // Two IDs, RTIN and then OriginalRTIN, on a
                                        // DBEcomUrpToBaDetail record.
                                        DBEcomUrpToBaDetail recordEcomUrpToBaDetail = RowItem as DBEcomUrpToBaDetail;
                                        // An empty RTIN skips the first step only; OriginalRTIN is
                                        // still checked below.
                                        if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                        {
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // RTIN flag 1, independent of
                                                // OriginalRTINValidationFlag.
                                                recordEcomUrpToBaDetail.RTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomUrpToBaDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomUrpToBaDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // If RTIN and OriginalRTIN are the same GSTIN, this
                                                // step's insert is found and refreshed by the second
                                                // step.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved before the OriginalRTIN step, so that step's
                                                    // query can see it.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // The RTIN error text stays only if the OriginalRTIN
                                                // lookup does not fail as well.
                                                recordEcomUrpToBaDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomUrpToBaDetail.RTINValidationFlag = 2;
                                                recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                            }

                                            DatabaseContext.Entry(recordEcomUrpToBaDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }

                                        // OriginalRTIN has its own flag and trade name and shares
                                        // ErrorMessage with the RTIN lookup.
                                        if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.OriginalRTIN))
                                        {
                                            // Fresh result holder for the OriginalRTIN lookup.
                                            txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim();

                                            txnRespWithObj = await TPSearch.SearchTaxPayer();

                                            if (txnRespWithObj.IsSuccess)
                                            {
                                                // Only OriginalRTIN's own flag is set;
                                                // RTINValidationFlag stays as the first step left
                                                // it.
                                                recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 1;
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcomUrpToBaDetail.OriginalRTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcomUrpToBaDetail.OriginalRTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // OriginalRTIN is matched under the same taxpayer
                                                // key and normalisation as RTIN.
                                                var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim());
                                                if (getRecord == null)
                                                {

                                                    var GstinMasterList = new GSTINMasterList();
                                                    GstinMasterList.TPClientId = TaxPayerID;
                                                    GstinMasterList.GSTIN = recordEcomUrpToBaDetail.OriginalRTIN.Trim().ToUpper();
                                                    GstinMasterList.IsVerified = "Y";
                                                    GstinMasterList.Category = "Customer";
                                                    GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }

                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                    // Saved per insert, before the pause that ends this
                                                    // row.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    getRecord.IsVerified = "Y";
                                                    getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                            {
                                                // OriginalRTIN failure: flag 2 and "V", and its text
                                                // replaces any RTIN error.
                                                recordEcomUrpToBaDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                                recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 2;
                                                recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                            }

                                            // The final pause for this row; the next distinct
                                            // record starts only after it ends.
                                            DatabaseContext.Entry(recordEcomUrpToBaDetail).State = EntityState.Modified;
                                            await Task.Delay(10);
                                        }
                                    }
                                    // Last case of the cell path. Execution continues with the
                                    // counter step and then the next distinct record.
                                    break;
                            }
                            // i advances for every distinct row. That includes rows whose type
                            // matched no case and rows whose GSTIN fields were all empty. Under a
                            // demo licence, such a first row uses up the allowance without any
                            // lookup.
                            i++;
                        }
                        // Ends the handler once the cell path is done. Without it, execution would
                        // fall into the row-mode loop below. That loop restarts i at 0 and also
                        // processes any SelectedItems, which would give a demo licence a second
                        // row and repeat lookups.
                        return;
                    }

                    // Row mode walks SelectedItems in the collection's own order. Count and each
                    // item are read from the live collection on every pass; the cell path instead
                    // works from a list built up front.
                    for (i = 0; i < sfGrid.SelectedItems.Count; i++)
                    {
                        // Same demo rule as the cell path: index 0 is processed and index 1
                        // breaks. Here i is the position in SelectedItems, so a first item that
                        // matches no case still uses up the demo allowance.
                        if (i == 1 && blnDemoVersion)
                        {
                            // Leaves the for loop. Nothing follows the loop inside the Yes branch,
                            // so the handler ends after the first item.
                            break;
                        }

                        // Same type-name dispatch as the cell path. Each case below checks the
                        // same fields, in the same order, as its cell-path counterpart.
                        switch (sfGrid.SelectedItems[i].GetType().Name)
                        {
                            // CTIN, then EcomCTIN, as in the cell path.
                            case "B2BInv":
                                {
                                    // The item is read from SelectedItems once, into recordB2b.
                                    // Both ID steps therefore act on this record, even if the
                                    // selection changes during an await.
                                    B2BInv recordB2b = sfGrid.SelectedItems[i] as B2BInv;
                                    // Null or "" CTIN skips the first step without a lookup.
                                    // EcomCTIN below is checked regardless.
                                    if (!string.IsNullOrEmpty(recordB2b.CTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2b.CTIN.ToUpper().Trim();

                                        // The shared TPSearch was set to this row's CTIN on the
                                        // line above, so the lookup is for this ID and not for the
                                        // previous item's.
                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Flag 1 is set on the record that SelectedItems held
                                            // at this index when the case began.
                                            recordB2b.CtinValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2b.CTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2b.CTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Master match for CTIN under the current TaxPayerID,
                                            // comparing upper-cased, trimmed text.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.CTIN.ToUpper().Trim());
                                            // Null means no entry for this GSTIN under this
                                            // taxpayer yet, so a new one is built below.
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2b.CTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Queues the new entry in SearchTaxPayerDBContext;
                                                // it is not in the database until the save that
                                                // follows.
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved per insert so that a repeated GSTIN later in
                                                // the run is found and updated, not inserted again.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // Refresh path: the entry found is re-marked "Y",
                                                // and its names are replaced from this response.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // Marks every column of the entry changed, so the
                                                // save writes them all.
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();

                                            }
                                        }
                                        else
                                        {
                                            // A failed CTIN lookup puts its outcome text on the
                                            // row, replacing any earlier text.
                                            recordB2b.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordB2b.CtinValidationFlag = 2;

                                            recordB2b.ctlUploadFlag = "V";
                                        }
                                        // Only marks the row. It is written when DatabaseContext
                                        // is saved.
                                        DatabaseContext.Entry(recordB2b).State = EntityState.Modified;
                                        // Hands the UI thread back for a moment after the CTIN
                                        // step. The item at index i is then read again by the
                                        // EcomCTIN step only through recordB2b.
                                        await Task.Delay(10);
                                    }

                                    // Checked whether or not the CTIN lookup succeeded. Both
                                    // lookups write the same ErrorMessage.
                                    if (!string.IsNullOrEmpty(recordB2b.EcomCTIN))
                                    {
                                        // Fresh holder for the EcomCTIN lookup; nothing from the
                                        // CTIN result is read after this.
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        // Replaces the CTIN value on the shared TPSearch. For CTIN
                                        // "A1" and EcomCTIN "B2", the calls search "A1" and then
                                        // "B2".
                                        TPSearch.SearchGSTIN = recordB2b.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Sets only the EcomCTIN flag. CtinValidationFlag
                                            // keeps what the CTIN step or an earlier run gave it.
                                            recordB2b.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2b.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2b.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // When EcomCTIN equals CTIN, the entry saved by the
                                            // CTIN step is found here and refreshed.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2b.EcomCTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2b.EcomCTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so a later item in SelectedItems
                                                // with the same GSTIN takes the refresh branch.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The refresh leaves TPClientId, GSTIN and Category
                                                // unchanged and writes the verification mark and the
                                                // names.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // EcomCTIN failure: flag 2 and "V", and its text
                                            // replaces any CTIN error written above.
                                            recordB2b.EcomCTINValidationFlag = 2;
                                            recordB2b.ctlUploadFlag = "V";
                                            recordB2b.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // A second Modified mark for the same row; its CTIN and
                                        // EcomCTIN results go out together in DatabaseContext's
                                        // next save.
                                        DatabaseContext.Entry(recordB2b).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                // Ends the case. The for loop then advances i to the next position
                                // in SelectedItems.
                                break;
                            // CTIN, then EcomCTIN.
                            case "B2BAInv":
                                {
                                    // The B2BAInv item at index i is captured once, and both of
                                    // its ID steps work on this reference.
                                    B2BAInv recordB2ba = sfGrid.SelectedItems[i] as B2BAInv;
                                    // Only null or "" skip the CTIN step. A value of spaces is
                                    // trimmed to "" and still sent.
                                    if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // CTIN flag 1 on the B2BAInv record; the EcomCTIN flag
                                            // is decided below.
                                            recordB2ba.CtinValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.CTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.CTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // Matched under the current TaxPayerID, so a CTIN
                                            // saved by a B2BInv item earlier in the run is found
                                            // here too.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2ba.CTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved immediately, so a repeat of this GSTIN in
                                                // the EcomCTIN step or in a later item is refreshed.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // Refresh: marked "Y", and the names are replaced,
                                                // LegalName becoming "" when the response has no
                                                // legal name.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A failure leaves CTINTradeName as it was; only the
                                            // flag, "V" and the text change.
                                            recordB2ba.CtinValidationFlag = 2;

                                            recordB2ba.ctlUploadFlag = "V";
                                            recordB2ba.ErrorMessage = txnRespWithObj.TxnOutcome;

                                        }
                                        // Marked Modified on both paths, so a failure's flag and
                                        // text are pending for DatabaseContext too.
                                        DatabaseContext.Entry(recordB2ba).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Runs for a non-empty EcomCTIN whatever the CTIN step did.
                                    if (!string.IsNullOrEmpty(recordB2ba.EcomCTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // EcomCTIN flag 1; CtinValidationFlag is left as the
                                            // CTIN step set it.
                                            recordB2ba.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // If the CTIN step saved this same GSTIN, the entry is
                                            // found here.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.EcomCTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2ba.EcomCTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, before this row's final pause.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // EcomCTIN failure: flag 2 and "V", and the text
                                            // replaces any CTIN error.
                                            recordB2ba.EcomCTINValidationFlag = 2;
                                            recordB2ba.ctlUploadFlag = "V";
                                            recordB2ba.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // The record stays Modified; both outcomes are saved
                                        // together by DatabaseContext.
                                        DatabaseContext.Entry(recordB2ba).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                }
                                break;
                            // Only EcomCTIN is checked.
                            case "B2CLInv":
                                {
                                    // The B2CLInv item at index i, captured once for its single
                                    // EcomCTIN step.
                                    B2CLInv recordB2cl = sfGrid.SelectedItems[i] as B2CLInv;
                                    // Without an EcomCTIN this item makes no lookup and is not
                                    // marked Modified, yet it still occupies index i for the demo
                                    // rule.
                                    if (!string.IsNullOrEmpty(recordB2cl.EcomCTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2cl.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Sets the EcomCTIN flag before the trade name and the
                                            // master, so it is already on the record if either of
                                            // those throws.
                                            recordB2cl.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2cl.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2cl.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Fetched for the refresh branch; the next line
                                            // decides between insert and refresh.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim());
                                            // Counts entries under the same filter as getRecord.
                                            // Zero inserts; any other count refreshes the entry
                                            // FirstOrDefault returned.
                                            if (SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cl.EcomCTIN.ToUpper().Trim()).Count() == 0)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2cl.EcomCTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so a later item with this EcomCTIN
                                                // finds the entry through the count above.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // Reached only when the count was non-zero, so
                                                // getRecord is the entry to refresh.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Failure keeps EcomCTINTradeName and writes flag 2,
                                            // "V" and the outcome text.
                                            recordB2cl.EcomCTINValidationFlag = 2;
                                            recordB2cl.ctlUploadFlag = "V";
                                            recordB2cl.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // Marks the item Modified in DatabaseContext, carrying
                                        // this step's result.
                                        DatabaseContext.Entry(recordB2cl).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // Only EcomCTIN is checked.
                            case "B2CLAInv":
                                {
                                    // The B2CLAInv item at index i, with a single EcomCTIN step.
                                    B2CLAInv recordB2cla = sfGrid.SelectedItems[i] as B2CLAInv;
                                    // An empty EcomCTIN leaves this item unchanged, with no
                                    // lookup.
                                    if (!string.IsNullOrEmpty(recordB2cla.EcomCTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2cla.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Flag 1 even if the response holds no names;
                                            // EcomCTINTradeName then becomes "".
                                            recordB2cla.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2cla.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2cla.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Null here leads to an insert, and a match to a
                                            // refresh, under this TaxPayerID.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cla.EcomCTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2cla.EcomCTIN.Trim().ToString();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so the entry is in the database
                                                // before the next item's lookup.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The refresh marks "Y" and takes both names from
                                                // this response.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Failure sets flag 2 and "V" and stores the outcome
                                            // text; the trade name is unchanged.
                                            recordB2cla.EcomCTINValidationFlag = 2;
                                            recordB2cla.ctlUploadFlag = "V";
                                            recordB2cla.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // Marks the item Modified for DatabaseContext's next save.
                                        DatabaseContext.Entry(recordB2cla).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // Only EcomCTIN is checked.
                            case "B2CSInv":
                                {
                                    // The B2CSInv item at index i, with a single EcomCTIN step.
                                    B2CSInv recordB2cs = sfGrid.SelectedItems[i] as B2CSInv;
                                    // The raw EcomCTIN is only tested here; the search uses an
                                    // upper-cased, trimmed copy, and the row value is not
                                    // rewritten.
                                    if (!string.IsNullOrEmpty(recordB2cs.EcomCTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2cs.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // EcomCTIN flag 1, set before the names and the master
                                            // work.
                                            recordB2cs.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2cs.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2cs.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Looks for an entry under the current taxpayer. An
                                            // entry from any earlier item or row type with the
                                            // same normalised GSTIN counts.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2cs.EcomCTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2cs.EcomCTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, independently of any save of
                                                // DatabaseContext.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // A found entry is re-marked "Y" whatever its
                                                // previous IsVerified value.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 marks the failed EcomCTIN. No master entry is
                                            // touched on this path.
                                            recordB2cs.EcomCTINValidationFlag = 2;
                                            recordB2cs.ctlUploadFlag = "V";
                                            recordB2cs.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // Marks the item Modified; until DatabaseContext is saved,
                                        // the outcome exists only on the in-memory record.
                                        DatabaseContext.Entry(recordB2cs).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // Only EcomCTIN is checked.
                            case "B2CSAInv":
                                {
                                    // The B2CSAInv item at index i, with the same single EcomCTIN
                                    // step as B2CSInv.
                                    B2CSAInv recordB2csa = sfGrid.SelectedItems[i] as B2CSAInv;
                                    // A missing EcomCTIN leaves earlier flags and text on the item
                                    // as they were.
                                    if (!string.IsNullOrEmpty(recordB2csa.EcomCTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2csa.EcomCTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // A success after an earlier failure sets the flag
                                            // back to 1, but leaves the old ErrorMessage and "V"
                                            // in place.
                                            recordB2csa.EcomCTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2csa.EcomCTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2csa.EcomCTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The match uses upper-cased, trimmed text on both
                                            // sides under the current TaxPayerID.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2csa.EcomCTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordB2csa.EcomCTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once; the pause and the next item wait
                                                // for it.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The refresh overwrites both names from this
                                                // response.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Failure replaces ErrorMessage with this lookup's
                                            // outcome text.
                                            recordB2csa.EcomCTINValidationFlag = 2;
                                            recordB2csa.ctlUploadFlag = "V";
                                            recordB2csa.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // One Modified mark per checked ID, which here means once
                                        // per item.
                                        DatabaseContext.Entry(recordB2csa).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // CGSTIN only.
                            case "CreditDebitRegistredDealer":
                                {
                                    // The CreditDebitRegistredDealer item at index i, whose ID is
                                    // CGSTIN.
                                    CreditDebitRegistredDealer recordCdn = sfGrid.SelectedItems[i] as CreditDebitRegistredDealer;
                                    // Without a CGSTIN the item passes with no lookup and no
                                    // Modified mark.
                                    if (!string.IsNullOrEmpty(recordCdn.CGSTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdn.CGSTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // CGSTIN flag 1, set before the trade name and the
                                            // master writes.
                                            recordCdn.CGSTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdn.CGSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdn.CGSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Same taxpayer key and normalisation as the invoice
                                            // cases, so invoices and notes for one GSTIN share one
                                            // entry.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CGSTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordCdn.CGSTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so a later item with the same
                                                // CGSTIN is refreshed instead of inserted.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The refresh replaces LegalName and TraderName with
                                                // this response's values.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Flag 2 and "V" on a failed CGSTIN; CGSTINTradeName
                                            // stays.
                                            recordCdn.CGSTINValidationFlag = 2;
                                            recordCdn.ctlUploadFlag = "V";
                                            recordCdn.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // Marks the note Modified in DatabaseContext; on success
                                        // the master change is already saved.
                                        DatabaseContext.Entry(recordCdn).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // CGSTIN only.
                            case "CreditDebitRegistredDealerAmendment":
                                {
                                    // The CreditDebitRegistredDealerAmendment item at index i,
                                    // using the same CGSTIN fields.
                                    CreditDebitRegistredDealerAmendment recordCdna = sfGrid.SelectedItems[i] as CreditDebitRegistredDealerAmendment;
                                    // A null or "" CGSTIN skips all work for this item.
                                    if (!string.IsNullOrEmpty(recordCdna.CGSTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdna.CGSTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Flag 1 even when the response has no usable name.
                                            recordCdna.CGSTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdna.CGSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdna.CGSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Finds an entry saved earlier in the run by any item
                                            // with the same normalised GSTIN.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CGSTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordCdna.CGSTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved per insert; a failure here stops the run,
                                                // and later items are not looked up.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // A refreshed entry keeps its stored GSTIN text;
                                                // only IsVerified and the names change.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A failure stores the outcome text and leaves
                                            // CGSTINTradeName as it was.
                                            recordCdna.CGSTINValidationFlag = 2;
                                            recordCdna.ctlUploadFlag = "V";
                                            recordCdna.ErrorMessage = txnRespWithObj.TxnOutcome;
                                        }

                                        // Pending in DatabaseContext until that context is saved.
                                        DatabaseContext.Entry(recordCdna).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // ETIN only.
                            case "DBSupEcoSec9Of5Detail":
                                {
                                    // The DBSupEcoSec9Of5Detail item at index i, whose one ID is
                                    // ETIN.
                                    DBSupEcoSec9Of5Detail recordSupEcoSec9Of5Detail = sfGrid.SelectedItems[i] as DBSupEcoSec9Of5Detail;
                                    // An empty ETIN leaves ETINValidationFlag and ETINTradeName
                                    // untouched.
                                    if (!string.IsNullOrEmpty(recordSupEcoSec9Of5Detail.ETIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // ETIN flag 1 is already set if the name or master
                                            // step throws.
                                            recordSupEcoSec9Of5Detail.ETINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoSec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoSec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // An entry created from any other ID field with the
                                            // same normalised text also matches here.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec9Of5Detail.ETIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoSec9Of5Detail.ETIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before the pause, so the next item's lookup
                                                // sees the entry in the database.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                // The found entry is marked "Y" and its names are
                                                // replaced.
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // This case writes the error text before the flag; the
                                            // stored values match the other cases.
                                            recordSupEcoSec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoSec9Of5Detail.ETINValidationFlag = 2;

                                            recordSupEcoSec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        // The ETIN outcome is marked for DatabaseContext's save.
                                        DatabaseContext.Entry(recordSupEcoSec9Of5Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // ETIN only.
                            case "DBSupEcoSec52Detail":
                                {
                                    // The DBSupEcoSec52Detail item at index i, with the same
                                    // single-ETIN step.
                                    DBSupEcoSec52Detail recordSupEcoSec52Detail = sfGrid.SelectedItems[i] as DBSupEcoSec52Detail;
                                    // Skipped when ETIN is null or "", though the item still
                                    // occupies index i for the demo rule.
                                    if (!string.IsNullOrEmpty(recordSupEcoSec52Detail.ETIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoSec52Detail.ETIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Each item with the same ETIN is looked up on its own
                                            // and gets its own flag.
                                            recordSupEcoSec52Detail.ETINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoSec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoSec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // A second item with the same ETIN finds the first
                                            // item's saved insert here.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoSec52Detail.ETIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoSec52Detail.ETIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Committed at once; master writes are not batched
                                                // across items.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // On failure, ETIN's flag becomes 2 and the earlier
                                            // ETINTradeName stays.
                                            recordSupEcoSec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoSec52Detail.ETINValidationFlag = 2;

                                            recordSupEcoSec52Detail.ctlUploadFlag = "V";
                                        }

                                        // Marked Modified whether the lookup succeeded or failed.
                                        DatabaseContext.Entry(recordSupEcoSec52Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // ETIN, then OrginalEtin, each with its own flag.
                            case "DBSupEcoASec9Of5Detail":
                                {
                                    // The DBSupEcoASec9Of5Detail item at index i, carrying ETIN
                                    // and then OrginalEtin.
                                    DBSupEcoASec9Of5Detail recordSupEcoASec9Of5Detail = sfGrid.SelectedItems[i] as DBSupEcoASec9Of5Detail;
                                    // The ETIN step does not decide whether OrginalEtin is
                                    // checked.
                                    if (!string.IsNullOrEmpty(recordSupEcoASec9Of5Detail.ETIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // ETIN flag only; OrginalEtinValidationFlag comes from
                                            // the second step.
                                            recordSupEcoASec9Of5Detail.ETINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoASec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoASec9Of5Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // When ETIN and OrginalEtin match, this step's insert
                                            // is what the second step refreshes.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.ETIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoASec9Of5Detail.ETIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before OrginalEtin is looked up, so its
                                                // query sees the entry.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // An ETIN failure's text survives unless the
                                            // OrginalEtin step also fails.
                                            recordSupEcoASec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoASec9Of5Detail.ETINValidationFlag = 2;
                                            recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Runs for a non-empty OrginalEtin whatever the ETIN step did.
                                    if (!string.IsNullOrEmpty(recordSupEcoASec9Of5Detail.OrginalEtin))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // OrginalEtin flag 1, leaving ETINValidationFlag as it
                                            // was set above.
                                            recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoASec9Of5Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoASec9Of5Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // Same taxpayer key and normalisation, now with
                                            // OrginalEtin.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec9Of5Detail.OrginalEtin.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoASec9Of5Detail.OrginalEtin.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, like every insert in this handler.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // OrginalEtin failure: its own flag goes to 2, and its
                                            // text replaces any ETIN error.
                                            recordSupEcoASec9Of5Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoASec9Of5Detail.OrginalEtinValidationFlag = 2;
                                            recordSupEcoASec9Of5Detail.ctlUploadFlag = "V";
                                        }

                                        // The record stays Modified; both outcomes go out in one
                                        // DatabaseContext save.
                                        DatabaseContext.Entry(recordSupEcoASec9Of5Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // ETIN, then OrginalEtin, each with its own flag.
                            case "DBSupEcoASec52Detail":
                                {
                                    // The DBSupEcoASec52Detail item at index i, with ETIN and
                                    // OrginalEtin.
                                    DBSupEcoASec52Detail recordSupEcoASec52Detail = sfGrid.SelectedItems[i] as DBSupEcoASec52Detail;
                                    // An empty ETIN skips only the first step.
                                    if (!string.IsNullOrEmpty(recordSupEcoASec52Detail.ETIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoASec52Detail.ETIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // ETIN flag 1; the OrginalEtin flag is decided
                                            // separately.
                                            recordSupEcoASec52Detail.ETINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoASec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoASec52Detail.ETINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Example: a stored "XY9 " matches an ETIN of "xy9",
                                            // since both sides become "XY9".
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.ETIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoASec52Detail.ETIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once; if OrginalEtin is the same GSTIN,
                                                // the next step refreshes it.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The ETIN error text is replaced if OrginalEtin also
                                            // fails.
                                            recordSupEcoASec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoASec52Detail.ETINValidationFlag = 2;
                                            recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordSupEcoASec52Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Checked for every non-empty OrginalEtin, whatever the ETIN
                                    // result.
                                    if (!string.IsNullOrEmpty(recordSupEcoASec52Detail.OrginalEtin))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Sets only OrginalEtin's own flag and trade name.
                                            recordSupEcoASec52Detail.OrginalEtinValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordSupEcoASec52Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordSupEcoASec52Detail.OrginalEtinTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // OrginalEtin matched under the current TaxPayerID
                                            // with normalised text.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordSupEcoASec52Detail.OrginalEtin.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordSupEcoASec52Detail.OrginalEtin.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before this item's last pause.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // OrginalEtin failure: flag 2 and "V", and its text
                                            // replaces any ETIN error.
                                            recordSupEcoASec52Detail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordSupEcoASec52Detail.OrginalEtinValidationFlag = 2;
                                            recordSupEcoASec52Detail.ctlUploadFlag = "V";
                                        }

                                        // Pause after the second step; the for loop then moves to
                                        // index i plus one.
                                        DatabaseContext.Entry(recordSupEcoASec52Detail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // RTIN, then STIN.
                            case "DBEcomB2bDetail":
                                {
                                    // The DBEcomB2bDetail item at index i, with RTIN and then
                                    // STIN.
                                    DBEcomB2bDetail recordEcomB2bDetail = sfGrid.SelectedItems[i] as DBEcomB2bDetail;
                                    // An empty RTIN skips the first step; STIN is still checked.
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.RTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.RTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // RTIN flag 1; STINValidationFlag is set by the second
                                            // step.
                                            recordEcomB2bDetail.RTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Master match for RTIN with upper-cased, trimmed text
                                            // under this taxpayer.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.RTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomB2bDetail.RTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved now, so a matching STIN on this item takes
                                                // the refresh branch.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A later STIN failure replaces this RTIN text.
                                            recordEcomB2bDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomB2bDetail.RTINValidationFlag = 2;
                                            recordEcomB2bDetail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordEcomB2bDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Runs for a non-empty STIN whatever happened to RTIN.
                                    if (!string.IsNullOrEmpty(recordEcomB2bDetail.STIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2bDetail.STIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // STIN flag 1; RTINValidationFlag is left as the first
                                            // step set it.
                                            recordEcomB2bDetail.STINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2bDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2bDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Same rule as for every ID: taxpayer key plus
                                            // normalised GSTIN.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2bDetail.STIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomB2bDetail.STIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved per insert, before the pause.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A STIN failure replaces any RTIN error; both flags
                                            // read 2 when both lookups failed.
                                            recordEcomB2bDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomB2bDetail.STINValidationFlag = 2;
                                            recordEcomB2bDetail.ctlUploadFlag = "V";
                                        }

                                        // Second Modified mark; both results are saved together by
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordEcomB2bDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // STIN only.
                            case "DBEcomB2cDetail":
                                {
                                    // The DBEcomB2cDetail item at index i, with a single STIN
                                    // step.
                                    DBEcomB2cDetail recordEcomB2cDetail = sfGrid.SelectedItems[i] as DBEcomB2cDetail;
                                    // Without a STIN the item is neither looked up nor marked
                                    // Modified.
                                    if (!string.IsNullOrEmpty(recordEcomB2cDetail.STIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2cDetail.STIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // STIN flag 1; the trade name comes from TradeName,
                                            // then the legal name, then "".
                                            recordEcomB2cDetail.STINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2cDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2cDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }


                                            // An entry saved by an earlier item in this run with
                                            // the same STIN is found here.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2cDetail.STIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomB2cDetail.STIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Immediate save of the new entry.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }

                                        }
                                        else
                                        {
                                            // STIN failure: text, flag 2 and "V"; STINTradeName
                                            // keeps its earlier value.
                                            recordEcomB2cDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomB2cDetail.STINValidationFlag = 2;
                                            recordEcomB2cDetail.ctlUploadFlag = "V";
                                        }

                                        // Marks the item Modified for DatabaseContext's own save.
                                        DatabaseContext.Entry(recordEcomB2cDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // RTIN only.
                            case "DBEcomUrpToBDetail":
                                {
                                    // The DBEcomUrpToBDetail item at index i, where only RTIN is
                                    // checked.
                                    DBEcomUrpToBDetail recordEcomUrpToBDetail = sfGrid.SelectedItems[i] as DBEcomUrpToBDetail;
                                    // A null or "" RTIN leaves the item untouched.
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBDetail.RTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBDetail.RTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // RTIN flag 1, set before the names and the master
                                            // step.
                                            recordEcomUrpToBDetail.RTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Entries of other taxpayers with the same GSTIN are
                                            // ignored by this match.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBDetail.RTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomUrpToBDetail.RTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so the entry exists before the next
                                                // item's lookup.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // RTIN failure: outcome text, flag 2 and "V";
                                            // RTINTradeName is kept.
                                            recordEcomUrpToBDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomUrpToBDetail.RTINValidationFlag = 2;
                                            recordEcomUrpToBDetail.ctlUploadFlag = "V";
                                        }

                                        // Marked Modified after the single RTIN step, on either
                                        // path.
                                        DatabaseContext.Entry(recordEcomUrpToBDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // RTIN, then STIN.
                            case "DBEcomB2baDetail":
                                {
                                    // The DBEcomB2baDetail item at index i, with RTIN and then
                                    // STIN.
                                    DBEcomB2baDetail recordDBEcomB2baDetail = sfGrid.SelectedItems[i] as DBEcomB2baDetail;
                                    // An empty RTIN skips only the first step.
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.RTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.RTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // RTIN flag only; STIN's flag comes from the second
                                            // step.
                                            recordDBEcomB2baDetail.RTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // If RTIN and STIN are the same GSTIN, this step's
                                            // insert is found by the STIN query.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.RTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordDBEcomB2baDetail.RTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before the STIN step so its query can see
                                                // it.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Kept in ErrorMessage unless the STIN lookup also
                                            // fails.
                                            recordDBEcomB2baDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordDBEcomB2baDetail.RTINValidationFlag = 2;
                                            recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Runs for a non-empty STIN whatever the RTIN outcome.
                                    if (!string.IsNullOrEmpty(recordDBEcomB2baDetail.STIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordDBEcomB2baDetail.STIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // STIN flag 1; RTINValidationFlag is unchanged here.
                                            recordDBEcomB2baDetail.STINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordDBEcomB2baDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // STIN matched under the same key and normalisation as
                                            // RTIN.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordDBEcomB2baDetail.STIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordDBEcomB2baDetail.STIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved per insert, like every master write here.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // A STIN failure replaces any RTIN error text.
                                            recordDBEcomB2baDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordDBEcomB2baDetail.STINValidationFlag = 2;
                                            recordDBEcomB2baDetail.ctlUploadFlag = "V";
                                        }

                                        // Both steps' results are pending together in
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordDBEcomB2baDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // STIN, then OriginalSTIN, which has its own validation flag.
                            case "DBEcomB2caDetail":
                                {
                                    // The DBEcomB2caDetail item at index i, with STIN and then
                                    // OriginalSTIN.
                                    DBEcomB2caDetail recordEcomB2caDetail = sfGrid.SelectedItems[i] as DBEcomB2caDetail;
                                    // An empty STIN skips the first step; OriginalSTIN is still
                                    // checked.
                                    if (!string.IsNullOrEmpty(recordEcomB2caDetail.STIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2caDetail.STIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // STIN flag only; OriginalSTINValidationFlag comes
                                            // from the second step.
                                            recordEcomB2caDetail.STINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2caDetail.STINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2caDetail.STINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }


                                            // When STIN equals OriginalSTIN, the second step
                                            // refreshes the entry this step saves.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.STIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomB2caDetail.STIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before the OriginalSTIN lookup.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // The STIN error text is replaced if OriginalSTIN also
                                            // fails.
                                            recordEcomB2caDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomB2caDetail.STINValidationFlag = 2;
                                            recordEcomB2caDetail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordEcomB2caDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // An empty OriginalSTIN leaves OriginalSTINValidationFlag
                                    // untouched.
                                    if (!string.IsNullOrEmpty(recordEcomB2caDetail.OriginalSTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Sets only OriginalSTIN's own flag and trade name.
                                            recordEcomB2caDetail.OriginalSTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomB2caDetail.OriginalSTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomB2caDetail.OriginalSTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // Same taxpayer key and normalised comparison, with
                                            // OriginalSTIN.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomB2caDetail.OriginalSTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomB2caDetail.OriginalSTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved at once, so a repeat of this GSTIN later is
                                                // refreshed.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // OriginalSTIN failure: flag 2 and "V", and its text
                                            // replaces any STIN error.
                                            recordEcomB2caDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomB2caDetail.OriginalSTINValidationFlag = 2;
                                            recordEcomB2caDetail.ctlUploadFlag = "V";
                                        }

                                        // The item stays Modified; both outcomes go out in one
                                        // DatabaseContext save.
                                        DatabaseContext.Entry(recordEcomB2caDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                break;
                            // RTIN, then OriginalRTIN, each with its own flag and trade name.
                            case "DBEcomUrpToBaDetail":
                                {
                                    // The DBEcomUrpToBaDetail item at index i, with RTIN and then
                                    // OriginalRTIN.
                                    DBEcomUrpToBaDetail recordEcomUrpToBaDetail = sfGrid.SelectedItems[i] as DBEcomUrpToBaDetail;
                                    // An empty RTIN skips only the first step.
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.RTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.RTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // RTIN flag 1, independent of
                                            // OriginalRTINValidationFlag.
                                            recordEcomUrpToBaDetail.RTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBaDetail.RTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBaDetail.RTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // If RTIN equals OriginalRTIN, the second step
                                            // refreshes the entry saved here.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.RTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomUrpToBaDetail.RTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved before the OriginalRTIN step, so that step's
                                                // query sees it.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // Kept in ErrorMessage only if OriginalRTIN does not
                                            // also fail.
                                            recordEcomUrpToBaDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomUrpToBaDetail.RTINValidationFlag = 2;
                                            recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                        }

                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }

                                    // Runs for a non-empty OriginalRTIN whatever happened to RTIN.
                                    if (!string.IsNullOrEmpty(recordEcomUrpToBaDetail.OriginalRTIN))
                                    {
                                        txnRespWithObj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim();

                                        txnRespWithObj = await TPSearch.SearchTaxPayer();

                                        if (txnRespWithObj.IsSuccess)
                                        {
                                            // Sets only OriginalRTIN's flag; RTINValidationFlag
                                            // stays as set above.
                                            recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 1;
                                            if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcomUrpToBaDetail.OriginalRTINTradeName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcomUrpToBaDetail.OriginalRTINTradeName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // OriginalRTIN matched under the current TaxPayerID
                                            // with normalised text.
                                            var getRecord = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcomUrpToBaDetail.OriginalRTIN.ToUpper().Trim());
                                            if (getRecord == null)
                                            {

                                                var GstinMasterList = new GSTINMasterList();
                                                GstinMasterList.TPClientId = TaxPayerID;
                                                GstinMasterList.GSTIN = recordEcomUrpToBaDetail.OriginalRTIN.Trim().ToUpper();
                                                GstinMasterList.IsVerified = "Y";
                                                GstinMasterList.Category = "Customer";
                                                GstinMasterList.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    GstinMasterList.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(GstinMasterList);
                                                // Saved per insert before the final pause.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                getRecord.IsVerified = "Y";
                                                getRecord.LegalName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(txnRespWithObj?.RespObj?.TradeName ?? ""))
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    getRecord.TraderName = txnRespWithObj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(getRecord).State = EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            // OriginalRTIN failure: flag 2 and "V", and its text
                                            // replaces any RTIN error.
                                            recordEcomUrpToBaDetail.ErrorMessage = txnRespWithObj.TxnOutcome;
                                            recordEcomUrpToBaDetail.OriginalRTINValidationFlag = 2;
                                            recordEcomUrpToBaDetail.ctlUploadFlag = "V";
                                        }

                                        // The item is marked Modified again; both outcomes are
                                        // saved together.
                                        DatabaseContext.Entry(recordEcomUrpToBaDetail).State = EntityState.Modified;
                                        await Task.Delay(10);
                                    }
                                }
                                // Last case of the row path. After it the for loop, the Yes branch
                                // and the handler end. This method does not call SaveChanges on
                                // DatabaseContext, so the row changes stay pending there.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run here. Causes include a failed cast, a failed
                // SaveChanges, or an error from the lookup call. Rows and master entries handled
                // before the exception keep their changes. The error is only logged, and the user
                // sees no message.
                Logger.Error(ex);
            }
        }
    }
}
