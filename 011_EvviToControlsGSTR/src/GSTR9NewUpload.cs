/*
 * Looks up the supplier GSTIN of each row in the four supplier-document lists of Table8ADetails
 * (B2B, B2BA, CDN, CDNA) and writes the returned trade or legal name onto the row. It also records
 * each successful lookup in the GSTIN master table of SearchTaxPayerDBContext.
 * ValidateGSTINDetails first checks the licence, the return status and the user's consent. It then
 * walks the lists in that fixed order, reusing one SearchTaxpayer helper and one response
 * variable. InProgress and ProgressPanel text bracket the work, and any exception is logged before
 * progress is switched off.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Syncfusion.SfSkinManager;
using Syncfusion.SfGrid.WPF;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;
using System.Data;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {

        /// <summary>
        /// As an async void method, callers cannot await it or observe its exceptions, so all
        /// failures after the progress flag is set are caught and logged inside the method.
        /// </summary>
        async void ValidateGSTINDetails()
        {
            // The licence result is written back to LicenseVersion, so later code in the control
            // sees the refreshed value rather than the one held before this call.
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            // Blocks the action when the licence check fails, LicenseYear is null or empty, or it
            // contains "Demo". This exit comes before InProgress is set, so there is nothing to
            // reset.
            if (LicenseVersion == false || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // From here every exit path must clear InProgress: the two early returns do it
            // themselves, and all other paths reach the statement after the catch block.
            InProgress = true;
            ProgressPanel.progressText = "Validating GSTIN...";

            try
            {
                // A null ReturnStatus passes this check, because the ?. yields null and null ==
                // true is false.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus );
                    InProgress = false;
                    return;
                }

                // Answering No cancels before any lookup or database write; only Yes continues.
                if (MessageBox.Show("Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." +
                    Environment.NewLine + "It will also Add / Update in GSTIN Master for verified GSTIN" + Environment.NewLine + "Proceed with online validation using API ?",
                    "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    InProgress = false;
                    return;
                }

                // A single helper serves every lookup; it is given the search cache context and
                // the GST session it needs for the cache and API search.
                EvviTo.Controls.Common.SearchTaxpayer f = new Common.SearchTaxpayer();
                f.DatabaseContext = SearchTaxPayerDBContext;
                f.GstSession = GstSession;
                // The initial instance is replaced by the result of each lookup, so r always holds
                // the outcome for the current row.
                TxnRespWithObj<SearchTaxPayer> r = new TxnRespWithObj<SearchTaxPayer>();

                ProgressPanel.progressText = "Validating B2B GSTIN...";
                // The short await lets the UI thread render the new progress text before the
                // lookups start.
                await Task.Delay(200);
                int bb = 0;
                // bb is zero when Table8ADetails or its B2B list is null. The bb > 0 test
                // therefore keeps the foreach from calling Where on a null list.
                bb = Table8ADetails?.B2B?.Count ?? 0;
                if (bb > 0)
                {
                    // Rows whose SupplierGstin is null or empty are skipped entirely and keep
                    // whatever ErrorMessage they already had.
                    foreach (EvviTo.Core.Gstr9.Get8ADetails.B2BInvoices item in Table8ADetails?.B2B.Where(x => !string.IsNullOrEmpty(x.SupplierGstin)))
                    {
                        // Cleared before the lookup, so a row that succeeds now loses an error
                        // left from an earlier run.
                        item.ErrorMessage = "";
                        f.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        r = await f.SearchTaxPayer();
                        if(r.IsSuccess )
                        {
                            // The trade name is preferred, with the legal name as fallback and an
                            // empty string if both are missing. For example, TradeName "" with
                            // BusinessLegalName "ABC LTD" sets "ABC LTD".
                            if(!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? ""))  item.SupplierGstinTradeName  = r?.RespObj?.TradeName ?? ""; else item.SupplierGstinTradeName = r?.RespObj?.BusinessLegalName ?? "" ;
                            // Matches on TaxPayerID and on GSTIN, with both sides upper-cased and
                            // trimmed. A stored " 27abc " therefore matches a row value "27ABC".
                            EvviTo.Core.SharedModel.GSTINMasterList m = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            // No master record exists for this client and GSTIN, so a new one is
                            // created as a verified vendor.
                            if(m == null)
                            {
                                EvviTo.Core.SharedModel.GSTINMasterList g = new EvviTo.Core.SharedModel.GSTINMasterList();
                                g.TPClientId = TaxPayerID;
                                // The GSTIN is stored as the row holds it. The CDN and CDNA passes
                                // store it trimmed and upper-cased instead.
                                g.GSTIN = item.SupplierGstin;
                                g.IsVerified = "Y";
                                g.Category = "Vendor";
                                g.LegalName = r?.RespObj?.BusinessLegalName ?? "" ;
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) g.TraderName = r?.RespObj?.TradeName ?? ""; else g.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(g);
                                // Saving per row commits each GSTIN as soon as it is processed, so
                                // an exception on a later row leaves the earlier rows already
                                // saved.
                                SearchTaxPayerDBContext.SaveChanges();
                                g = null;
                            }
                            else
                            {
                                // An existing record has IsVerified and both names overwritten
                                // from the lookup; its Category and GSTIN are left as they were.
                                m.IsVerified = "Y";
                                m.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) m.TraderName = r?.RespObj?.TradeName ?? ""; else m.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                // Marking the entity Modified makes SaveChanges write it back
                                // regardless of change tracking.
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // On a failed lookup, the outcome text is shown on the row and the
                            // master table is not touched.
                            item.ErrorMessage = r.TxnOutcome;
                        } 
                    }
                }

                // The B2BA pass repeats the B2B steps: same count guard, skip rule, name choice
                // and master insert or update.
                ProgressPanel.progressText = "Validating B2BA GSTIN...";
                await Task.Delay(200);
                bb = Table8ADetails?.B2BA?.Count ?? 0;
                if (bb > 0)
                {
                    foreach (EvviTo.Core.Gstr9.Get8ADetails.B2BAInvoices item in Table8ADetails?.B2BA.Where(x => !string.IsNullOrEmpty(x.SupplierGstin)))
                    {
                        item.ErrorMessage = "";
                        f.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        r = await f.SearchTaxPayer();
                        if (r.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) item.SupplierGstinTradeName = r?.RespObj?.TradeName ?? ""; else item.SupplierGstinTradeName = r?.RespObj?.BusinessLegalName ?? "";
                            EvviTo.Core.SharedModel.GSTINMasterList m = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (m == null)
                            {
                                EvviTo.Core.SharedModel.GSTINMasterList g = new EvviTo.Core.SharedModel.GSTINMasterList();
                                g.TPClientId = TaxPayerID;
                                g.GSTIN = item.SupplierGstin;
                                g.IsVerified = "Y";
                                g.Category = "Vendor";
                                g.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) g.TraderName = r?.RespObj?.TradeName ?? ""; else g.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(g);
                                SearchTaxPayerDBContext.SaveChanges();
                                g = null;
                            }
                            else
                            {
                                m.IsVerified = "Y";
                                m.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) m.TraderName = r?.RespObj?.TradeName ?? ""; else m.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = r.TxnOutcome;
                        }                        
                    }
                }

                // The CDN pass follows the same steps as B2B, except that new master records get a
                // normalised GSTIN.
                ProgressPanel.progressText = "Validating CDNR GSTIN...";
                await Task.Delay(200);
                bb = Table8ADetails?.CDN?.Count ?? 0;
                if (bb > 0)
                {
                    foreach (EvviTo.Core.Gstr9.Get8ADetails.CreditDebitNotes item in Table8ADetails?.CDN.Where(x => !string.IsNullOrEmpty(x.SupplierGstin)))
                    {
                        item.ErrorMessage = "";
                        f.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        r = await f.SearchTaxPayer();
                        if (r.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) item.SupplierGstinTradeName = r?.RespObj?.TradeName ?? ""; else item.SupplierGstinTradeName = r?.RespObj?.BusinessLegalName ?? "";
                            EvviTo.Core.SharedModel.GSTINMasterList m = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (m == null)
                            {
                                EvviTo.Core.SharedModel.GSTINMasterList g = new EvviTo.Core.SharedModel.GSTINMasterList();
                                g.TPClientId = TaxPayerID;
                                // Here the stored GSTIN is trimmed and upper-cased, matching the
                                // form used for the search.
                                g.GSTIN = item.SupplierGstin.Trim().ToUpper();
                                g.IsVerified = "Y";
                                g.Category = "Vendor";
                                g.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) g.TraderName = r?.RespObj?.TradeName ?? ""; else g.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(g);
                                SearchTaxPayerDBContext.SaveChanges();
                                g = null;
                            }
                            else
                            {
                                m.IsVerified = "Y";
                                m.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) m.TraderName = r?.RespObj?.TradeName ?? ""; else m.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = r.TxnOutcome;
                        }                        
                    }
                }

                // The CDNA pass repeats the CDN steps, including the normalised GSTIN on new
                // master records.
                ProgressPanel.progressText = "Validating CDNA GSTIN...";
                await Task.Delay(200);
                bb = Table8ADetails?.CDNA?.Count ?? 0;
                if (bb > 0)
                {
                    foreach (EvviTo.Core.Gstr9.Get8ADetails.CreditDebitNotesAmended item in Table8ADetails?.CDNA.Where(x => !string.IsNullOrEmpty(x.SupplierGstin)))
                    {
                        item.ErrorMessage = "";
                        f.SearchGSTIN = item.SupplierGstin.Trim().ToUpper();
                        r = await f.SearchTaxPayer();
                        if (r.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) item.SupplierGstinTradeName = r?.RespObj?.TradeName ?? ""; else item.SupplierGstinTradeName = r?.RespObj?.BusinessLegalName ?? "";
                            EvviTo.Core.SharedModel.GSTINMasterList m = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == item.SupplierGstin.ToUpper().Trim());
                            if (m == null)
                            {
                                EvviTo.Core.SharedModel.GSTINMasterList g = new EvviTo.Core.SharedModel.GSTINMasterList();
                                g.TPClientId = TaxPayerID;
                                // Stored trimmed and upper-cased, as in the CDN pass.
                                g.GSTIN = item.SupplierGstin.Trim().ToUpper();
                                g.IsVerified = "Y";
                                g.Category = "Vendor";
                                g.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) g.TraderName = r?.RespObj?.TradeName ?? ""; else g.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(g);
                                SearchTaxPayerDBContext.SaveChanges();
                                g = null;
                            }
                            else
                            {
                                m.IsVerified = "Y";
                                m.LegalName = r?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(r?.RespObj?.TradeName ?? "")) m.TraderName = r?.RespObj?.TradeName ?? ""; else m.TraderName = r?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(m).State = System.Data.Entity.EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.ErrorMessage = r.TxnOutcome;
                        }
                    }
                }

                // Drops the helper and the last response once all four passes have run.
                f = null;
                r = null;
            }
            catch (Exception ex)
            {
                // An exception stops all remaining rows and lists; rows already saved to the
                // master table stay saved, and the error goes to Logger.DBError together with the
                // progress panel.
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after normal completion and after a caught exception alike, so progress is
            // always switched off once work has started.
            InProgress = false;
         }
    }
}
