/*
 * Downloads the Table 8A details of the GSTR-9 return for the current GSTIN and financial year
 * through GSTR9API, removes any stored Get8ADetails row for this return, and fills the in-memory
 * Table8ADetails entry kept in DataSource.DetailsOfSection8A. A response that carries the data
 * directly is extracted at once; a response that only reports a count of JSON parts makes the
 * method request each part in turn and merge all of them into the same entry. After the database
 * context is saved, every B2B, B2BA, CDN, CDNA, ECOM and ECOMA line with a positive Id gets a
 * financial year worked out from its GSTR-2B period, plus a supplier trade name from the taxpayer
 * master list when that context is available. The summary is then reloaded. Failures come back in
 * the returned TxnRespWithObj, and exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;
using static EvviTo.API.GSTR9API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Returns a result whose IsSuccess is true only when at least one download yielded data
        /// that was extracted into Table8ADetails. RespObj then points at that same shared entry,
        /// not at a copy.
        /// </summary>
        public async Task<TxnRespWithObj<Get8ADetails>> Gstr9Get8ADetails()
        {
            // Starts as a failure with an empty outcome. Every exit path that does not set these
            // fields returns this state unchanged, including the exception path.
            TxnRespWithObj<Get8ADetails> _txnOut = new TxnRespWithObj<Get8ADetails>();
            _txnOut.IsSuccess = false;
            _txnOut.TxnOutcome = "";

            try
            {
                // Updates the text on the shared progress panel before each network call, so the
                // user sees which request is running.
                ProgressPanel.progressText = "Requesting  Data...";
                // The financial year is shortened before it is sent, so "2023-2024" becomes
                // "2023-24". The empty file-number argument asks for the undivided response.
                TxnRespWithObjAndMultipleFileDetail<GSTR9Get8ADetailsJson> _respJson = await API.GSTR9API.Gstr9Get8ADetailsAsync(GstSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), "", LogUploadDownloadJson, "", DataSource.TokenID);

                // A failed first request skips saving, enrichment and the summary reload. Only its
                // outcome text is passed back.
                if (_respJson.IsSuccess)
                {
                    // A non-null RespObj means the whole of Table 8A arrived in this single
                    // response.
                    if (_respJson.RespObj != null)
                    {
                        // Looks up the stored Get8ADetails row for this return by Gstr9ID.
                        // FirstOrDefault picks one row when several match, and null when none do.
                        Get8ADetails checkEntryPresent = (from x in DatabaseContext.dbGstr9Get8ADetails where x.Gstr9Id == Gstr9ID select x).FirstOrDefault();
                        if (checkEntryPresent != null)
                        {
                            // Remove only marks the row for deletion. The delete is written by the
                            // SaveChangesAsync call further down, together with any other pending
                            // changes.
                            DatabaseContext.dbGstr9Get8ADetails.Remove(checkEntryPresent);

                            // Inside this branch, the entry to fill is resolved only when a stored
                            // row was found. In that case it is the first item of
                            // DetailsOfSection8A, or a new entry with DocumentId 1 that is added
                            // to a fresh collection when the list is null or empty.
                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                            {
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            }
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Get8ADetails>();
                                Table8ADetails = new Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                            }
                        }

                        // Copies the parsed JSON into whichever object Table8ADetails refers to at
                        // this point.
                        GSTR9Tools.ExtractGet8ADetailFromJSon(_respJson.RespObj, Table8ADetails);

                        _txnOut.IsSuccess = true;
                        _txnOut.RespObj = Table8ADetails;
                        // The outcome text is replaced here rather than appended to, because this
                        // branch makes only one request.
                        _txnOut.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else if (_respJson.TotalNoOfJsonFiles > 0)
                    {
                        // Seeds the outcome with the first response's text. Each part's result is
                        // appended after it, for example "msg, For File 1 - Get / Download All
                        // Schedules Successful., For File 2 - ...".
                        _txnOut.TxnOutcome = _respJson.TxnOutcome;
                        // Here the stored row is removed independently of how the entry is
                        // resolved. The entry is resolved every time in this branch, so the loop
                        // below always has a target.
                        Get8ADetails checkEntryPresent = (from x in DatabaseContext.dbGstr9Get8ADetails where x.Gstr9Id == Gstr9ID select x).FirstOrDefault();
                        if (checkEntryPresent != null)
                        {
                            DatabaseContext.dbGstr9Get8ADetails.Remove(checkEntryPresent);
                        }

                            // The first item already in DetailsOfSection8A is reused when there is
                            // one. Otherwise a new entry tied to DataSource.Gstr9Id with
                            // DocumentId 1 becomes the sole item of a new collection.
                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                            {
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            }
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Get8ADetails>();
                                Table8ADetails = new Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                            }

                                // Multi-file responses are fetched file by file, numbered from 1
                                // through TotalNoOfJsonFiles inclusive, and every file is merged
                                // into the same Table8ADetails. This loop runs once the active
                                // entry is resolved, whether or not a stored record was found.
                                for (int jsonFileNo = 1; jsonFileNo <= _respJson.TotalNoOfJsonFiles; jsonFileNo++)
                                {
                                    // Shows the part number being fetched, for example "Requesting
                                    // Data for Json file 2...".
                                    ProgressPanel.progressText = string.Format("Requesting  Data for Json file {0}...", jsonFileNo);
                                    // Same request as the first one, but with the part number as a
                                    // string. Each call is awaited before the next starts, so
                                    // parts are requested and merged strictly in order.
                                    TxnRespWithObjAndMultipleFileDetail<GSTR9Get8ADetailsJson> _respJsonMulti = await API.GSTR9API.Gstr9Get8ADetailsAsync(GstSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), jsonFileNo.ToString(), LogUploadDownloadJson, "", DataSource.TokenID);

                                    // A part whose request fails adds nothing to the outcome text
                                    // and does not stop the loop.
                                    if (_respJsonMulti.IsSuccess)
                                    {
                                        if (_respJsonMulti.RespObj != null)
                                        {
                                            // Every part is extracted into the same Table8ADetails
                                            // object, so the data from all parts is combined in
                                            // one entry.
                                            GSTR9Tools.ExtractGet8ADetailFromJSon(_respJsonMulti.RespObj, Table8ADetails);

                                            // Success is set by any one part that returns data. A
                                            // later part that comes back empty does not reset it
                                            // to false.
                                            _txnOut.IsSuccess = true;
                                            _txnOut.RespObj = Table8ADetails;
                                            _txnOut.TxnOutcome = string.Format("{0}, For File {1} - Get / Download All Schedules Successful.", _txnOut.TxnOutcome, jsonFileNo);
                                        }
                                        else
                                        {
                                            // A part that succeeds without data records its own
                                            // outcome text under its part number.
                                            _txnOut.TxnOutcome = string.Format("{0}, For File {1} - {2}.", _txnOut.TxnOutcome, jsonFileNo, _respJsonMulti.TxnOutcome);
                                        }
                                    }
                                }
                    }                    
                    // Writes the pending removal of the old row, plus any other tracked changes,
                    // on every path where the first request succeeded. That includes a response
                    // with neither data nor parts, which leaves IsSuccess false.
                    await DatabaseContext.SaveChangesAsync();

                    // Re-points Table8ADetails at the first entry of DetailsOfSection8A, so the
                    // enrichment below works on the entry the collection holds. When the
                    // collection is null or empty, a new entry tied to DataSource.Gstr9Id is
                    // created and added.
                    if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                    {
                        Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                    }
                    else
                    {
                        DataSource.DetailsOfSection8A = new ObservableCollection<Get8ADetails>();
                        Table8ADetails = new Get8ADetails();
                        Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                        DataSource.DetailsOfSection8A.Add(Table8ADetails);
                    }

                    // When SearchTaxPayerDBContext is null, this stays null and every
                    // supplier-name lookup below is skipped. The financial-year step still runs.
                    MasterContext _ctpdbContext = null;
                    if (SearchTaxPayerDBContext != null)
                    {
                        _ctpdbContext = SearchTaxPayerDBContext;
                    }
                    // The same two steps are repeated for B2B, B2BA, CDN, CDNA, ECOM and ECOMA. A
                    // null or empty list is skipped, and only lines with an Id above zero are
                    // touched.
                    if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.B2B)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Prefixes day "01" to the period and parses it as
                                        // ddMMyyyy, so "042023" becomes 1 April 2023. That date is
                                        // passed to SharedMethod.GetFYFromDocDate.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Matches the master list on this taxpayer's TaxPayerID and
                                    // the trimmed supplier GSTIN. This runs one query per line.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        // The trade name is preferred. When it is null or empty,
                                        // the legal name is used instead, and an empty string when
                                        // that is null too. A GSTIN with no master entry leaves
                                        // SupplierGstinTradeName unchanged.
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.B2BA)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Same period-to-financial-year step as for B2B, applied
                                        // to amended B2B lines. Parse failures are swallowed the
                                        // same way.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Same master-list lookup by TaxPayerID and trimmed supplier
                                    // GSTIN, here for amended B2B lines.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.CDN)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Credit and debit note lines get the same financial-year
                                        // step, for example "122023" becomes 1 December 2023.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Credit and debit note suppliers are matched with the same
                                    // TaxPayerID and trimmed-GSTIN lookup.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.CDNA)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Same financial-year step for amended credit and debit
                                        // note lines.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Same supplier-name lookup for amended credit and debit note
                                    // lines.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (Table8ADetails.ECOM != null && Table8ADetails.ECOM.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.ECOM)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Same financial-year step for ECOM lines.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Same supplier-name lookup for ECOM lines. A line with an
                                    // empty SupplierGstin is skipped.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (Table8ADetails.ECOMA != null && Table8ADetails.ECOMA.Count() > 0)
                    {
                        foreach (var item in Table8ADetails.ECOMA)
                        {
                            if (item.Id > 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                    {
                                        // Same financial-year step for ECOMA lines, the last of
                                        // the six lists.
                                        item.FYAsPer2BPeriod = SharedMethod.GetFYFromDocDate(DateTime.ParseExact(string.Format("01{0}", item.Gstr2bPrd), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }
                                catch { }

                                if (_ctpdbContext != null && !String.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // Same supplier-name lookup for ECOMA lines.
                                    var _getentry = _ctpdbContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim()).FirstOrDefault();
                                    if (_getentry != null)
                                    {
                                        if (!String.IsNullOrEmpty(_getentry?.TraderName ?? ""))
                                        {
                                            item.SupplierGstinTradeName = _getentry?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            item.SupplierGstinTradeName = _getentry?.LegalName ?? "";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs only after the first request succeeded, the changes were saved and all
                    // six lists were enriched.
                    LoadTable8ASummary();
                }
                else
                {
                    // The first request failed, so only its outcome text is returned. Nothing is
                    // removed, saved or reloaded on this path.
                    _txnOut.TxnOutcome = _respJson.TxnOutcome;
                }
            }
            catch (Exception _excep)
            {
                // Any exception is logged through the progress panel and not rethrown. The caller
                // receives _txnOut in whatever state it had reached when the exception was raised.
                Logger.APIError(_excep, ProgressPanel);
            }

            return _txnOut;
        }
    }
}
