/*
 * Fills in missing counterparty trade names on the GSTR-2 upload rows by searching each party
 * GSTIN, and records every successful result in the GSTIN master table. After a license check and
 * a confirmation prompt, one SearchTaxpayer instance is set up with the control's database context
 * and GST session. It is then reused across six passes over the B2B, B2BA, CDNR, CDNRA, ECOM and
 * ECOMA collections of DataSource, in that order. Each pass touches only rows that have a GSTIN
 * and no trade name. It writes either the found name or the search outcome onto the row, and saves
 * an inserted or updated master record straight away.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Click handler for the name lookup. It is async void, so any exception that escapes the
        /// try block would go to the dispatcher. The try/catch around the work keeps failures
        /// inside the handler and logs them instead.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // The helper's result replaces LicenseVersion, so the flag reflects the current FY and
            // LicenseYear before it is tested below.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // The lookup is refused when the license flag is false, when no license year is set,
            // or when the year text contains "Demo". This happens before InProgress is set, so the
            // early return leaves nothing to reset.
            if (!LicenseVersion || String.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // Answering No stops before any search or database write, so nothing on the rows
                // or in the master table changes.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) { InProgress = false; return; }

                // A single search object serves every row in all six passes; only SearchGSTIN is
                // changed between calls. Its database context is the same SearchTaxPayerDBContext
                // used below for the master table, so searches and master updates share one
                // context.
                SearchTaxpayer TPSearch = new SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                // Holds the latest search response; it is overwritten for each row, so it never
                // carries a result from one row over to the next.
                TxnRespWithObj<SearchTaxPayer> r = new TxnRespWithObj<SearchTaxPayer>();

                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // Awaiting a short delay returns control to the dispatcher, so the new progress
                // text can be drawn before the searches begin; the same pattern precedes each
                // later pass.
                await Task.Delay(200);
                // A null DataSource or null collection makes the null-conditional comparison
                // false, so the pass is skipped instead of throwing; an empty list is skipped the
                // same way.
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    // Only rows with an empty trade name and a non-empty CTIN are searched, so
                    // running the button again skips rows already named and retries rows whose
                    // earlier search failed. A CTIN of only spaces passes this filter and is
                    // searched as an empty string after Trim.
                    foreach (var itm in DataSource?.B2BInvs?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        // Clearing the message first means a row that succeeds now no longer shows
                        // an error left over from a previous run.
                        itm.ErrorMessage = "";
                        // The GSTIN is normalised before searching, for example " 27abcde1234f1z5
                        // " becomes "27ABCDE1234F1Z5".
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        // On failure the row keeps its empty trade name and gets the outcome text
                        // instead, so it stays eligible for the next run.
                        if (r.IsSuccess)
                        {
                            // The trade name is preferred and the legal name is the fallback. For
                            // example, a TradeName of "" with a BusinessLegalName of "ABC Traders"
                            // gives "ABC Traders"; if both are missing, the row gets "" and
                            // remains eligible next time.
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            // The master row is matched on the current taxpayer client and on
                            // GSTIN, with both sides upper-cased and trimmed, so stored case or
                            // spacing does not create a second record. When several rows match,
                            // FirstOrDefault takes the first one.
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                // New master records are marked verified and categorised as
                                // Vendor. The stored trade name follows the same
                                // trade-name-then-legal-name rule used for the grid row.
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                // In the B2B, B2BA, ECOM and ECOMA passes the GSTIN is stored
                                // exactly as entered on the row. The CDNR and CDNRA passes store
                                // the trimmed, upper-cased form; lookups ignore this difference
                                // because the comparison normalises both sides.
                                gm.GSTIN = itm.CTIN;
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                // Changes are saved per row rather than once per pass, so if a
                                // later search or save throws, the master records already written
                                // stay committed.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing record is re-marked verified and its legal and trade
                                // names are overwritten with the latest search result. Its
                                // Category is left untouched, so only newly inserted records are
                                // set to Vendor.
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                // Marking the entity Modified makes Entity Framework treat every
                                // mapped property as changed when SaveChanges runs, not only the
                                // three fields assigned above.
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // The row shows the search's outcome text, which the grid can display
                            // beside the unresolved GSTIN.
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }
                // The B2BA pass repeats the B2B steps on amendment rows. A GSTIN that appears in
                // both sections is searched again, and its master record is updated again.
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2BAInvs?.Count > 0)
                {
                    // Rows named during the B2B pass are separate objects from these amendment
                    // rows, so the filter here depends only on this collection's own trade names.
                    foreach (var itm in DataSource?.B2BAInvs?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        itm.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        if (r.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                gm.GSTIN = itm.CTIN;
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }

                // The credit/debit note pass uses the same steps as the invoice passes.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);
                if (DataSource?.CreditDebits?.Count > 0)
                {
                    foreach (var itm in DataSource?.CreditDebits?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        itm.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        if (r.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                // Here the stored GSTIN is normalised, matching the value that was
                                // searched.
                                gm.GSTIN = itm.CTIN.Trim().ToUpper();
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }
                // The amended credit/debit note pass follows the same steps and, like CDNR, stores
                // the normalised GSTIN.
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.CreditDebitsAmendment?.Count > 0)
                {
                    foreach (var itm in DataSource?.CreditDebitsAmendment?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        itm.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        if (r.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                gm.GSTIN = itm.CTIN.Trim().ToUpper();
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }

                // The ECOM pass repeats the same search, naming and master-record steps for the
                // EcomInvs rows.
                ProgressPanel.progressText = "Validating ECOM GSTIN...";
                await Task.Delay(200);
                if (DataSource?.EcomInvs?.Count > 0)
                {
                    foreach (var itm in DataSource?.EcomInvs?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        itm.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        if (r.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                gm.GSTIN = itm.CTIN;
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }
                // ECOMA is the last pass. When it finishes, every eligible row in all six
                // collections has either a name or an error message, unless an exception ended the
                // run earlier.
                ProgressPanel.progressText = "Validating ECOMA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.EcomaInvs?.Count > 0)
                {
                    foreach (var itm in DataSource?.EcomaInvs?.Where(x => string.IsNullOrEmpty(x.CTINTradeName) && !string.IsNullOrEmpty(x.CTIN)))
                    {
                        itm.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itm.CTIN.Trim().ToUpper();
                        var sr = await TPSearch.SearchTaxPayer();
                        r = sr;
                        if (r.IsSuccess)
                        {
                            if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                            { itm.CTINTradeName = r?.RespObj?.TradeName ?? ""; }
                            else
                            { itm.CTINTradeName = r?.RespObj?.BusinessLegalName ?? ""; }
                            var gstmaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itm.CTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstmaster == null)
                            {
                                GSTINMasterList gm = new GSTINMasterList();
                                gm.TPClientId = TaxPayerID;
                                gm.GSTIN = itm.CTIN;
                                gm.IsVerified = "Y";
                                gm.Category = "Vendor";
                                gm.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gm.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gm.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gm);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstmaster.IsVerified = "Y";
                                gstmaster.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!String.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))
                                { gstmaster.TraderName = r?.RespObj?.TradeName ?? ""; }
                                else
                                { gstmaster.TraderName = r?.RespObj?.BusinessLegalName ?? ""; }
                                SearchTaxPayerDBContext.Entry(gstmaster).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itm.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // This runs both after a normal finish and after the catch has logged an exception. If
            // an exception stops the run, rows already processed keep their new names and
            // messages, and later rows and passes stay untouched.
            InProgress = false;
        }
    }
}
