/*
 * Fetches a return's Table 8A details from the API and merges them into the in-memory entry for
 * the current return. It then labels supplier rows with trade names from a taxpayer master list.
 * The response carries the data either directly or as a count of JSON files, and each file is then
 * requested in turn. All merged data goes into the shared Table8ADetails field, which is the first
 * item of DataSource.DetailsOfSection8A or a new one created there. The stored database record for
 * the current return is removed and changes are saved before names are filled in.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Returns a response that starts as a failure and becomes a success only once at least one
        /// payload has been merged into Table8ADetails. Any exception is logged and the response is
        /// returned in whatever state it had reached, so IsSuccess can already be true if the
        /// failure happened during saving or name lookup.
        /// </summary>
        public async Task<TxnRespWithObj<Core.Gstr9.Get8ADetails>> GetGstr9Table8ADetailsFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // Starts as a failure with an empty outcome, so a successful call that yields no data
            // still reports failure.
            TxnRespWithObj<Core.Gstr9.Get8ADetails> allTxnResp = new TxnRespWithObj<Core.Gstr9.Get8ADetails>
            {
                IsSuccess = false,
                TxnOutcome = ""
            };
            try
            {
                ProgressPanel.progressText = "Requesting  Data...";
                // The first request passes an empty file number, and its answer tells whether data
                // arrives inline or as numbered files. Every "-20" in FY is replaced by "-", so a
                // value shaped "X-20Y" is sent as "X-Y".
                var txnResp = await GSTR9API.Gstr9Get8ADetailsAsync(ApiSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), "", LogUploadDownloadJson, "");
                if (txnResp.IsSuccess == true)
                {
                    if (txnResp.RespObj != null)
                    {
                        // Looks up the stored 8A record for the current return by Gstr9ID. If no
                        // record is found, Table8ADetails keeps whatever value the field already
                        // held before this call.
                        var gstr9Records = DatabaseContext.dbGstr9Get8ADetails.Where(x => x.Gstr9Id == Gstr9ID).FirstOrDefault();
                        if (gstr9Records != null)
                        {
                            // The removal is only staged here and reaches the database when
                            // SaveChangesAsync runs after both branches.
                            DatabaseContext.dbGstr9Get8ADetails.Remove(gstr9Records);

                            // The first existing collection entry is reused so that the download
                            // fills the item the view already holds. A new entry with DocumentId 1
                            // is created only when the collection is null or empty.
                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                                Table8ADetails = new Core.Gstr9.Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                            }
                        }


                        // Parses the inline payload into Table8ADetails. With this single payload
                        // the call is complete, and no numbered files are requested.
                        GSTR9Tools.ExtractGet8ADetailFromJSon(txnResp.RespObj, Table8ADetails);
                        allTxnResp.IsSuccess = true;
                        allTxnResp.RespObj = Table8ADetails;
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else if (txnResp.TotalNoOfJsonFiles > 0)
                    {
                        // Unlike the inline branch, the active entry is resolved here whether or
                        // not a stored record was found, so the file loop always has a target.
                        var gstr9Rec = DatabaseContext.dbGstr9Get8ADetails.Where(x => x.Gstr9Id == Gstr9ID).FirstOrDefault();
                        if (gstr9Rec != null)
                        {
                            DatabaseContext.dbGstr9Get8ADetails.Remove(gstr9Rec);
                        }

                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                                Table8ADetails = new Core.Gstr9.Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                            }
                                // Files are requested one by one, numbered 1 to
                                // TotalNoOfJsonFiles, and each one is merged into the same
                                // Table8ADetails. A file that fails or comes back empty is skipped
                                // and does not stop the loop. One good file is enough to mark the
                                // whole call successful. This loop runs once the active entry is
                                // resolved, whether or not a stored record was found.
                                for (int i = 1; i <= txnResp.TotalNoOfJsonFiles; i++)
                                {
                                    ProgressPanel.progressText = string.Format("Requesting  Data for Json file {0}...", i);
                                    // The loop counter is sent as the file number, so file 1
                                    // through TotalNoOfJsonFiles are each fetched with the same
                                    // GSTIN and converted year value.
                                    var txnResp2 = await GSTR9API.Gstr9Get8ADetailsAsync(ApiSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), i.ToString(), LogUploadDownloadJson, "");
                                    if (txnResp2.IsSuccess == true)
                                    {
                                        if (txnResp2.RespObj != null)
                                        {
                                            GSTR9Tools.ExtractGet8ADetailFromJSon(txnResp2.RespObj, Table8ADetails);
                                            allTxnResp.IsSuccess = true;
                                            allTxnResp.RespObj = Table8ADetails;
                                            allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                                        }
                                    }
                                }
                    }

                    // Runs for every successful first response, even when neither branch applied.
                    // This applies any removal staged above.
                    await DatabaseContext.SaveChangesAsync();

                    {
                        // Resolves the entry again so the name lookup below works on the
                        // collection's first item. An entry created here gets Gstr9Id but, unlike
                        // those created above, no DocumentId.
                        if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                            Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                        else
                        {
                            DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                            Table8ADetails = new Core.Gstr9.Get8ADetails();
                            Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                            DataSource.DetailsOfSection8A.Add(Table8ADetails);
                        }

                        // Only rows with a positive Id and a non-empty supplier GSTIN are looked
                        // up. Rows with an Id of zero or less keep their current trade name.
                        if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.B2B)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        // The match is limited to the current TaxPayerID and uses
                                        // the trimmed GSTIN, so stray spaces in a row do not
                                        // prevent a match. Only the first match is used.
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            // A non-empty trader name wins. Otherwise the legal
                                            // name is used, which may also be empty. If no master
                                            // record is found, the row's name is left unchanged.
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // Amended B2B rows get the same trade-name lookup as the B2B rows above.
                        if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.B2BA)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // Credit and debit note rows get the same trade-name lookup.
                        if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.CDN)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // Amended credit and debit note rows get the same trade-name lookup.
                        if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.CDNA)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A failed first request passes its outcome text back, and no stored record is
                    // removed.
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers see only the returned
                // response.
                Logger.APIError(ex, ProgressPanel);
            }
            // On the failure path this is still the starting response, or the API's outcome text,
            // with IsSuccess false.
            return allTxnResp;
        }

    }
}
