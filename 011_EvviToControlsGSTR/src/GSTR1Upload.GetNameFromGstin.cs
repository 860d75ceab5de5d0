/*
 * Fills blank party-name columns on the grid rows by searching each party number through one
 * SearchTaxpayer instance, and records every verified number in the master list of the current
 * TaxPayerID. A click passes a license gate and a Yes/No dialog, then walks up to sixteen lists on
 * DataSource, the last ten only when IsCorporateVersion and IsEcomScheduleVisible are true. Each
 * lookup is awaited before the next begins. Each success writes the row's name column, then
 * inserts or updates one master entry and saves it. InProgress and ProgressPanel show the run's
 * state, and each row's ErrorMessage carries lookup failures.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Microsoft.Win32;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>   Gets name from GSTIN button click. </summary>
        ///
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Routed event information. </param>

        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Checks the license, asks for confirmation, then goes through every outward-supply
            // section in a fixed order. It looks up one registration number at a time and fills in
            // blank party-name cells on the grid rows. Each number the search verifies is added
            // to, or updated in, the master list for the current TaxPayerID. Only rows with a
            // number and a blank name are picked, so a second run after a partial one queries only
            // what is still blank. LicenseVersion is first refreshed for FY, and the gate below
            // reads the refreshed value.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // The facility is blocked when the refreshed flag is false, when LicenseYear is null
            // or empty, or when LicenseYear contains "Demo". String.Contains compares ordinally
            // and is case-sensitive, so the substring must match exactly as written here.
            if (!LicenseVersion || (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo")))
            {
                // This refusal path returns before InProgress is raised, so there is no progress
                // state to undo. The refreshed LicenseVersion assigned above stays on the control
                // even though the run is refused, so other code reading that flag sees the value
                // CheckFYLicenseAvailable returned for FY.
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // InProgress is raised before the confirmation, so the progress panel is already
            // showing while the user is asked. Every later exit clears it. The No answer clears it
            // before returning. Any exception from the try body is caught, so the final assignment
            // after the catch still runs.
            InProgress = true;
            // This label sits behind the confirmation dialog while the user decides. It is
            // replaced by the first section label only after Yes. After No it is left as it is,
            // and InProgress is cleared, so whatever shows the panel decides whether the stale
            // text is still visible.
            ProgressPanel.progressText = "Validating GSTIN...";
            // The try encloses the confirmation dialog and the searcher setup as well as the
            // sixteen passes, so an exception from any of them reaches the catch. It does not
            // escape this async void handler, where it would be raised on the dispatcher's
            // synchronization context as an unhandled exception.
            try
            {
                // MessageBox.Show is modal, so the method waits on the UI thread until the user
                // answers. Only a No result stops the run, and any other result continues to the
                // lookups. The dialog text describes the cache and API behaviour of the search.
                // This method only awaits SearchTaxPayer and reads IsSuccess, RespObj and
                // TxnOutcome from what it returns.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // There is no finally block, so a return inside the try skips the reset that
                    // follows the catch. The flag has to be cleared here by hand. Any further
                    // early return placed inside the try needs the same assignment, or the
                    // progress panel stays raised after the method ends.
                    InProgress = false;
                    return;
                }
                // One searcher instance serves every lookup in this method, and only SearchGSTIN
                // changes between calls. Each assignment must therefore come immediately before
                // the await that uses it. The lookups are awaited strictly one after another, so
                // the shared SearchTaxPayerDBContext never sees overlapping operations. An Entity
                // Framework context does not support concurrent use.
                Controls.Common.SearchTaxpayer TPSearch = new Controls.Common.SearchTaxpayer();
                // The searcher receives the same context object this method later queries and
                // saves through, so both work against one set of tracked entities. Because the
                // object is shared, each lookup must complete before the master query that follows
                // it runs, which the sequential awaits guarantee.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                // Set once, before the first lookup. Nothing in this method changes GstSession or
                // DatabaseContext between calls, so every search in the run uses the same session
                // and the same context. Only SearchGSTIN varies from one lookup to the next.
                TPSearch.GstSession = GstSession;
                // This starting value is only a placeholder. Every read below follows a
                // SearchTaxPayer call and is replaced by that call's result, so after each await
                // it describes only the number just searched.
                TxnRespWithObj<SearchTaxPayer> result = new TxnRespWithObj<SearchTaxPayer>();

                // This is the first label shown after the user confirms. Each later section
                // overwrites it with its own label just before its delay, so the text always names
                // the section about to be scanned, not the row being searched. There is no per-row
                // progress count.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // Awaiting a short delay hands control back to the WPF dispatcher, so the new
                // progress text can render before the section starts. The delay runs even when the
                // section turns out to be empty. With all sixteen sections enabled this adds a
                // fixed 16 × 200 ms = 3.2 s to every run.
                await Task.Delay(200);
                // The count guard also protects the foreach below. When DataSource or the list is
                // null, the null-conditional chain in the loop header yields null, and foreach
                // over null throws a NullReferenceException.
                if ((DataSource?.B2BInvs?.Count ?? 0) > 0)
                {
                    // A row is picked when its party number has a blank name or its e-commerce
                    // number has a blank name. Where is evaluated lazily, but the loop only
                    // changes properties of rows and never the list itself, so enumeration stays
                    // valid. Inside the loop, CTIN and EcomCTIN are each searched
                    // whenever it is present. A row picked for just one blank name therefore has
                    // both names fetched again and overwritten.
                    foreach (var item in DataSource?.B2BInvs?.Where(x => (!(string.IsNullOrEmpty(x.CTIN)) && string.IsNullOrEmpty(x.CTINTradeName)) || (!(string.IsNullOrEmpty(x.EcomCTIN)) && string.IsNullOrEmpty(x.EcomCTINTradeName))))
                    {
                        // Cleared once per row, before either lookup. When both lookups succeed,
                        // the row ends with an empty message, which removes text left by an
                        // earlier run. When only the CTIN lookup fails, its outcome stays as the
                        // whole message, because the e-commerce branch below appends only on its
                        // own failure.
                        item.ErrorMessage = "";
                        // The filter can pick a row through its e-commerce number alone, with CTIN
                        // null or empty. This check keeps such rows away from the Trim call below,
                        // which would throw on a null CTIN and send the whole run to the catch,
                        // leaving every later row and section unprocessed.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                        // The number is trimmed and upper-cased only for the search. The row keeps
                        // the text as entered.
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        // The awaited result replaces the previous one, so the checks below never
                        // see data from an earlier number. During the await, control returns to
                        // the dispatcher and the window keeps responding. The code after the await
                        // resumes on the UI thread, so the row and context are touched only from
                        // that thread.
                        result = await TPSearch.SearchTaxPayer();
                        // Only a successful lookup writes anything, first the grid cell and then
                        // the master entry. A failure writes only the row message and never
                        // touches the database. A number that keeps failing therefore never gets a
                        // master entry and stays blank, and is picked again on each run.
                        if (result.IsSuccess)
                        {
                            // Name rule used for every cell and master entry in this method:
                            // TradeName when it is non-empty, otherwise BusinessLegalName,
                            // otherwise "". For example, a response with TradeName empty and
                            // BusinessLegalName "LEGAL NAME" puts "LEGAL NAME" in the cell.
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                // Once this cell holds a non-empty name, the CTIN half of the
                                // filter is false for the row. A later run picks the row again
                                // only if its e-commerce name is still blank, and then both
                                // numbers are searched again.
                                item.CTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                // When the response carries neither name, the cell is set to an
                                // empty string. The row then still matches the filter, so that
                                // number is searched again on every later run, while a master
                                // entry is still created or refreshed each time with empty names.
                                item.CTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }

                            // The match is scoped to TaxPayerID and compares both sides trimmed
                            // and upper-cased, so a stored "ab1 " matches a row value "AB1".
                            // Entity Framework translates ToUpper and Trim into the SQL query,
                            // which means one database round trip per verified number. If several
                            // stored rows match, FirstOrDefault returns one of them, and only that
                            // one is updated.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.CTIN).ToUpper().Trim()));
                            // Null means no stored entry for this TaxPayerID matches the number
                            // after normalising, so a new entry is built. Otherwise the entry
                            // returned is updated in place. The query runs synchronously on the UI
                            // thread, so the window does not repaint until it returns.
                            if (isExist == null)
                            {
                                // A new entry is marked verified "Y" and tagged Customer, as for
                                // every non-e-commerce section. The number is stored exactly as
                                // the row holds it, not trimmed or upper-cased. Later matches
                                // still find it because the query normalises both sides.
                                GSTINMasterList gstin = new GSTINMasterList();
                                // TPClientId ties the new entry to the current taxpayer, which is
                                // the same value the lookup above filters on. Entries belonging to
                                // other TaxPayerID values are never read or changed by this
                                // method, even when they hold the same number.
                                gstin.TPClientId = TaxPayerID;
                                gstin.GSTIN = item.CTIN;
                                gstin.IsVerified = "Y";
                                gstin.Category = "Customer";
                                // LegalName always takes the legal name from the response, even
                                // when that is empty. TraderName follows the same fallback as the
                                // grid cell, so it is blank only when the response carries neither
                                // name.
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Add only stages the insert in the context's tracker. Nothing
                                // reaches the database until the SaveChanges that follows, and
                                // that call also writes any other pending changes the shared
                                // context holds at that moment.
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // Each verified number is saved on its own. If a later lookup or
                                // save throws, entries saved so far stay in the database, but the
                                // remaining rows and sections are not processed.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An update leaves Category and the stored GSTIN text as they
                                // were. IsVerified, LegalName and TraderName are overwritten from
                                // the latest response, so an empty legal name in the response
                                // replaces a stored one.
                                isExist.IsVerified = "Y";
                                // LegalName is overwritten even when the stored value is longer or
                                // newer. The master list ends up reflecting only the most recent
                                // successful response for this number, whichever section or row
                                // produced it.
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                // isExist is already tracked, because it came from a query on this
                                // context. Marking the whole entry Modified makes the UPDATE write
                                // every mapped column rather than only the ones that changed.
                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                // SaveChanges runs synchronously on the UI thread. If it throws,
                                // control jumps to the catch. The grid name written above stays on
                                // the row even though the master update did not persist, so cell
                                // and master list can disagree after a failed run.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // On failure CTINTradeName stays blank, so the row is picked again on
                            // the next run. The search's outcome text becomes the row's message.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                        }
                        // This lookup runs whether or not the CTIN lookup above succeeded.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            // The e-commerce number is normalised for the search in the same way
                            // as CTIN, and the row keeps its entered text. This lookup starts only
                            // after the CTIN lookup, including its database save, has finished.
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            result = await TPSearch.SearchTaxPayer();
                            // The outcome here is independent of the CTIN lookup. For example, a
                            // CTIN failure "A" followed by an e-commerce success leaves the
                            // message "A" and fills only EcomCTINTradeName, while CTINTradeName
                            // stays blank for the next run.
                            if (result.IsSuccess)
                            {
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                // Looked up separately from the CTIN entry. When CTIN and EcomCTIN
                                // hold the same number, the first branch has already saved an
                                // entry, so this query finds it and updates it again with the
                                // second response instead of adding a duplicate.
                                var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.EcomCTIN).ToUpper().Trim()));
                                if (isExist == null)
                                {
                                    GSTINMasterList gstin = new GSTINMasterList();
                                    gstin.TPClientId = TaxPayerID;
                                    gstin.GSTIN = item.EcomCTIN;
                                    gstin.IsVerified = "Y";
                                    // Numbers taken from EcomCTIN in the invoice lists are also
                                    // tagged Customer. Only the e-commerce schedule sections
                                    // further down create Vendor entries, so the category depends
                                    // on which section first saw the number.
                                    gstin.Category = "Customer";
                                    gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    isExist.IsVerified = "Y";
                                    isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // The entry came from this context's query, so it is already
                                    // tracked. Setting Modified makes the following SaveChanges
                                    // write every mapped column of that entry, including Category
                                    // and GSTIN unchanged.
                                    SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else
                            {
                                // The failure is appended after a comma. For example, a CTIN
                                // failure "A" followed by an e-commerce failure "B" gives "A,B".
                                // When only the e-commerce lookup fails, the message becomes ",B",
                                // because it was cleared at the start of the row.
                                item.ErrorMessage = item.ErrorMessage + "," + result.TxnOutcome;
                            }
                        }
                    }
                }

                // The amendment pass shows the same progress text as the B2B pass, so the panel
                // does not change when this section begins.
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // Pauses again before the amendment list, although the label shown did not change.
                // The pause is taken even when B2BAInvs is null or empty, so this section always
                // costs at least 200 ms.
                await Task.Delay(200);
                // The same null and empty guard as the B2B list, applied to B2BAInvs. A null
                // DataSource or list makes the count 0, and the foreach with its null-conditional
                // header is then never reached.
                if ((DataSource?.B2BAInvs?.Count ?? 0) > 0)
                {
                    // Same selection rule as the B2B pass, applied to the amendment list: a number
                    // is present and its name is blank.
                    foreach (var item in DataSource?.B2BAInvs?.Where(x => (!(string.IsNullOrEmpty(x.CTIN)) && string.IsNullOrEmpty(x.CTINTradeName)) || (!(string.IsNullOrEmpty(x.EcomCTIN)) && string.IsNullOrEmpty(x.EcomCTINTradeName))))
                    {
                        // Cleared once per amendment row, before either lookup. A row that
                        // succeeds on every number it holds ends with an empty message.
                        item.ErrorMessage = "";
                        // As in the B2B pass, this guard covers rows picked only through EcomCTIN,
                        // so Trim never runs on a null CTIN.
                        if (!string.IsNullOrEmpty(item.CTIN))
                        {
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        // The searcher instance and its context are the same ones used by the B2B
                        // pass. Nothing from the earlier pass is reset, and only SearchGSTIN, set
                        // just above, changes.
                        result = await TPSearch.SearchTaxPayer();
                        if (result.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                item.CTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.CTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }
                            // Master matching for amendment rows is the same as for original
                            // invoices. A number that appears in both lists and is blank in both
                            // is searched twice and ends up as one entry, updated by the second
                            // search.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.CTIN).ToUpper().Trim()));
                            if (isExist == null)
                            {
                                GSTINMasterList gstin = new GSTINMasterList();
                                gstin.TPClientId = TaxPayerID;
                                // Stored as entered, so a lower-case or padded value keeps that
                                // form in the master list. Later normalised matches still find it.
                                gstin.GSTIN = item.CTIN;
                                gstin.IsVerified = "Y";
                                gstin.Category = "Customer";
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // A new entry from an amendment row is saved straight away, so an
                                // identical number on a later amendment row finds it and takes the
                                // update branch.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                isExist.IsVerified = "Y";
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                // An existing entry is rewritten with the amendment row's
                                // response. IsVerified is set to "Y" again even when it already
                                // was.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // The CTIN failure sets the message outright. The e-commerce branch of
                            // this section then replaces it on its own failure, so an earlier CTIN
                            // outcome can disappear.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                        }
                        // Runs whether or not the CTIN lookup succeeded. Rows picked only because
                        // CTINTradeName was blank still have their e-commerce name searched again
                        // here.
                        if (!string.IsNullOrEmpty(item.EcomCTIN))
                        {
                            TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                            result = await TPSearch.SearchTaxPayer();
                            // A success fills EcomCTINTradeName and leaves the row message as the
                            // CTIN branch left it.
                            if (result.IsSuccess)
                            {
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    item.EcomCTINTradeName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.EcomCTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                // Matching is scoped and normalised in the same way as every other
                                // master lookup in this method. The stored text does not need to
                                // match the row's case or spacing.
                                var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.EcomCTIN).ToUpper().Trim()));
                                if (isExist == null)
                                {
                                    GSTINMasterList gstin = new GSTINMasterList();
                                    gstin.TPClientId = TaxPayerID;
                                    gstin.GSTIN = item.EcomCTIN;
                                    gstin.IsVerified = "Y";
                                    // E-commerce numbers from amendment invoices are tagged
                                    // Customer, as in the B2B pass.
                                    gstin.Category = "Customer";
                                    gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    isExist.IsVerified = "Y";
                                    isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                    // Each update is committed alone, so a crash between rows
                                    // leaves every earlier row's master change saved.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else
                            {
                                // In this section an e-commerce failure replaces the message
                                // instead of appending to it. When both lookups fail, only the
                                // e-commerce outcome stays on the row.
                                item.ErrorMessage = result.TxnOutcome;
                            }
                        }
                    }
                }

                // From here on, each picked row makes at most one lookup until the e-commerce
                // schedule sections, so the row message never holds more than one outcome here.
                ProgressPanel.progressText = "Validating B2CL GSTIN...";
                await Task.Delay(200);
                // With an empty or null B2CLInvs, this section costs only the 200 ms pause above.
                if ((DataSource?.B2CLInvs?.Count ?? 0) > 0)
                {
                    // Only the e-commerce number of these rows is looked up. No other party number
                    // on the row is searched in this section.
                    foreach (var item in DataSource?.B2CLInvs?.Where(x => !(string.IsNullOrEmpty(x.EcomCTIN)) && string.IsNullOrEmpty(x.EcomCTINTradeName)))
                    {
                        // The message is cleared per row, so a success wipes any text left from an
                        // earlier run.
                        item.ErrorMessage = "";
                        // The filter already requires a non-empty EcomCTIN for every picked row,
                        // so Trim never sees null here. That is why this section has no inner
                        // emptiness check.
                        TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                        result = await TPSearch.SearchTaxPayer();
                        // Only a success changes EcomCTINTradeName or the master list. After a
                        // failure the cell stays blank and the row is picked again on the next
                        // run.
                        if (result.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                item.EcomCTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.EcomCTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }

                            // A number already saved by a B2B or B2BA row is found here and
                            // refreshed with this response rather than added again.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.EcomCTIN).ToUpper().Trim()));
                            if (isExist == null)
                            {
                                GSTINMasterList gstin = new GSTINMasterList();
                                gstin.TPClientId = TaxPayerID;
                                // Stored as entered and tagged Customer, matching the e-commerce
                                // branch of the invoice sections.
                                gstin.GSTIN = item.EcomCTIN;
                                gstin.IsVerified = "Y";
                                gstin.Category = "Customer";
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // Committed immediately, so later rows in this same list that
                                // carry the same number take the update branch.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                isExist.IsVerified = "Y";
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // With a single lookup per row, the outcome is the whole message. No
                            // separator is added.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                    }
                }

                // B2CLA is scanned even when B2CL had no rows. Each section is checked on its own.
                ProgressPanel.progressText = "Validating B2CLA GSTIN...";
                await Task.Delay(200);
                // A null or empty B2CLAInvs skips the loop, and the run goes on to the credit and
                // debit note lists.
                if ((DataSource?.B2CLAInvs?.Count ?? 0) > 0)
                {
                    // Same single-number rule as the B2CL pass, applied to the amendment list.
                    foreach (var item in DataSource?.B2CLAInvs?.Where(x => !(string.IsNullOrEmpty(x.EcomCTIN)) && string.IsNullOrEmpty(x.EcomCTINTradeName)))
                    {
                        item.ErrorMessage = "";
                        // The filter has already dropped rows whose EcomCTIN is empty, so Trim is
                        // reached only with text.
                        TPSearch.SearchGSTIN = item.EcomCTIN.Trim().ToUpper();
                        result = await TPSearch.SearchTaxPayer();
                        // A success here updates only EcomCTINTradeName, the one name column this
                        // section handles.
                        if (result.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                item.EcomCTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.EcomCTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }

                            // An entry saved moments ago by the B2CL pass is visible to this
                            // query, because each save has already committed it.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.EcomCTIN).ToUpper().Trim()));
                            if (isExist == null)
                            {
                                GSTINMasterList gstin = new GSTINMasterList();
                                gstin.TPClientId = TaxPayerID;
                                gstin.GSTIN = item.EcomCTIN;
                                gstin.IsVerified = "Y";
                                gstin.Category = "Customer";
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // Inserts for amendment rows carry the Customer tag, as in every
                                // non-schedule section.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                isExist.IsVerified = "Y";
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // Replaces the message cleared at the start of the row, so it holds
                            // only this lookup's outcome.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                    }
                }

                // The note sections read CGSTIN and write CGSTINTradeName instead of the CTIN
                // columns. Rows in these lists never have an e-commerce number searched.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);
                // The guard uses CreditDebitsRegDealer exactly as named. A null list skips the
                // section.
                if ((DataSource?.CreditDebitsRegDealer?.Count ?? 0) > 0)
                {
                    // Credit/debit note rows are picked on CGSTIN alone. A row with a name already
                    // filled is never searched again, even if the name is out of date.
                    foreach (var item in DataSource?.CreditDebitsRegDealer?.Where(x => !(string.IsNullOrEmpty(x.CGSTIN)) && string.IsNullOrEmpty(x.CGSTINTradeName)))
                    {
                        item.ErrorMessage = "";
                        // The search text is normalised here, and in these sections the same
                        // normalised form is also what gets stored in the master list.
                        TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                        result = await TPSearch.SearchTaxPayer();
                        // A success fills CGSTINTradeName first, then records the master entry. A
                        // failure records only the outcome.
                        if (result.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                item.CGSTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.CGSTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }

                            // The query normalises both sides, so an entry stored as entered by an
                            // invoice section matches the normalised CGSTIN here, and the reverse
                            // also holds.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.CGSTIN).ToUpper().Trim()));
                            if (isExist == null)
                            {
                                GSTINMasterList gstin = new GSTINMasterList();
                                gstin.TPClientId = TaxPayerID;
                                // Unlike the invoice sections, the note sections store the number
                                // trimmed and upper-cased. Master entries can therefore differ in
                                // case and spacing depending on which section created them, and
                                // the normalised match treats them as one.
                                gstin.GSTIN = (item.CGSTIN).Trim().ToUpper();
                                gstin.IsVerified = "Y";
                                // Credit and debit note numbers are tagged Customer, like the
                                // invoice sections.
                                gstin.Category = "Customer";
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // Saved immediately, so a second note row with the same number, in
                                // this list or the amendment list, updates this entry.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                isExist.IsVerified = "Y";
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // The message holds this single outcome. Success leaves it empty,
                            // because it was cleared at the start of the row.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                    }
                }
                // The amendment note list runs right after CDNR, before the e-commerce schedule
                // flags are checked.
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                await Task.Delay(200);
                // The property is read as CreditDebitsRegDealerAmedment. A null value gives a
                // count of 0 and skips the loop.
                if ((DataSource?.CreditDebitsRegDealerAmedment?.Count ?? 0) > 0)
                {
                    // Same test as the CDNR pass with the two conditions in the other order. Both
                    // sides are plain string checks, so the order changes nothing.
                    foreach (var item in DataSource?.CreditDebitsRegDealerAmedment?.Where(x => string.IsNullOrEmpty(x.CGSTINTradeName) && !(string.IsNullOrEmpty(x.CGSTIN))))
                    {
                        item.ErrorMessage = "";
                        // Normalised for the search. The stored form chosen below is the same
                        // normalised text.
                        TPSearch.SearchGSTIN = item.CGSTIN.Trim().ToUpper();
                        result = await TPSearch.SearchTaxPayer();
                        if (result.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                            {
                                item.CGSTINTradeName = result?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.CGSTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                            }

                            // Matches entries created by any earlier section for this TaxPayerID,
                            // however they were stored.
                            var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.CGSTIN).ToUpper().Trim()));
                            if (isExist == null)
                            {
                                GSTINMasterList gstin = new GSTINMasterList();
                                gstin.TPClientId = TaxPayerID;
                                // Stored normalised, as in the CDNR pass.
                                gstin.GSTIN = (item.CGSTIN).Trim().ToUpper();
                                gstin.IsVerified = "Y";
                                gstin.Category = "Customer";
                                gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                // The insert is committed before the next row's search starts.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                isExist.IsVerified = "Y";
                                isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // A failure leaves CGSTINTradeName blank, so the next run picks this
                            // row again.
                            item.ErrorMessage = result.TxnOutcome;
                        }
                    }
                }
                // The ten e-commerce schedule sections below run only when both flags are true.
                // Otherwise their name columns stay blank and no master entries are created from
                // them.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // The first schedule label. When either flag is false, none of these ten
                    // labels or pauses happen, and the fixed delay of a run drops from 3.2 s to 6
                    // × 200 ms = 1.2 s.
                    ProgressPanel.progressText = "Validating SupEcoSec52Detail GSTIN...";
                    await Task.Delay(200);
                    // SupEcoSec52Detail is read only in this branch. Its rows stay untouched when
                    // the schedule is hidden.
                    if ((DataSource?.SupEcoSec52Detail?.Count ?? 0) > 0)
                    {
                        // Picked on ETIN with a blank ETINTradeName. Each picked row makes exactly
                        // one search.
                        foreach (var item in DataSource?.SupEcoSec52Detail?.Where(x => !(string.IsNullOrEmpty(x.ETIN)) && string.IsNullOrEmpty(x.ETINTradeName)))
                        {
                            item.ErrorMessage = "";
                            // ETIN is trimmed and upper-cased for the search only. The row and any
                            // new master entry keep the text as entered.
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            result = await TPSearch.SearchTaxPayer();
                            // A success fills ETINTradeName, which drops the row from the filter
                            // on later runs, unless the response has no name at all.
                            if (result.IsSuccess)
                            {
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    item.ETINTradeName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.ETINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                // An ETIN already saved by an invoice or note section is found
                                // here and only refreshed, keeping its Customer tag.
                                var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.ETIN).ToUpper().Trim()));
                                if (isExist == null)
                                {
                                    GSTINMasterList gstin = new GSTINMasterList();
                                    gstin.TPClientId = TaxPayerID;
                                    // Stored as entered, as in the invoice sections and unlike the
                                    // normalised CGSTIN entries.
                                    gstin.GSTIN = item.ETIN;
                                    gstin.IsVerified = "Y";
                                    // Numbers from the e-commerce schedules are tagged Vendor, but
                                    // only when the entry is new. An existing entry keeps its
                                    // category, so a number first saved from an invoice section
                                    // stays Customer.
                                    gstin.Category = "Vendor";
                                    gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                    // Each schedule insert is committed at once, like the other
                                    // sections.
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    isExist.IsVerified = "Y";
                                    isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // The update keeps the stored category, so a Vendor tag is set
                                    // only through the insert branch above.
                                    SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else
                            {
                                // A single number per row, so the outcome replaces the message
                                // outright.
                                item.ErrorMessage = result.TxnOutcome;
                            }
                        }
                    }
                    // Runs after section 52 regardless of whether that list had rows.
                    ProgressPanel.progressText = "Validating SupEcoSec9Of5Detail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty SupEcoSec9Of5Detail skips straight to the next schedule.
                    if ((DataSource?.SupEcoSec9Of5Detail?.Count ?? 0) > 0)
                    {
                        // Same rule as the section 52 pass.
                        foreach (var item in DataSource?.SupEcoSec9Of5Detail?.Where(x => !(string.IsNullOrEmpty(x.ETIN)) && string.IsNullOrEmpty(x.ETINTradeName)))
                        {
                            item.ErrorMessage = "";
                            // The filter guarantees a non-empty ETIN, so this Trim always has
                            // text.
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            result = await TPSearch.SearchTaxPayer();
                            if (result.IsSuccess)
                            {
                                if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                {
                                    item.ETINTradeName = result?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    item.ETINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                }

                                var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.ETIN).ToUpper().Trim()));
                                if (isExist == null)
                                {
                                    GSTINMasterList gstin = new GSTINMasterList();
                                    gstin.TPClientId = TaxPayerID;
                                    gstin.GSTIN = item.ETIN;
                                    gstin.IsVerified = "Y";
                                    // New entries from this schedule are also tagged Vendor.
                                    gstin.Category = "Vendor";
                                    gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    isExist.IsVerified = "Y";
                                    isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                            else
                            {
                                // The failure outcome replaces the message and leaves
                                // ETINTradeName blank for the next run.
                                item.ErrorMessage = result.TxnOutcome;
                            }
                        }
                    }
                    // The first of the two-number schedule sections, where a row can make two
                    // lookups.
                    ProgressPanel.progressText = "Validating SupEcoASec52Detail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty SupEcoASec52Detail skips this section after its pause.
                    if ((DataSource?.SupEcoASec52Detail?.Count ?? 0) > 0)
                    {
                        // A row is picked when either the current operator number or the original
                        // one has a blank name. Every number present on the row is then searched,
                        // whichever one caused the pick.
                        foreach (var item in DataSource?.SupEcoASec52Detail?.Where(x => (!(string.IsNullOrEmpty(x.ETIN)) && string.IsNullOrEmpty(x.ETINTradeName)) || (!(string.IsNullOrEmpty(x.OrginalEtin)) && string.IsNullOrEmpty(x.OrginalEtinTradeName))))
                        {
                            // The filter can pick a row through OrginalEtin alone while ETIN is
                            // empty. Skipping here keeps Trim from being called on an empty or
                            // null ETIN.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // The clear sits inside the ETIN check. A row picked through
                                // OrginalEtin alone keeps its old message until the clear in the
                                // second branch runs.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                // Awaited before the original number is considered, so the two
                                // searches on this row never overlap.
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.ETIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered and tagged Vendor, like the other
                                        // schedule numbers.
                                        gstin.GSTIN = item.ETIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // The message was cleared just before this search, so a
                                    // failure here leaves " , " followed by the outcome. For
                                    // example, an outcome "X" gives " , X".
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                            // Checked on its own, not as an else, so both numbers are searched
                            // when both are present, even after the ETIN lookup failed.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                // Clearing again here discards any ETIN failure recorded a moment
                                // earlier. Only the outcome of the last attempted lookup survives
                                // on the row. For example, if ETIN fails with "A" and the original
                                // number succeeds, the row ends with an empty message.
                                item.ErrorMessage = "";
                                // Overwrites the searcher's previous SearchGSTIN with the
                                // normalised original number.
                                TPSearch.SearchGSTIN = (item.OrginalEtin).Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OrginalEtinTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OrginalEtinTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // When ETIN and OrginalEtin hold the same number, this finds
                                    // the entry the ETIN branch just saved and updates it again.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.OrginalEtin).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.OrginalEtin;
                                        gstin.IsVerified = "Y";
                                        // Original numbers are tagged Vendor on insert, like
                                        // current ones.
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // The message was cleared just before, so a failure gives " ,
                                    // " plus the outcome, the same shape as the ETIN branch.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Runs even when the section 52 amendment list was empty.
                    ProgressPanel.progressText = "Validating SupEcoASec9Of5Detail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty SupEcoASec9Of5Detail skips this section.
                    if ((DataSource?.SupEcoASec9Of5Detail?.Count ?? 0) > 0)
                    {
                        // Same two-number selection as the section 52 amendment pass.
                        foreach (var item in DataSource?.SupEcoASec9Of5Detail?.Where(x => (!(string.IsNullOrEmpty(x.ETIN)) && string.IsNullOrEmpty(x.ETINTradeName)) || (!(string.IsNullOrEmpty(x.OrginalEtin)) && string.IsNullOrEmpty(x.OrginalEtinTradeName))))
                        {
                            // Guards a row picked only through OrginalEtin, so Trim never runs on
                            // a null ETIN.
                            if (!string.IsNullOrEmpty(item.ETIN))
                            {
                                // Cleared only when ETIN is present. The second branch clears
                                // again whenever OrginalEtin is present.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.ETINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // Normalised matching, scoped to TaxPayerID, as in every
                                    // section.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.ETIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.ETIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // In this section an ETIN failure is stored without a
                                    // separator. The clear that comes before the original-number
                                    // lookup still drops it whenever OrginalEtin is present.
                                    item.ErrorMessage = result.TxnOutcome;
                                }
                            }
                            // Searched whenever present, regardless of the ETIN outcome.
                            if (!string.IsNullOrEmpty(item.OrginalEtin))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = (item.OrginalEtin).Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OrginalEtinTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OrginalEtinTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.OrginalEtin).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered, tagged Vendor below.
                                        gstin.GSTIN = item.OrginalEtin;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Here the original-number failure also replaces the message
                                    // outright, with no separator.
                                    item.ErrorMessage = result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Both number columns of EcomB2bDetail may be searched per row.
                    ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomB2bDetail skips this section.
                    if ((DataSource?.EcomB2bDetail?.Count ?? 0) > 0)
                    {
                        // A row is picked when either RTIN or STIN has a blank name. Both numbers
                        // are searched whenever present, and each search begins by clearing the
                        // message.
                        foreach (var item in DataSource?.EcomB2bDetail?.Where(x => (!(string.IsNullOrEmpty(x.RTIN)) && string.IsNullOrEmpty(x.RTINTradeName)) || (!(string.IsNullOrEmpty(x.STIN)) && string.IsNullOrEmpty(x.STINTradeName))))
                        {
                            // The filter can pick a row through STIN alone, so this check keeps an
                            // empty RTIN out of the search.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // The clear is inside the RTIN check, so a row with only STIN
                                // keeps its earlier message until the STIN branch clears it.
                                item.ErrorMessage = "";
                                // RTIN is normalised for the search only, and the row keeps its
                                // entered text.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // An RTIN already saved from any earlier section is refreshed
                                    // here, keeping its stored category.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.RTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered and tagged Vendor below.
                                        gstin.GSTIN = item.RTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Appended after the cleared message, which gives " , " plus
                                    // the outcome. When STIN is present, that text is cleared
                                    // before the STIN lookup.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                            // Runs whether or not the RTIN lookup succeeded.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // The clear here removes an RTIN failure recorded just above. Only
                                // the STIN outcome remains when both numbers are present.
                                item.ErrorMessage = "";
                                // Overwrites the searcher's SearchGSTIN with the normalised STIN.
                                TPSearch.SearchGSTIN = (item.STIN).Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // If RTIN and STIN hold the same number, this finds the entry
                                    // the RTIN branch just saved.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.STIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.STIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Ends as " , " plus the outcome. For example, an outcome "Y"
                                    // gives " , Y".
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Only STIN is read in this section.
                    ProgressPanel.progressText = "Validating EcomB2cDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomB2cDetail skips this section.
                    if ((DataSource?.EcomB2cDetail?.Count ?? 0) > 0)
                    {
                        // Only STIN is considered for these rows.
                        foreach (var item in DataSource?.EcomB2cDetail?.Where(x => !string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.STINTradeName)))
                        {
                            // Repeats the filter's test, so for every row that reaches it, the
                            // test holds.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                item.ErrorMessage = "";
                                // Normalised for the search, as in every section.
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.STIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered and tagged Vendor.
                                        gstin.GSTIN = item.STIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // The message was cleared above, so this yields " , " plus the
                                    // outcome.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Only RTIN is read in this section.
                    ProgressPanel.progressText = "Validating EcomUrpToBDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomUrpToBDetail skips this section.
                    if ((DataSource?.EcomUrpToBDetail?.Count ?? 0) > 0)
                    {
                        // Only RTIN is considered for these rows.
                        foreach (var item in DataSource?.EcomUrpToBDetail?.Where(x => !string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.RTINTradeName)))
                        {
                            // Repeats the filter's test, so it always holds here.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                item.ErrorMessage = "";
                                // Normalised for the search, and the row keeps its entered text.
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.RTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered and tagged Vendor on insert.
                                        gstin.GSTIN = item.RTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Produces " , " plus the outcome, since the message was
                                    // cleared above.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Amendment list for EcomB2bDetail, with the same two numbers.
                    ProgressPanel.progressText = "Validating EcomB2baDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomB2baDetail skips this section.
                    if ((DataSource?.EcomB2baDetail?.Count ?? 0) > 0)
                    {
                        // Same two-number rule as the EcomB2b pass, applied to the amendment list.
                        foreach (var item in DataSource?.EcomB2baDetail?.Where(x => (!string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.RTINTradeName)) || (!string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.STINTradeName))))
                        {
                            // Guards rows picked only through STIN.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                // Cleared only when RTIN is present.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.RTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.RTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                            // Independent of the RTIN outcome. Searched whenever present.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                // As in the EcomB2b pass, this clear keeps only the STIN outcome
                                // when both numbers are present.
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = (item.STIN).Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // Finds an entry saved by the RTIN branch when both numbers
                                    // are equal.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.STIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.STIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // Amendment list for EcomB2cDetail, with current and original STIN.
                    ProgressPanel.progressText = "Validating EcomB2caDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomB2caDetail skips this section.
                    if ((DataSource?.EcomB2caDetail?.Count ?? 0) > 0)
                    {
                        // A row is picked when either the current or the original STIN has a blank
                        // name. Each present number is searched, and the later search clears the
                        // message left by the earlier one.
                        foreach (var item in DataSource?.EcomB2caDetail?.Where(x => (!string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.STINTradeName)) || (!string.IsNullOrEmpty(x.OriginalSTIN) && string.IsNullOrEmpty(x.OriginalSTINTradeName))))
                        {
                            // Guards rows picked only through OriginalSTIN.
                            if (!string.IsNullOrEmpty(item.STIN))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.STINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.STINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.STIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.STIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                            // OriginalSTIN is searched whenever present, after STIN, whichever
                            // number caused the pick.
                            if (!string.IsNullOrEmpty(item.OriginalSTIN))
                            {
                                // Clearing here means an earlier STIN failure is not shown once
                                // OriginalSTIN is searched.
                                item.ErrorMessage = "";
                                // Reached only with a non-empty OriginalSTIN, because of the check
                                // above.
                                TPSearch.SearchGSTIN = item.OriginalSTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OriginalSTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OriginalSTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // When STIN and OriginalSTIN are equal, this finds the entry
                                    // just saved.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.OriginalSTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        // Stored as entered and tagged Vendor.
                                        gstin.GSTIN = item.OriginalSTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Produces " , " plus the outcome, since the message was
                                    // cleared just before.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                    // The last section of the run.
                    ProgressPanel.progressText = "Validating EcomUrpToBaDetail GSTIN...";
                    await Task.Delay(200);
                    // A null or empty EcomUrpToBaDetail ends the passes here.
                    if ((DataSource?.EcomUrpToBaDetail?.Count ?? 0) > 0)
                    {
                        // A row is picked when either the current or the original RTIN has a blank
                        // name. The later search clears the message left by the earlier one.
                        foreach (var item in DataSource?.EcomUrpToBaDetail?.Where(x => (!string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.RTINTradeName)) || (!string.IsNullOrEmpty(x.OriginalRTIN) && string.IsNullOrEmpty(x.OriginalRTINTradeName))))
                        {
                            // Guards rows picked only through OriginalRTIN.
                            if (!string.IsNullOrEmpty(item.RTIN))
                            {
                                item.ErrorMessage = "";
                                TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.RTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.RTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.RTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.RTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                            // Searched whenever present, regardless of the RTIN outcome.
                            if (!string.IsNullOrEmpty(item.OriginalRTIN))
                            {
                                // Clearing here means an earlier RTIN failure is not shown once
                                // OriginalRTIN is searched.
                                item.ErrorMessage = "";
                                // Reached only with a non-empty OriginalRTIN.
                                TPSearch.SearchGSTIN = item.OriginalRTIN.Trim().ToUpper();
                                result = await TPSearch.SearchTaxPayer();
                                if (result.IsSuccess)
                                {
                                    if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                    {
                                        item.OriginalRTINTradeName = result?.RespObj?.TradeName ?? "";
                                    }
                                    else
                                    {
                                        item.OriginalRTINTradeName = result?.RespObj?.BusinessLegalName ?? "";
                                    }

                                    // When RTIN and OriginalRTIN are equal, this finds the entry
                                    // just saved.
                                    var isExist = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => (x.TPClientId == TaxPayerID && (x.GSTIN).ToUpper().Trim() == (item.OriginalRTIN).ToUpper().Trim()));
                                    if (isExist == null)
                                    {
                                        GSTINMasterList gstin = new GSTINMasterList();
                                        gstin.TPClientId = TaxPayerID;
                                        gstin.GSTIN = item.OriginalRTIN;
                                        gstin.IsVerified = "Y";
                                        gstin.Category = "Vendor";
                                        gstin.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            gstin.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            gstin.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }
                                        SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstin);
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                    else
                                    {
                                        isExist.IsVerified = "Y";
                                        isExist.LegalName = result?.RespObj?.BusinessLegalName ?? "";
                                        if (!string.IsNullOrEmpty(result?.RespObj?.TradeName ?? ""))
                                        {
                                            isExist.TraderName = result?.RespObj?.TradeName ?? "";
                                        }
                                        else
                                        {
                                            isExist.TraderName = result?.RespObj?.BusinessLegalName ?? "";
                                        }

                                        SearchTaxPayerDBContext.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                                        SearchTaxPayerDBContext.SaveChanges();
                                    }
                                }
                                else
                                {
                                    // Produces " , " plus the outcome. This is the last write of
                                    // the run before InProgress is cleared.
                                    item.ErrorMessage = item.ErrorMessage + " , " + result.TxnOutcome;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the search, the database or a row ends the whole run at this
                // point and is logged through the progress panel. Names and master entries written
                // before the exception remain.
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after normal completion and after a caught exception, so the panel is
            // released in both cases.
            InProgress = false;
        }
    }
}
