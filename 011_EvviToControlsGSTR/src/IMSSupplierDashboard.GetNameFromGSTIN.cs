/*
 * Fills in missing party names on the supplier dashboard's invoice and note rows by looking up
 * each registration number through a Common.SearchTaxpayer instance, and copies each successful
 * lookup into the GSTIN master table of SearchTaxPayerDBContext for the current TaxPayerID. The
 * click handler checks the licence and asks the user to confirm. It then walks DataSource's
 * sections in a fixed order: B2B, B2BA, CDNR, CDNRA, and four e-commerce sections. Every row goes
 * through the same steps: set SearchGSTIN on one shared searcher, await the lookup, write the
 * chosen name onto the row, then insert or update the master record and save at once. InProgress
 * and the ProgressPanel texts carry the state shown to the user, and InProgress is cleared on
 * cancel, on completion and after a logged exception.
 */
using Microsoft.Win32;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.IMSSUPModel;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        #region GSTR Supplier Event
        /// <summary>
        /// Runs on the UI thread as an async void handler, so whatever raised the click does not
        /// wait for it, and each await hands the dispatcher back until that step finishes. Only the
        /// licence check and the progress setup sit outside the try block. Any exception after that
        /// stops the remaining sections and is logged. Row names already filled and master records
        /// already saved stay as they are.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // The current flag goes in together with LicenseYear and FY, and the result replaces
            // LicenseVersion, so the gate below uses a value computed on this click rather than a
            // stale one.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // Any one of three conditions blocks the feature: a false licence flag, a null or
            // empty LicenseYear, or a LicenseYear containing the text Demo. IsNullOrEmpty is
            // tested before Contains, so a null LicenseYear ends the check without Contains being
            // called on it.
            if (!LicenseVersion || String.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                // This return comes before InProgress is set, so nothing needs resetting on this
                // path.
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // From here on, every way out resets InProgress. The No answer resets it and returns,
            // while normal completion and the catch block both fall through to the reset at the
            // end.
            InProgress = true;

            // Clearing both last-action texts keeps messages from an earlier operation from
            // showing beside this run's progress.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // The progress text is replaced before each section starts, so the panel always names
            // the section currently being searched.
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // The prompt tells the user that lookups try the local SearchTaxPayer cache before
                // the public API, and that verified numbers are added to or updated in the GSTIN
                // master. Answering No ends the run before any lookup or database write happens.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?",
                       "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // The cancel path resets InProgress itself because it returns before reaching
                    // the reset after the catch block.
                    InProgress = false;
                    return;
                }

                // One searcher serves every lookup in the run, and only SearchGSTIN changes
                // between calls. Its context and session must therefore be set here, before the
                // first search.
                Common.SearchTaxpayer TPSearch = new Common.SearchTaxpayer();
                // The searcher gets the same context object that the master-table writes below
                // use, so lookups and saves during the run share one SearchTaxPayerDBContext.
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;

                // TPResp is reassigned by every search, so each IsSuccess test and name read below
                // sees only the response for the number just searched.
                TxnRespWithObj<EvviTo.Core.SearchTaxPayer> TPResp = new TxnRespWithObj<EvviTo.Core.SearchTaxPayer>();
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // The short delay yields to the dispatcher so the new progress text can render
                // before the section's lookups begin. The same pattern comes before every section.
                await Task.Delay(200);

                // The null-conditional Count comparison is false both for a missing collection and
                // for an empty one, so the loop is skipped and a null sequence is never
                // enumerated.
                if (DataSource?.SupB2BInvs?.Count > 0)
                {
                    // A row qualifies when either number is present with a blank name. For
                    // example, a row with CTIN named and ETIN present but unnamed is selected, and
                    // then its CTIN is searched again and its name replaced. The Where runs lazily
                    // as the loop advances. Each row is tested before it is handed out, so names
                    // written onto the current row do not change which rows came before.
                    foreach (var item in DataSource?.SupB2BInvs?.Where(x => (!String.IsNullOrEmpty(x.CTIN) && String.IsNullOrEmpty(x.CTINTradeName)) || (!String.IsNullOrEmpty(x.ETIN) && String.IsNullOrEmpty(x.ETINTradeName))))
                    {
                        // The filter only promises that one of the two numbers needs a name, so
                        // CTIN may be null here; a null CTIN is passed on and the lookup fails.
                        TPSearch.SearchGSTIN = item.CTIN?.Trim().ToUpper();
                        // Awaiting each lookup runs them one after another in row order. Ten
                        // qualifying rows that each carry both numbers make up to twenty
                        // sequential searches in this section alone.
                        TPResp = await TPSearch.SearchTaxPayer();

                        // On failure the row keeps its blank name and no master record is touched,
                        // so the same row qualifies again on the next click.
                        if (TPResp.IsSuccess)
                        {
                            // This is the name rule used throughout the handler: TradeName if it
                            // is non-empty, else BusinessLegalName, else an empty string when the
                            // response object or both names are missing. Example: an empty
                            // TradeName with a BusinessLegalName of "L" gives "L".
                            if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                item.CTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                            else
                                item.CTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                            // Finds a master record for this taxpayer whose GSTIN equals the row's
                            // CTIN after both sides are upper-cased and trimmed, so a stored "
                            // ab1" matches a searched "AB1". FirstOrDefault takes the first match
                            // when several exist and returns null when none does.
                            var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim()).FirstOrDefault();
                            // No record means insert, and a found record is updated in place. Row
                            // order matters here: a GSTIN seen twice in one run is inserted by the
                            // first row and updated by every later one.
                            if (m == null)
                            {
                                // A new record takes its client id from TaxPayerID, so master
                                // entries are kept per client and the same GSTIN can exist once
                                // for each client.
                                GSTINMasterList gstinMaster = new GSTINMasterList();
                                gstinMaster.TPClientId = TaxPayerID;
                                // The GSTIN is stored exactly as it appears on the row, untrimmed
                                // and in its original case. The CDNR and CDNRA sections store the
                                // trimmed, upper-cased form instead.
                                gstinMaster.GSTIN = item.CTIN;
                                gstinMaster.IsVerified = "Y";
                                // B2B, B2BA, CDNR and CDNRA numbers are filed as Customer, and the
                                // e-commerce sections as Vendor. Category is set only on insert,
                                // so a GSTIN first inserted here stays Customer even if an
                                // e-commerce row later updates it.
                                gstinMaster.Category = "Customer";
                                // LegalName takes BusinessLegalName alone, with no TradeName
                                // fallback, and becomes empty when the response has none.
                                gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // Add only stages the record in the context, and the SaveChanges
                                // right after it writes the record to the database.
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                // Saving after every record commits each lookup on its own, so an
                                // exception later in the run does not undo master records already
                                // written.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // The update path marks the record verified and overwrites both
                                // names from the fresh response, but leaves TPClientId, GSTIN and
                                // Category as they were.
                                m.IsVerified = "Y";
                                m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                // Setting the state to Modified marks every property of the entity
                                // as changed, so Entity Framework writes all of the record's
                                // columns, not only the three assigned above.
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }

                        // The ETIN is searched whenever it is present, even when the row was
                        // selected only for its CTIN and the ETIN name is already filled, so that
                        // name can be replaced by a fresh lookup.
                        if (!String.IsNullOrEmpty(item.ETIN))
                        {
                            // This overwrites the CTIN value on the shared searcher. By this point
                            // the CTIN master record has already been saved.
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            // The ETIN lookup runs whatever the CTIN lookup returned, so a failed
                            // CTIN search does not skip the ETIN.
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.ETINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.ETINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // This is the same normalised match as for CTIN. When CTIN and
                                // ETIN are the same number, the CTIN step has just inserted or
                                // updated that record, so this query finds it and takes the update
                                // path.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    // The ETIN is kept in the row's original form, as the CTIN is
                                    // above.
                                    gstinMaster.GSTIN = item.ETIN;
                                    gstinMaster.IsVerified = "Y";
                                    // The ETIN record is filed as Customer as well, the same as
                                    // the CTIN record.
                                    gstinMaster.Category = "Customer";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    // The record came from a query on the shared context, which
                                    // tracks it, so marking it Modified updates the existing row
                                    // rather than adding a new one.
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                await Task.Delay(200);

                // The amendment section repeats the B2B steps unchanged: the same filter, the same
                // CTIN-then-ETIN order, the same name rule and the Customer category.
                if (DataSource?.SupB2BAInvs?.Count > 0)
                {
                    // As in B2B, a row selected only for a blank ETIN name still looks up CTIN,
                    // and a null CTIN makes that lookup fail.
                    foreach (var item in DataSource?.SupB2BAInvs?.Where(x => (!String.IsNullOrEmpty(x.CTIN) && String.IsNullOrEmpty(x.CTINTradeName)) || (!String.IsNullOrEmpty(x.ETIN) && String.IsNullOrEmpty(x.ETINTradeName))))
                    {
                        // This runs for every selected row, including rows picked only for a blank
                        // ETIN name, so an already filled CTINTradeName is replaced whenever this
                        // lookup succeeds.
                        TPSearch.SearchGSTIN = item.CTIN?.Trim().ToUpper();
                        TPResp = await TPSearch.SearchTaxPayer();
                        if (TPResp.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                item.CTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                            else
                                item.CTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                            // The match is limited to TaxPayerID, so only this client's master
                            // record for the number is read or changed. A record the B2B section
                            // wrote for the same number earlier in this run is found here.
                            var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (m == null)
                            {
                                GSTINMasterList gstinMaster = new GSTINMasterList();
                                gstinMaster.TPClientId = TaxPayerID;
                                // The value is stored untrimmed and in its original case, as in
                                // the B2B insert.
                                gstinMaster.GSTIN = item.CTIN;
                                gstinMaster.IsVerified = "Y";
                                gstinMaster.Category = "Customer";
                                gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                // Each insert is committed before the next lookup starts, so later
                                // rows in this run can find the record.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                m.IsVerified = "Y";
                                m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }

                        // This test does not depend on the CTIN outcome: a failed or skipped CTIN
                        // lookup still lets the ETIN lookup run.
                        if (!String.IsNullOrEmpty(item.ETIN))
                        {
                            TPSearch.SearchGSTIN = item.ETIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.ETINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.ETINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // An ETIN already written as a CTIN or ETIN by the B2B section or
                                // an earlier row in this run is found here and updated, not
                                // inserted a second time.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.ETIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.ETIN;
                                    gstinMaster.IsVerified = "Y";
                                    gstinMaster.Category = "Customer";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // The credit and debit note sections carry only a counterparty number, so each row
                // needs at most one lookup.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);

                if (DataSource?.SupCDNR?.Count > 0)
                {
                    // Only rows with a CTIN and a blank CTINTradeName are selected, so rows
                    // already named are never searched again, unlike in the B2B sections.
                    foreach (var item in DataSource?.SupCDNR?.Where(x => (!String.IsNullOrEmpty(x.CTIN) && String.IsNullOrEmpty(x.CTINTradeName))))
                    {
                        // No null guard is used here because the filter has already required a
                        // non-empty CTIN.
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        TPResp = await TPSearch.SearchTaxPayer();
                        if (TPResp.IsSuccess)
                        {
                            // The name written onto the note row follows the same
                            // TradeName-then-legal-name rule as the invoice sections.
                            if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                item.CTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                            else
                                item.CTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                            // The normalised comparison matches both raw GSTINs stored by the B2B
                            // inserts and trimmed, upper-cased ones stored by this section.
                            var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (m == null)
                            {
                                GSTINMasterList gstinMaster = new GSTINMasterList();
                                gstinMaster.TPClientId = TaxPayerID;
                                // Here the GSTIN is trimmed and upper-cased before saving, so a
                                // row value of " ab1" is saved as "AB1".
                                gstinMaster.GSTIN = item.CTIN.Trim().ToUpper();
                                gstinMaster.IsVerified = "Y";
                                gstinMaster.Category = "Customer";
                                gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // A number first filed by an e-commerce section keeps its Vendor
                                // category when this update runs.
                                m.IsVerified = "Y";
                                m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                    }
                }

                // CDNRA follows CDNR step for step, including the normalised GSTIN on insert.
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                await Task.Delay(200);

                if (DataSource?.SupCDNRA?.Count > 0)
                {
                    // The filter is the same as for CDNR: only rows with a CTIN and a blank CTIN
                    // name.
                    foreach (var item in DataSource?.SupCDNRA?.Where(x => (!String.IsNullOrEmpty(x.CTIN) && String.IsNullOrEmpty(x.CTINTradeName))))
                    {
                        TPSearch.SearchGSTIN = item.CTIN.Trim().ToUpper();
                        // A failed lookup leaves CTINTradeName blank, and the row is selected
                        // again on the next run.
                        TPResp = await TPSearch.SearchTaxPayer();
                        if (TPResp.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                item.CTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                            else
                                item.CTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                            // Master records written by any earlier section of this run are found
                            // by this query, since each was saved as soon as it was added.
                            var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (m == null)
                            {
                                GSTINMasterList gstinMaster = new GSTINMasterList();
                                gstinMaster.TPClientId = TaxPayerID;
                                // The GSTIN is stored in the normalised form on insert, as in
                                // CDNR.
                                gstinMaster.GSTIN = item.CTIN.Trim().ToUpper();
                                gstinMaster.IsVerified = "Y";
                                gstinMaster.Category = "Customer";
                                gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                m.IsVerified = "Y";
                                m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                    }
                }

                // The e-commerce sections use RTIN and STIN numbers, and every master record they
                // create is filed as Vendor.
                ProgressPanel.progressText = "Validating EcomB2bDetail GSTIN...";
                await Task.Delay(200);
                // As with the other sections, a null or empty collection skips this section
                // entirely.
                if (DataSource?.SupEcomB2B?.Count > 0)
                {
                    // A row qualifies if either RTIN or STIN is present with a blank name. The two
                    // numbers are then guarded separately, so a missing one is skipped rather than
                    // searched.
                    foreach (var item in DataSource?.SupEcomB2B?.Where(x => (!String.IsNullOrEmpty(x.RTIN) && String.IsNullOrEmpty(x.RTINTradeName)) || (!String.IsNullOrEmpty(x.STIN) && String.IsNullOrEmpty(x.STINTradeName))))
                    {
                        // This guard stops a row selected only for its STIN from searching an
                        // empty RTIN.
                        if (!String.IsNullOrEmpty(item.RTIN))
                        {
                            TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                            // The lookups run in order: the RTIN master write is saved before the
                            // STIN search starts.
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.RTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.RTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // The RTIN is matched against master records for this client after
                                // upper-casing and trimming both sides.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.RTIN;
                                    gstinMaster.IsVerified = "Y";
                                    // Vendor applies only on insert. A number already filed as
                                    // Customer by an earlier section keeps that category when the
                                    // update path below runs.
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    // The update also marks the record verified and refreshes
                                    // LegalName and TraderName from this response.
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    // Marking the tracked record Modified makes the following
                                    // SaveChanges write all of its columns.
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }

                        // As with ETIN, the STIN is searched whenever it is present, even if its
                        // name is already filled and the row was selected for its RTIN alone.
                        if (!String.IsNullOrEmpty(item.STIN))
                        {
                            TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.STINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.STINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // When STIN equals RTIN on the same row, the RTIN step above has
                                // just saved the record, so this query finds it and updates it.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    // The STIN is stored untrimmed, as in the B2B and other
                                    // e-commerce inserts. Only CDNR and CDNRA store the normalised
                                    // form.
                                    gstinMaster.GSTIN = item.STIN;
                                    gstinMaster.IsVerified = "Y";
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // The unregistered-to-registered section carries only RTIN, so there is one lookup
                // per row.
                ProgressPanel.progressText = "Validating EcomUrpToBDetail GSTIN...";
                await Task.Delay(200);
                if (DataSource?.SupEcomURP2B?.Count > 0)
                {
                    // Only rows with an RTIN and a blank RTIN name qualify.
                    foreach (var item in DataSource?.SupEcomURP2B?.Where(x => (!String.IsNullOrEmpty(x.RTIN) && String.IsNullOrEmpty(x.RTINTradeName))))
                    {
                        // The filter already requires a non-empty RTIN, so every row that reaches
                        // this point is searched.
                        if (!String.IsNullOrEmpty(item.RTIN))
                        {
                            TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.RTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.RTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.RTIN;
                                    gstinMaster.IsVerified = "Y";
                                    // This record is filed as Vendor on insert, in line with the
                                    // other e-commerce sections.
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    // The new record is added and saved at once, so later rows
                                    // here and in the amended sections can match it.
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Amended e-commerce rows follow the SupEcomB2B steps: RTIN then STIN, each
                // guarded, each filed as Vendor on insert.
                ProgressPanel.progressText = "Validating EcomB2baDetail GSTIN...";
                await Task.Delay(200);
                if (DataSource?.SupEcomaB2BA?.Count > 0)
                {
                    // The filter is the same as for SupEcomB2B: either number present with a blank
                    // name selects the row.
                    foreach (var item in DataSource?.SupEcomaB2BA?.Where(x => (!String.IsNullOrEmpty(x.RTIN) && String.IsNullOrEmpty(x.RTINTradeName)) || (!String.IsNullOrEmpty(x.STIN) && String.IsNullOrEmpty(x.STINTradeName))))
                    {
                        // When RTIN is empty, the row was selected for its STIN, and only the STIN
                        // block below runs.
                        if (!String.IsNullOrEmpty(item.RTIN))
                        {
                            TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.RTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.RTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // A record written for this number by SupEcomB2B earlier in this
                                // run is found here and updated.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.RTIN;
                                    gstinMaster.IsVerified = "Y";
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }

                        // The STIN is searched when present, whatever its current name.
                        if (!String.IsNullOrEmpty(item.STIN))
                        {
                            TPSearch.SearchGSTIN = item.STIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.STINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.STINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // This can find a record written earlier in this same loop for an
                                // RTIN with the same value, and update it.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.STIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.STIN;
                                    gstinMaster.IsVerified = "Y";
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // This is the last section. When it completes, control falls through past the
                // catch block to reset InProgress.
                ProgressPanel.progressText = "Validating EcomUrpToBaDetail GSTIN...";
                await Task.Delay(200);
                if (DataSource?.SupEcomaURP2BA?.Count > 0)
                {
                    // Only rows with an RTIN and a blank RTIN name are selected, as in
                    // SupEcomURP2B.
                    foreach (var item in DataSource?.SupEcomaURP2BA?.Where(x => (!String.IsNullOrEmpty(x.RTIN) && String.IsNullOrEmpty(x.RTINTradeName))))
                    {
                        if (!String.IsNullOrEmpty(item.RTIN))
                        {
                            // The trimmed, upper-cased RTIN is what the searcher receives, while
                            // the insert below stores the raw value.
                            TPSearch.SearchGSTIN = item.RTIN.Trim().ToUpper();
                            TPResp = await TPSearch.SearchTaxPayer();
                            if (TPResp.IsSuccess)
                            {
                                if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                    item.RTINTradeName = TPResp?.RespObj?.TradeName ?? "";
                                else
                                    item.RTINTradeName = TPResp?.RespObj?.BusinessLegalName ?? "";

                                // Records saved by any earlier section of this run, for either
                                // category, can match here.
                                var m = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.RTIN.ToUpper().Trim()).FirstOrDefault();
                                if (m == null)
                                {
                                    GSTINMasterList gstinMaster = new GSTINMasterList();
                                    gstinMaster.TPClientId = TaxPayerID;
                                    gstinMaster.GSTIN = item.RTIN;
                                    gstinMaster.IsVerified = "Y";
                                    // A new record from this section is filed as Vendor.
                                    gstinMaster.Category = "Vendor";
                                    gstinMaster.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        gstinMaster.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        gstinMaster.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinMaster);
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                                else
                                {
                                    // The update changes only the verified flag and the two names,
                                    // so a Customer category from an earlier section stays.
                                    m.IsVerified = "Y";
                                    m.LegalName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    if (!String.IsNullOrEmpty(TPResp?.RespObj?.TradeName ?? ""))
                                        m.TraderName = TPResp?.RespObj?.TradeName ?? "";
                                    else
                                        m.TraderName = TPResp?.RespObj?.BusinessLegalName ?? "";
                                    SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                    SearchTaxPayerDBContext.SaveChanges();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged through the progress panel and the exception is swallowed,
                // so the handler goes on to reset InProgress. Rows and master records processed
                // before the failure keep their new values.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line is reached after normal completion and after a logged exception, but not
            // after the No answer, which resets the flag itself and returns.
            InProgress = false;
        }
        #endregion GSTR Supplier Event
    }
}
