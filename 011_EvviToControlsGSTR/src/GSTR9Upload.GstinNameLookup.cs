/*
 * Fills in supplier names for the GSTINs listed in six Table 8A sections of a GSTR-9 screen (B2B,
 * B2BA, CDN, CDNA, ECOM, ECOMA), and sends a filing notice through a WhatsApp event. The lookup
 * handler runs a license check, a return-status check and a user confirmation before any lookup.
 * It then walks the sections one after another with a single shared SearchTaxpayer instance,
 * awaiting one search per row. Each successful result is written onto the row and upserted into
 * the GSTIN master table, committed row by row. The InProgress flag shows the progress panel while
 * the handler runs and must be cleared on every exit path.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using EvviTo.API;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using Syncfusion.Pdf;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using System.Data.Entity;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Runs on the UI thread as an async void handler, so awaits hand control back to the
        /// dispatcher between rows, and exceptions are caught inside rather than surfaced to the
        /// caller.
        /// </summary>
        private async void btnGetNameFromGSTINForAllSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes LicenseVersion from the license year, the financial year and its current
            // value before the check below uses it.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

            // A licensed version alone is not enough: a null or empty LicenseYear, or one
            // containing "Demo", is also refused. InProgress has not been set yet, so this early
            // return needs no reset.
            if (LicenseVersion == false || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // Set before the try and cleared again after the catch. The early returns inside the
            // try clear it themselves, because a return skips that final reset.
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                // A null ReturnStatus yields false through the ?? false guards, so the lookup is
                // allowed. The match is a case-sensitive substring test, so any status containing
                // "Return Filed" or "Submitted" blocks it.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus??"");
                    InProgress = false;
                    return;
                }
                // Only an explicit No cancels. The text tells the user that verified GSTINs will
                // also be added to or updated in the master list, which the loops below do.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API."+Environment.NewLine+"It will also Add / Update in GSTIN Master for verified GSTIN"+Environment.NewLine+"Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    InProgress = false;
                    return;
                }
                // One searcher serves every section: the context and session are set once here,
                // and only SearchGSTIN is overwritten before each await. Calls therefore must stay
                // sequential, as they are now.
                EvviTo.Controls.Common.SearchTaxpayer TPSearch = new EvviTo.Controls.Common.SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                // The initial empty response is never read, because every loop replaces it with
                // the awaited search result before testing IsSuccess.
                TxnRespWithObj<SearchTaxPayer> GSTINResp = new TxnRespWithObj<SearchTaxPayer>();

                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // The short await gives the dispatcher a chance to repaint, so the new progress
                // text becomes visible before the section's searches start.
                await Task.Delay(200);
                // If Table8ADetails or B2B is null, the lifted comparison null > 0 is false, so
                // the section is skipped just as it is for an empty list.
                if (Table8ADetails?.B2B?.Count > 0)
                {
                    // Rows with a null or empty SupplierGstin are skipped and keep their old name
                    // and error. A whitespace-only value passes this filter and is searched as an
                    // empty string after Trim.
                    foreach (var item in Table8ADetails?.B2B.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        // Clears any earlier message first, so a successful lookup leaves the row
                        // without a stale error.
                        item.ErrorMessage = "";
                        // Normalised only for the search, for example " ab12 " becomes "AB12". The
                        // row keeps its original text.
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        // On failure the row gets TxnOutcome as its error, its existing trade name
                        // is left unchanged, and nothing is written to the database.
                        if (GSTINResp.IsSuccess)
                        {
                            // The trade name is preferred. When it is null or empty the legal name
                            // is used instead, and when both are null the row gets an empty
                            // string.
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            // Matches on the current TaxPayerID and on the GSTIN compared case-
                            // and space-insensitively. If several records match, FirstOrDefault
                            // picks one and only that record is updated.
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                // A new master record is created only for the current taxpayer,
                                // marked verified with "Y" and categorised as "Vendor".
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                // Stored as entered, without the Trim and ToUpper applied in the
                                // CDN and CDNA sections. The lookup above still finds it later
                                // because that comparison normalises both sides.
                                gSTINMasterList.GSTIN = item.SupplierGstin;
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    // TraderName follows the same fallback as the row's name,
                                    // while LegalName always holds the legal name. So a response
                                    // with no trade name stores the legal name in both fields.
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                // Each row commits on its own. A second row with the same GSTIN in
                                // this run therefore finds the record just inserted and takes the
                                // update branch, and rows saved before an exception stay saved.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing record is re-marked verified and has both names
                                // overwritten from the fresh response. Its TPClientId, GSTIN and
                                // Category are left as they were.
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                // Setting the state to Modified marks every property for update,
                                // so the whole row is written back even if only the names changed.
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }

                // B2BA repeats the B2B steps exactly, including storing the GSTIN as entered on
                // insert.
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                await Task.Delay(200);
                if (Table8ADetails?.B2BA?.Count > 0)
                {
                    foreach (var item in Table8ADetails?.B2BA.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        item.ErrorMessage = "";
                        // The null-conditional here changes nothing, because the filter above
                        // already excludes null GSTINs.
                        TPSearch.SearchGSTIN = item.SupplierGstin?.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        if (GSTINResp.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                gSTINMasterList.GSTIN = item.SupplierGstin;
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }

                // Credit and debit note rows follow the same lookup and upsert steps. The progress
                // text labels this section CDNR although it reads the CDN list.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);
                if (Table8ADetails?.CDN?.Count > 0)
                {
                    foreach (var item in Table8ADetails?.CDN.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        if (GSTINResp.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                // Unlike the B2B, B2BA, ECOM and ECOMA sections, this stores the
                                // GSTIN trimmed and uppercased, for example " ab12 " is saved as
                                // "AB12".
                                gSTINMasterList.GSTIN = item.SupplierGstin.Trim().ToUpper();
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }

                // The amended notes section uses the same steps as CDN, including the normalised
                // GSTIN on insert.
                ProgressPanel.progressText = "Validating CDNA GSTIN...";
                await Task.Delay(200);
                if (Table8ADetails?.CDNA?.Count > 0)
                {
                    foreach (var item in Table8ADetails?.CDNA.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        if (GSTINResp.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                // Stored in the normalised form, matching the CDN section rather
                                // than the B2B one.
                                gSTINMasterList.GSTIN = item.SupplierGstin.Trim().ToUpper();
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }

                // E-commerce rows follow the B2B steps, and new records keep the GSTIN as entered.
                ProgressPanel.progressText = "Validating ECOM GSTIN...";
                await Task.Delay(200);
                if (Table8ADetails?.ECOM?.Count > 0)
                {
                    foreach (var item in Table8ADetails?.ECOM.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        if (GSTINResp.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                gSTINMasterList.GSTIN = item.SupplierGstin;
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }

                // This is the last section. Once it completes, control falls through to the
                // InProgress reset after the catch.
                ProgressPanel.progressText = "Validating ECOMA GSTIN...";
                await Task.Delay(200);
                if (Table8ADetails?.ECOMA?.Count > 0)
                {
                    foreach (var item in Table8ADetails?.ECOMA.Where(x => (!string.IsNullOrEmpty(x.SupplierGstin))))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        GSTINResp = await TPSearch.SearchTaxPayer();
                        if (GSTINResp.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.TradeName ?? "";
                            }
                            else
                            {
                                item.SupplierGstinTradeName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                            }
                            GSTINMasterList GSTINInDB = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (GSTINInDB == null)
                            {
                                GSTINMasterList gSTINMasterList = new GSTINMasterList();
                                gSTINMasterList.TPClientId = TaxPayerID;
                                // Stored as entered, like the B2B, B2BA and ECOM sections.
                                gSTINMasterList.GSTIN = item.SupplierGstin;
                                gSTINMasterList.IsVerified = "Y";
                                gSTINMasterList.Category = "Vendor";
                                gSTINMasterList.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    gSTINMasterList.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gSTINMasterList);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                GSTINInDB.IsVerified = "Y";
                                GSTINInDB.LegalName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(GSTINResp?.RespObj?.TradeName ?? ""))
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.TradeName ?? "";
                                }
                                else
                                {
                                    GSTINInDB.TraderName = GSTINResp?.RespObj?.BusinessLegalName ?? "";
                                }
                                SearchTaxPayerDBContext.Entry(GSTINInDB).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = GSTINResp.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a search or from SaveChanges abandons every remaining row and
                // section. Names already set on rows and records already committed are kept, and
                // the error is logged against the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after normal completion and after a caught exception, so the progress panel
            // is hidden in both cases.
            InProgress = false;
        }

        /// <summary>
        /// Builds a filing message from the return's details and hands it to whoever handles
        /// SendWhatsApp. This control does not send anything itself.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty acknowledgement number is taken to mean the return has not been filed,
                // so no message is built.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                // Interpolates the taxpayer name, GSTIN, financial year, return date and
                // acknowledgement number. Null values appear as empty text in the message.
                string SendWhatsAppMsgText = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-9 for F.Y. {FY} has been filed on {ReturnDate} with ARN {ReturnAckNo} ";
                // The payload carries text only, with base64data set to an empty string. With no
                // subscriber attached, the null-conditional invoke does nothing and shows the user
                // no message.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs() { base64data = "", WhatsAppMsgText = SendWhatsAppMsgText });
            }
            catch (Exception ex)
            {
                // Failures are logged only, with no message box, so the user gets no feedback when
                // raising the event throws.
                Logger.Error(ex);
            }
        }
    }
}
