/*
 * Fills in party names for the rows a user has selected in a GSTR2Upload grid by looking up each
 * row's GSTIN through a SearchTaxpayer object, then records the result in the GSTIN master list. A
 * single context-menu handler does all the work: it finds the grid from the menu, decides whether
 * a demo licence limits the run to one row, asks for confirmation, and then walks either the
 * distinct rows behind the selected cells or the selected rows. For each row it picks one of seven
 * record types by runtime class name and awaits the search one row at a time. On success it sets
 * the row's trade-name field and inserts or updates the master entry through
 * SearchTaxPayerDBContext, saving at once. On failure the search outcome goes into the row's
 * ErrorMessage. Each searched row is only marked Modified on DatabaseContext, so its new values
 * reach the database only when SaveChanges is later called on that context.
 */
using GenerateUDIN;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr2;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using Syncfusion.XlsIO;
using System.Data;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Controls.Primitives;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Windows.Threading;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Click handler for a context-menu item. It is async void, so the caller does not wait for
        /// it, and the try/catch below is the only place its exceptions are handled. Rows are
        /// processed strictly one after another: each search is awaited before the next row starts.
        /// That matters because all rows share one SearchTaxpayer instance whose SearchGSTIN is
        /// overwritten per row. Nothing is returned; results appear as changed properties on the
        /// grid's row objects and as saved GSTIN master entries.
        /// </summary>
        private async void GetNameFromGSTINForSelectedRow(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The menu item's Parent must be a ContextMenu and its PlacementTarget an
                // SfDataGrid. If the item is attached anywhere else, one of these casts throws and
                // the catch at the end logs it before any prompt is shown.
                System.Windows.Controls.ContextMenu cm = (System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent;
                // PlacementTarget is the element the context menu was opened on, so the same
                // handler serves whichever grid owns the menu; every later selection read comes
                // from this grid.
                SfDataGrid sfGrid = (SfDataGrid)cm.PlacementTarget;
                var test1 = sfGrid.ItemsSource;
                #region search taxpayer code
                // One search object is built per click and reused for every row. Its
                // DatabaseContext and GstSession are copied from this control before any search
                // runs, and SearchGSTIN is the only property changed between rows.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                TPSearch.DatabaseContext = this.SearchTaxPayerDBContext;
                TPSearch.GstSession = this.GstSession;
                bool blnDemoVersion = false;
                // The licence check's result is written back into the control's LicenseVersion, so
                // running this handler also refreshes that flag for any other code on the control
                // that reads it.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, this.FY, this.LicenseVersion);
                // Demo mode applies when any of three conditions holds: the financial-year licence
                // check returned false, LicenseYear is null or empty, or LicenseYear contains the
                // text Demo (a case-sensitive Contains). For example, LicenseVersion true with an
                // empty LicenseYear still gives demo mode. In demo mode only the first selected
                // row is visited further down.
                if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    blnDemoVersion = true;
                }
                #endregion
                // Holds the latest search response. Each row's awaited result replaces it, so
                // after the loops it holds only the outcome for the last row searched.
                TxnRespWithObj<SearchTaxPayer> SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                // The prompt is shown before the selection is read. Answering No or closing the
                // box leaves every row and the master list untouched. The prompt appears in demo
                // mode as well.
                var MessageBoxResponse = System.Windows.MessageBox.Show("Get Name from GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." +
                                                                Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API?", "GalreRen GST - Get Name from GSTIN", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (MessageBoxResponse == MessageBoxResult.Yes)
                {
                    // The grid can select by cell or by row. In cell mode the selection is a set
                    // of cells, several of which may belong to one row, so rows are gathered and
                    // de-duplicated first. Any other selection unit goes to the SelectedItems loop
                    // in the else branch.
                    if(sfGrid.SelectionUnit== GridSelectionUnit.Cell)
                    {
                        // Each selected cell carries its row's data object in RowData, so setting
                        // properties on that object changes the item in the grid's source rather
                        // than a copy made here.
                        var selectedCells = sfGrid.GetSelectedCells();
                        List<object> lstRowItems = new List<object>();
                        foreach (var item in selectedCells)
                        {
                            lstRowItems.Add(item.RowData);
                        }
                        // Distinct with the default equality comparer keeps one entry per row
                        // object, in first-seen order. Example: three selected cells in row A and
                        // two in row B give five RowData entries, reduced to [A, B], so A and B
                        // are each searched once instead of three and two times.
                        var lstUniqueListByReferenceEquality = lstRowItems.Distinct().ToList();
                        // Counts rows visited, not rows searched. It rises for every row,
                        // including rows of an unhandled type or with an empty GSTIN, and its only
                        // use is the demo cut-off.
                        int count = 0;
                        // An empty cell selection yields an empty list, and the method then ends
                        // without searching anything.
                        if (lstUniqueListByReferenceEquality!=null && lstUniqueListByReferenceEquality.Count > 0)
                        {
                            foreach (object RowItem in lstUniqueListByReferenceEquality)
                            {
                                // The check runs at the top of each pass, after the previous pass
                                // incremented count, so in demo mode exactly the first distinct
                                // row is visited. If that first row has an empty GSTIN or an
                                // unhandled type, the demo run ends without any search at all.
                                if (count == 1 && blnDemoVersion)
                                {
                                    break;
                                }
                                // Dispatch uses only the runtime class's simple name, not its
                                // namespace. A row whose class name matches none of the seven
                                // cases passes through the switch with no effect, though it still
                                // uses up a slot in count.
                                switch (RowItem.GetType().Name)
                                {
                                    case "B2BInv":
                                        // The as-cast gives the row typed as B2BInv so its CTIN,
                                        // CTINTradeName and ErrorMessage can be read and set.
                                        EvviTo.Core.Gstr2.B2BInv record = RowItem as EvviTo.Core.Gstr2.B2BInv;
                                        // Rows whose CTIN is null or empty are skipped silently:
                                        // no search, no ErrorMessage and no state change. A CTIN
                                        // made only of spaces passes this test and is searched as
                                        // an empty string after Trim.
                                        if (!string.IsNullOrEmpty(record.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            // The search key is upper-cased and trimmed, so ' ab12
                                            // ' is sent as 'AB12'. The row's own CTIN is not
                                            // changed.
                                            TPSearch.SearchGSTIN = record.CTIN.ToUpper().Trim();
                                            // Awaiting here returns control to the UI thread's
                                            // dispatcher while the lookup runs, and the loop
                                            // resumes with the next statement once the response
                                            // arrives. An exception from the search ends the whole
                                            // run through the outer catch, and rows handled before
                                            // it keep their changes.
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            // On failure the row's ErrorMessage receives the
                                            // response's TxnOutcome text, and neither the row name
                                            // nor the master list is touched. On success
                                            // ErrorMessage is left unchanged.
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                // The row name is the first non-empty of TradeName
                                                // and BusinessLegalName, else an empty string.
                                                // Example: TradeName '' with BusinessLegalName 'X
                                                // Ltd' gives 'X Ltd'. If the response carries no
                                                // RespObj, both lookups yield '' and CTINTradeName
                                                // is set to ''.
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    record.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Finds the master entry for the current taxpayer
                                                // (TaxPayerID) whose GSTIN equals the row's after
                                                // both sides are upper-cased and trimmed, so 'ab12 '
                                                // in the master matches 'AB12' in the row. Entries
                                                // of other taxpayers with the same GSTIN are
                                                // ignored. If several match, FirstOrDefault returns
                                                // one and only that one is updated.
                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == record.CTIN.ToUpper().Trim() );
                                                // No match means the GSTIN is new for this taxpayer,
                                                // so a fresh entry is created. Otherwise the
                                                // existing entry is overwritten with the names from
                                                // this response.
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // In this branch the GSTIN is stored exactly as the
                                                    // row holds it, without trimming or upper-casing.
                                                    // The CreditDebit branches store a normalized value
                                                    // instead. The case-insensitive lookup above finds
                                                    // either form.
                                                    newItem.GSTIN = record.CTIN;
                                                    newItem.IsVerified = "Y";
                                                    // Every entry created in this method is tagged
                                                    // Vendor and marked verified with Y, whichever of
                                                    // the seven row types triggered it.
                                                    newItem.Category = "Vendor";
                                                    // LegalName takes BusinessLegalName, or '' when
                                                    // absent, whereas TraderName below uses the same
                                                    // trade-name-first choice as the row's name field.
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    // The insert is saved at once, per row, on
                                                    // SearchTaxPayerDBContext. Saving before the next
                                                    // row matters: if two selected rows share a GSTIN,
                                                    // the second lookup finds this saved entry and
                                                    // updates it instead of adding a second one.
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    // An existing entry gets IsVerified set to Y and
                                                    // both names replaced, even if it held other names
                                                    // before. Its TPClientId, GSTIN and Category stay as
                                                    // they were.
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    // Setting the state to Modified makes the save write
                                                    // every column of the entry, not just the changed
                                                    // ones. The save follows immediately, so each row's
                                                    // master change is committed before the next search
                                                    // starts.
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }

                                            }
                                            else
                                                record.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // The row belongs to DatabaseContext, a different
                                            // context from the master list. Setting its state to
                                            // Modified attaches the row if needed and flags all
                                            // its properties. No SaveChanges is called on
                                            // DatabaseContext in this method, so the new name or
                                            // error message reaches the database only when that
                                            // context is saved later. This line runs after failed
                                            // searches as well as successful ones.
                                            DatabaseContext.Entry(record).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        // The 10 ms pause runs for every B2BInv row, including
                                        // rows skipped for an empty CTIN, and yields to the
                                        // dispatcher between rows. Fifty selected rows add about
                                        // half a second in total.
                                        await Task.Delay(10);
                                        break;

                                    // B2BAInv rows follow the same steps as B2BInv: search on
                                    // CTIN, fill CTINTradeName, insert or update the master entry,
                                    // and mark the row Modified. A change to the name rules or
                                    // master fields must be made in each case here and again in
                                    // the row-selection loop further down.
                                    case "B2BAInv":
                                        EvviTo.Core.Gstr2.B2BAInv recordB2ba = RowItem as EvviTo.Core.Gstr2.B2BAInv;
                                        // As in the B2BInv case, a null or empty CTIN skips the
                                        // search and leaves the row unmarked.
                                        if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            // Only SearchGSTIN changes between rows; the shared
                                            // search object keeps the session and context set at
                                            // the start.
                                            TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordB2ba.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordB2ba.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // The key is again the pair of TaxPayerID and
                                                // normalized GSTIN, so an entry saved for an earlier
                                                // row in this same run is found here.
                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // The raw CTIN is stored for new B2BAInv master
                                                    // entries.
                                                    newItem.GSTIN = recordB2ba.CTIN;
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    // Saved immediately; if this save throws, the catch
                                                    // below ends the run and the later rows are not
                                                    // visited.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    // The whole entry is flagged Modified, and the save
                                                    // that follows commits it before the next row.
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }

                                            }
                                            else
                                                recordB2ba.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // Failed and successful B2BAInv searches both leave
                                            // the row flagged Modified on DatabaseContext.
                                            DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        // The pause runs here even when the CTIN was empty.
                                        await Task.Delay(10);
                                        break;

                                    // CreditDebit rows also expose CTIN and CTINTradeName, so the
                                    // flow matches the B2B cases. The one difference is how the
                                    // GSTIN of a new master entry is stored.
                                    case "CreditDebit":
                                        EvviTo.Core.Gstr2.CreditDebit recordCdn = RowItem as EvviTo.Core.Gstr2.CreditDebit;
                                        // A null or empty CTIN leaves this CreditDebit row
                                        // untouched.
                                        if (!string.IsNullOrEmpty(recordCdn.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordCdn.CTIN.ToUpper().Trim();
                                            // The response decides between filling the name and
                                            // writing TxnOutcome into ErrorMessage.
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordCdn.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordCdn.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Lookup on TaxPayerID and the upper-cased, trimmed
                                                // CTIN.
                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // New entries from this branch store the GSTIN
                                                    // trimmed and upper-cased, so ' ab12' is saved as
                                                    // 'AB12'. Trim runs before ToUpper here, but the
                                                    // result equals the search key.
                                                    newItem.GSTIN = recordCdn.CTIN.Trim().ToUpper();
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    // Insert committed per row on
                                                    // SearchTaxPayerDBContext.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    // The existing entry is written back in full by the
                                                    // save below.
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                                recordCdn.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // The row is marked for a later save on
                                            // DatabaseContext, whatever the search outcome.
                                            DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        // Pause and yield before the next row.
                                        await Task.Delay(10);
                                        break;

                                    // CreditDebitAmendment mirrors CreditDebit, including the
                                    // normalized GSTIN stored for new master entries.
                                    case "CreditDebitAmendment":
                                        EvviTo.Core.Gstr2.CreditDebitAmendment recordCdna = RowItem as EvviTo.Core.Gstr2.CreditDebitAmendment;
                                        // An empty CTIN skips the row without a search or a
                                        // pause-free exit; the pause below still runs.
                                        if (!string.IsNullOrEmpty(recordCdna.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordCdna.CTIN.ToUpper().Trim();
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordCdna.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordCdna.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // Stored normalized, as in the CreditDebit branch.
                                                    newItem.GSTIN = recordCdna.CTIN.Trim().ToUpper();
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                                recordCdna.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // Flagged Modified on DatabaseContext; nothing here
                                            // saves that context.
                                            DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        await Task.Delay(10);
                                        break;

                                    // CDNur rows carry the searched value in RTIN rather than CTIN
                                    // and receive the name in RTINTradeName. New master entries
                                    // are still tagged Vendor.
                                    case "CDNur":
                                        EvviTo.Core.Gstr2.CDNur recordCdnur = RowItem as EvviTo.Core.Gstr2.CDNur;
                                        // The empty check here is on RTIN; a CDNur row without
                                        // RTIN is skipped.
                                        if (!string.IsNullOrEmpty(recordCdnur.RTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            // RTIN is upper-cased and trimmed for the search key,
                                            // the same as CTIN in the other cases.
                                            TPSearch.SearchGSTIN = recordCdnur.RTIN.ToUpper().Trim();
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    // RTINTradeName takes the same trade-name-first
                                                    // choice as the CTINTradeName fields.
                                                    recordCdnur.RTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordCdnur.RTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // The master lookup compares against RTIN,
                                                // normalized on both sides.
                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdnur.RTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // The raw RTIN is stored as the master GSTIN.
                                                    newItem.GSTIN = recordCdnur.RTIN;
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    // Insert committed at once, so a later row with the
                                                    // same RTIN updates this entry.
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                                recordCdnur.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // The CDNur row is flagged for a later save on
                                            // DatabaseContext.
                                            DatabaseContext.Entry(recordCdnur).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        // The pause also follows skipped CDNur rows.
                                        await Task.Delay(10);
                                        break;

                                    // EcomDetails rows use CTIN and CTINTradeName like the B2B
                                    // cases and store the raw CTIN in new master entries.
                                    case "EcomDetails":
                                        EvviTo.Core.Gstr2.EcomDetails recordEcom = RowItem as EvviTo.Core.Gstr2.EcomDetails;
                                        // A null or empty CTIN skips this EcomDetails row.
                                        if (!string.IsNullOrEmpty(recordEcom.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcom.CTIN.ToUpper().Trim();
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcom.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcom.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                // Same taxpayer-scoped, case-insensitive match on
                                                // CTIN.
                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcom.CTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // Raw CTIN stored, without trimming or upper-casing.
                                                    newItem.GSTIN = recordEcom.CTIN;
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                                recordEcom.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // Marked Modified after either outcome of the search.
                                            DatabaseContext.Entry(recordEcom).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        await Task.Delay(10);
                                        break;

                                    // EcomaDetails repeats the EcomDetails steps for its own
                                    // class. It is the last recognised type; rows of any other
                                    // class fall past the switch.
                                    case "EcomaDetails":
                                        EvviTo.Core.Gstr2.EcomaDetails recordEcoma = RowItem as EvviTo.Core.Gstr2.EcomaDetails;
                                        // Rows with no CTIN are skipped here as well.
                                        if (!string.IsNullOrEmpty(recordEcoma.CTIN))
                                        {
                                            SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                            TPSearch.SearchGSTIN = recordEcoma.CTIN.ToUpper().Trim();
                                            SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                            if (SearchTaxPayerobj.IsSuccess)
                                            {
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    recordEcoma.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    recordEcoma.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }

                                                var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcoma.CTIN.ToUpper().Trim() );
                                                if (gstinMaster == null)
                                                {
                                                    EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                    newItem.TPClientId = TaxPayerID;
                                                    // Raw CTIN stored for new EcomaDetails master
                                                    // entries.
                                                    newItem.GSTIN = recordEcoma.CTIN;
                                                    newItem.IsVerified = "Y";
                                                    newItem.Category = "Vendor";
                                                    newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                                else
                                                {
                                                    //Update Name where GSTIN is Verifed.
                                                    gstinMaster.IsVerified = "Y";
                                                    gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                    }
                                                    else
                                                    {
                                                        gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                    }
                                                    SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                    SearchTaxPayerDBContext.SaveChanges();
                                                }
                                            }
                                            else
                                                recordEcoma.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                            // The row waits on DatabaseContext for a later save.
                                            DatabaseContext.Entry(recordEcoma).State = System.Data.Entity.EntityState.Modified;
                                        }
                                        // Last pause of the switch; control then reaches the
                                        // counter below.
                                        await Task.Delay(10);
                                        break;
                                }
                                // Incremented after the switch whatever happened inside it, which
                                // is what lets the demo check stop the loop after one row.
                                count++;
                            }
                        }
                    }
                    else
                    {
                        // Row-selection mode: SelectedItems holds one entry per selected row, so
                        // no de-duplication is needed. Count() is evaluated again on each pass,
                        // and items are read by index in the order SelectedItems holds them.
                        for (int i = 0; i < sfGrid.SelectedItems.Count(); i++)
                        {
                            // Demo cut-off by index: i reaches 1 only after the first item is
                            // done, so at most one row is visited. As in cell mode, an unusable
                            // first row ends the demo run without any search.
                            if (i == 1 && blnDemoVersion)
                            {
                                break;
                            }
                            // Same type-name dispatch as the cell loop. Each case below matches
                            // its counterpart there and differs only in reading the row from
                            // SelectedItems[i].
                            switch (sfGrid.SelectedItems[i].GetType().Name)
                            {
                                case "B2BInv":
                                    // The selected item is itself the row object, so no RowData
                                    // step is needed.
                                    EvviTo.Core.Gstr2.B2BInv record = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.B2BInv;
                                    // A null or empty CTIN skips this row without a search; the 10
                                    // ms pause below still runs.
                                    if (!string.IsNullOrEmpty(record.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = record.CTIN.ToUpper().Trim();
                                        // Awaited one row at a time, so the shared TPSearch never
                                        // has two lookups in flight with different SearchGSTIN
                                        // values.
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                // Same choice as the cell loop: TradeName if
                                                // non-empty, else BusinessLegalName, else ''.
                                                record.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                record.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            // The key is TaxPayerID plus normalized GSTIN; a
                                            // master entry saved for an earlier row in this run is
                                            // found here.
                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == record.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                // Raw CTIN stored, as in the cell-mode B2BInv case.
                                                newItem.GSTIN = record.CTIN;
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                // Saved per row on SearchTaxPayerDBContext; a
                                                // failure here is caught below and stops the
                                                // remaining rows.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                // Flagging the whole entry as Modified writes every
                                                // column on the save that follows.
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }

                                        }
                                        else
                                            record.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // Marked on DatabaseContext only; persisting the row's new
                                        // name or error needs a later SaveChanges on that context.
                                        DatabaseContext.Entry(record).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    // Pause and yield between rows, also taken for rows skipped by
                                    // the empty-CTIN check.
                                    await Task.Delay(10);
                                    break;

                                case "B2BAInv":
                                    // B2BAInv in row mode follows the same CTIN-based flow as the
                                    // B2BInv case just above.
                                    EvviTo.Core.Gstr2.B2BAInv recordB2ba = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.B2BAInv;
                                    if (!string.IsNullOrEmpty(recordB2ba.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordB2ba.CTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                // Raw CTIN stored for new B2BAInv master entries.
                                                newItem.GSTIN = recordB2ba.CTIN;
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }

                                        }
                                        else
                                            recordB2ba.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // Successful and failed searches both leave the B2BAInv
                                        // row flagged Modified.
                                        DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    break;

                                case "CreditDebit":
                                    // CreditDebit in row mode is identical to its cell-mode
                                    // counterpart.
                                    EvviTo.Core.Gstr2.CreditDebit recordCdn = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.CreditDebit;
                                    if (!string.IsNullOrEmpty(recordCdn.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdn.CTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdn.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdn.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                // Normalized GSTIN stored, matching the cell-mode
                                                // CreditDebit case, so 'ab12 ' is saved as 'AB12'.
                                                newItem.GSTIN = recordCdn.CTIN.Trim().ToUpper();
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                            recordCdn.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // The CreditDebit row is flagged for a later save on
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    break;

                                case "CreditDebitAmendment":
                                    // CreditDebitAmendment in row mode; like CreditDebit, it
                                    // stores the normalized GSTIN for new entries.
                                    EvviTo.Core.Gstr2.CreditDebitAmendment recordCdna = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.CreditDebitAmendment;
                                    if (!string.IsNullOrEmpty(recordCdna.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdna.CTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdna.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdna.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                newItem.GSTIN = recordCdna.CTIN.Trim().ToUpper();
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                            recordCdna.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // Flagged Modified whatever the search returned.
                                        DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    break;

                                case "CDNur":
                                    // CDNur in row mode reads RTIN and writes RTINTradeName
                                    // instead of the CTIN fields.
                                    EvviTo.Core.Gstr2.CDNur recordCdnur = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.CDNur;
                                    // An empty RTIN skips the row.
                                    if (!string.IsNullOrEmpty(recordCdnur.RTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordCdnur.RTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdnur.RTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdnur.RTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdnur.RTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                // Raw RTIN stored as the master GSTIN.
                                                newItem.GSTIN = recordCdnur.RTIN;
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                            recordCdnur.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // The CDNur row is flagged for a later save on
                                        // DatabaseContext.
                                        DatabaseContext.Entry(recordCdnur).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    break;

                                case "EcomDetails":
                                    // EcomDetails in row mode is CTIN-based and stores the raw
                                    // CTIN for new entries.
                                    EvviTo.Core.Gstr2.EcomDetails recordEcom = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.EcomDetails;
                                    if (!string.IsNullOrEmpty(recordEcom.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcom.CTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcom.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcom.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcom.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                newItem.GSTIN = recordEcom.CTIN;
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                            recordEcom.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // Flagged Modified on DatabaseContext after either
                                        // outcome.
                                        DatabaseContext.Entry(recordEcom).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    break;

                                case "EcomaDetails":
                                    // EcomaDetails in row mode is the last recognised type; items
                                    // of other classes pass the switch unchanged.
                                    EvviTo.Core.Gstr2.EcomaDetails recordEcoma = sfGrid.SelectedItems[i] as EvviTo.Core.Gstr2.EcomaDetails;
                                    if (!string.IsNullOrEmpty(recordEcoma.CTIN))
                                    {
                                        SearchTaxPayerobj = new TxnRespWithObj<SearchTaxPayer>();
                                        TPSearch.SearchGSTIN = recordEcoma.CTIN.ToUpper().Trim();
                                        SearchTaxPayerobj = await TPSearch.SearchTaxPayer();
                                        if (SearchTaxPayerobj.IsSuccess)
                                        {
                                            if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                            {
                                                recordEcoma.CTINTradeName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordEcoma.CTINTradeName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                            }

                                            var gstinMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == recordEcoma.CTIN.ToUpper().Trim() );
                                            if (gstinMaster == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList newItem = new Core.SharedModel.GSTINMasterList();
                                                newItem.TPClientId = TaxPayerID;
                                                newItem.GSTIN = recordEcoma.CTIN;
                                                newItem.IsVerified = "Y";
                                                newItem.Category = "Vendor";
                                                newItem.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    newItem.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(newItem);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                //Update Name where GSTIN is Verifed.
                                                gstinMaster.IsVerified = "Y";
                                                gstinMaster.LegalName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                if (!string.IsNullOrEmpty(SearchTaxPayerobj?.RespObj?.TradeName ?? ""))
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    gstinMaster.TraderName = SearchTaxPayerobj?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(gstinMaster).State = System.Data.Entity.EntityState.Modified;
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                            recordEcoma.ErrorMessage = SearchTaxPayerobj.TxnOutcome;

                                        // The last case's row flag; as in the other cases, no save
                                        // on DatabaseContext follows in this method.
                                        DatabaseContext.Entry(recordEcoma).State = System.Data.Entity.EntityState.Modified;
                                    }
                                    await Task.Delay(10);
                                    // After this pause the loop moves to the next index, or ends
                                    // when i reaches the selected count.
                                    break;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs any exception from the casts, the searches, the lookups or the saves, and
                // ends the run. Rows processed before the failure keep their changes, and master
                // entries already saved stay saved. Nothing is shown to the user from here.
                Logger.Error(ex);
            }
        }
    }
}
