/*
 * Looks up the trade or legal name for every counterparty GSTIN in the loaded return data and
 * records each verified GSTIN in the local GSTIN master for the current taxpayer. The click
 * handler walks five sections in a fixed order (B2B, B2BA, CDNR, CDNRA, TDS). It shares one search
 * object and one database context across all of them. For each row with a GSTIN it awaits a
 * search, writes the name or the error text back onto the row, then inserts or updates the master
 * record and saves at once. The handler needs a licensed, non-demo year before it starts, and it
 * asks the user to confirm first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Data;
using System.Data.Entity;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using EvviTo.Core;
using Syncfusion.XlsIO;
using Syncfusion.Pdf;
using Newtonsoft.Json;
using EvviTo.API;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AUpload : ApiUCBase
    {
        /// <summary>
        /// Async void handler, so it runs on the UI thread between awaits. Each row is searched one
        /// after another, never in parallel, because all rows reuse the single TPSearch instance
        /// and its SearchGSTIN property.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // LicenseVersion is recomputed from the licence year, FY and its current value before
            // it is tested, so a year change made earlier in the session is taken into account.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // Any of three conditions blocks the feature: no licence, an empty licence year, or a
            // year string containing "Demo". In that case InProgress is never set, so nothing
            // needs resetting before the return.
            if (!LicenseVersion || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                System.Windows.MessageBox.Show("This facility available only in License Version");
                return;
            }
            // Setting InProgress here pairs with the resets on the "No" path and after the catch,
            // so the busy state is cleared on every exit once it has been set.
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // Choosing No clears the busy state and leaves every row and the database
                // untouched.
                if (System.Windows.MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API.\r\nIt will also Add / Update in GSTIN Master for verified GSTIN\r\nProceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    InProgress = false;
                    return;
                }
                // One search object serves all five sections. It uses the same context that the
                // master-list writes use below, and it takes its session from the control.
                var TPSearch = new Common.SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                // t is overwritten by each search, so it only ever reflects the row currently
                // being processed.
                TxnRespWithObj<SearchTaxPayer> t = new TxnRespWithObj<SearchTaxPayer>();
                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // The short await hands control back to the dispatcher so the new progress text
                // can be drawn before the searches begin.
                await Task.Delay(200);
                // If DataSource or B2B is null, the lifted comparison is null > 0, which is false,
                // so the section is skipped. The null-conditionals inside the loop header are
                // therefore already covered by this check.
                if (DataSource?.B2B?.Count > 0)
                {
                    // Rows whose Ctin is null or empty are skipped and keep any old ErrorMessage.
                    // A whitespace-only Ctin passes this filter and is searched as an empty string
                    // after Trim.
                    foreach (var itemB2b in DataSource?.B2B?.Where(x => !string.IsNullOrEmpty(x.Ctin)))
                    {
                        // The old error is cleared first, so a row that succeeds now shows no
                        // leftover message from an earlier run.
                        itemB2b.ErrorMessage = "";
                        // The search key is normalised: for example " ab1 " is searched as "AB1".
                        TPSearch.SearchGSTIN = itemB2b.Ctin.Trim().ToUpper();
                        t = await TPSearch.SearchTaxPayer();
                        if (t.IsSuccess)
                        {
                            // The trade name is preferred and the legal name is the fallback. For
                            // example, TradeName "" with legal name "X Traders" gives "X Traders",
                            // while TradeName "XT" gives "XT". The same rule feeds TraderName in
                            // the master below.
                            itemB2b.CtinTradeName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                            // The match ignores case and surrounding spaces on both sides and is
                            // limited to this taxpayer. A stored "ab1 " therefore matches a row
                            // Ctin "AB1", and the first match is the one updated.
                            GSTINMasterList dbGstinDetail = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemB2b.Ctin.ToUpper().Trim());
                            // With no existing record, a new one is added. Because SaveChanges
                            // runs per row, each GSTIN is committed before the next search, and a
                            // later exception does not undo earlier rows.
                            if (dbGstinDetail == null)
                            {
                                GSTINMasterList gstinInsert = new GSTINMasterList();
                                gstinInsert.TPClientId = TaxPayerID;
                                // In B2B the GSTIN is stored exactly as entered on the row, spaces
                                // and case included, whereas CDNR and CDNRA store the trimmed
                                // upper-case form.
                                gstinInsert.GSTIN = itemB2b.Ctin;
                                gstinInsert.IsVerified = "Y";
                                // Every record inserted by this handler gets category "Vendor",
                                // whichever section the row came from.
                                gstinInsert.Category = "Vendor";
                                gstinInsert.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                gstinInsert.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinInsert);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing record keeps its category and stored GSTIN. Only the
                                // verified flag and both names are overwritten with the latest
                                // search result.
                                dbGstinDetail.IsVerified = "Y";
                                dbGstinDetail.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                dbGstinDetail.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                // Marking the entry Modified forces its whole row to be written,
                                // even if the context did not detect a change.
                                SearchTaxPayerDBContext.Entry(dbGstinDetail).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // When the search fails, only the row's error text is set. Its name
                            // column and the master list stay as they were.
                            itemB2b.ErrorMessage = t.TxnOutcome;
                        }
                    }
                }
                // B2BA repeats the B2B steps on the amendment rows, with the same name rule,
                // matching and per-row save.
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.B2BA?.Count > 0)
                {
                    // Rows are filtered and searched the same way as in B2B, one awaited search at
                    // a time.
                    foreach (var itemB2ba in DataSource?.B2BA?.Where(x => !string.IsNullOrEmpty(x.Ctin)))
                    {
                        itemB2ba.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itemB2ba.Ctin.Trim().ToUpper();
                        t = await TPSearch.SearchTaxPayer();
                        if (t.IsSuccess)
                        {
                            itemB2ba.CtinTradeName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                            // The lookup uses the same case- and space-insensitive match on the
                            // amended Ctin, scoped to TaxPayerID.
                            GSTINMasterList dbGstinDetail = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemB2ba.Ctin.ToUpper().Trim());
                            if (dbGstinDetail == null)
                            {
                                GSTINMasterList gstinInsert = new GSTINMasterList();
                                gstinInsert.TPClientId = TaxPayerID;
                                gstinInsert.GSTIN = itemB2ba.Ctin;
                                gstinInsert.IsVerified = "Y";
                                gstinInsert.Category = "Vendor";
                                gstinInsert.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                gstinInsert.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinInsert);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                dbGstinDetail.IsVerified = "Y";
                                dbGstinDetail.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                dbGstinDetail.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(dbGstinDetail).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itemB2ba.ErrorMessage = t.TxnOutcome;
                        }
                    }
                }
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);
                if (DataSource?.CDNR?.Count > 0)
                {
                    foreach (var itemCdnr in DataSource?.CDNR?.Where(x => !string.IsNullOrEmpty(x.Ctin)))
                    {
                        itemCdnr.ErrorMessage = "";
                        // CDNR rows are searched exactly like invoice rows. The only difference is
                        // that the inserted GSTIN is normalised.
                        TPSearch.SearchGSTIN = itemCdnr.Ctin.Trim().ToUpper();
                        t = await TPSearch.SearchTaxPayer();
                        if (t.IsSuccess)
                        {
                            itemCdnr.CtinTradeName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";

                            GSTINMasterList dbGstinDetail = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemCdnr.Ctin.ToUpper().Trim());
                            if (dbGstinDetail == null)
                            {
                                GSTINMasterList gstinInsert = new GSTINMasterList();
                                gstinInsert.TPClientId = TaxPayerID;
                                // The stored GSTIN is trimmed and upper-cased here, so " ab1" is
                                // saved as "AB1".
                                gstinInsert.GSTIN = itemCdnr.Ctin.Trim().ToUpper();
                                gstinInsert.IsVerified = "Y";
                                gstinInsert.Category = "Vendor";
                                gstinInsert.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                gstinInsert.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinInsert);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                dbGstinDetail.IsVerified = "Y";
                                dbGstinDetail.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                dbGstinDetail.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(dbGstinDetail).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itemCdnr.ErrorMessage = t.TxnOutcome;
                        }
                    }
                }
                // CDNRA follows the CDNR steps, including the normalised GSTIN on insert.
                ProgressPanel.progressText = "Validating CDNRA GSTIN...";
                await Task.Delay(200);
                if (DataSource?.CDNRA?.Count > 0)
                {
                    foreach (var itemCdnra in DataSource?.CDNRA?.Where(x => !string.IsNullOrEmpty(x.Ctin)))
                    {
                        itemCdnra.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itemCdnra.Ctin.Trim().ToUpper();
                        t = await TPSearch.SearchTaxPayer();
                        if (t.IsSuccess)
                        {
                            itemCdnra.CtinTradeName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";

                            GSTINMasterList dbGstinDetail = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemCdnra.Ctin.ToUpper().Trim());
                            if (dbGstinDetail == null)
                            {
                                GSTINMasterList gstinInsert = new GSTINMasterList();
                                gstinInsert.TPClientId = TaxPayerID;
                                // The same normalisation as in CDNR applies to the amended note
                                // GSTIN.
                                gstinInsert.GSTIN = itemCdnra.Ctin.Trim().ToUpper();
                                gstinInsert.IsVerified = "Y";
                                gstinInsert.Category = "Vendor";
                                gstinInsert.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                gstinInsert.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinInsert);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                dbGstinDetail.IsVerified = "Y";
                                dbGstinDetail.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                dbGstinDetail.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(dbGstinDetail).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            itemCdnra.ErrorMessage = t.TxnOutcome;
                        }
                    }
                }
                // The TDS section is last. It reads Gstin and writes GstinTradeName instead of the
                // Ctin fields used above.
                ProgressPanel.progressText = "Validating TDS GSTIN...";
                await Task.Delay(200);
                if (DataSource?.TDS?.Count > 0)
                {
                    // The same null, empty and whitespace rules as the earlier filters apply, but
                    // to the Gstin property.
                    foreach (var itemTds in DataSource?.TDS?.Where(x => !string.IsNullOrEmpty(x.Gstin)))
                    {
                        itemTds.ErrorMessage = "";
                        TPSearch.SearchGSTIN = itemTds.Gstin.Trim().ToUpper();
                        t = await TPSearch.SearchTaxPayer();
                        if (t.IsSuccess)
                        {
                            // This uses the same trade-name-first rule as the other sections,
                            // written into the TDS row's own name column.
                            itemTds.GstinTradeName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList dbGstinDetail = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == itemTds.Gstin.ToUpper().Trim());
                            if (dbGstinDetail == null)
                            {
                                GSTINMasterList gstinInsert = new GSTINMasterList();
                                gstinInsert.TPClientId = TaxPayerID;
                                // As in B2B, the TDS GSTIN is stored as entered on the row,
                                // without Trim or upper-casing.
                                gstinInsert.GSTIN = itemTds.Gstin;
                                gstinInsert.IsVerified = "Y";
                                // TDS counterparties are also saved with category "Vendor".
                                gstinInsert.Category = "Vendor";
                                gstinInsert.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                gstinInsert.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinInsert);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                dbGstinDetail.IsVerified = "Y";
                                dbGstinDetail.LegalName = t?.RespObj?.BusinessLegalName ?? "";
                                dbGstinDetail.TraderName = (!string.IsNullOrEmpty(t?.RespObj?.TradeName ?? "")) ? t?.RespObj?.TradeName ?? "" : t?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(dbGstinDetail).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // The failure text comes from the search result's TxnOutcome and
                            // replaces the cleared message.
                            itemTds.ErrorMessage = t.TxnOutcome;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from a search or a save stops the whole run at that row. Rows and
                // sections after it are not processed, but rows already saved stay committed.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after normal completion or after a caught exception, so the busy indicator
            // is cleared in both cases.
            InProgress = false;
        }

    }
}
