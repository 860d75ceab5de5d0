/*
 * Downloads a full GSTR-2B return for one GSTIN and return period through GSTR2BAPI and condenses
 * it into a Gstr2B summary object for the control. GetGstr2BFullDataAsync makes a first request.
 * When that response reports a positive file count but no inline document data, it requests each
 * numbered file in turn and appends every page's accepted, ITC-reversal and rejected documents
 * onto the first response. It then picks a summary extractor by the control's FY and Month
 * members. The first request is recorded through LogAPICallingLog into DsAPICallingLog, progress
 * text is written to ProgressPanel before each call, and failures come back in the returned
 * TxnRespWithObj instead of being thrown.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// Returns a result whose IsSuccess starts true and is cleared by any failed request or
        /// caught exception. RespObj is the Gstr2B carrying FilingPeriod, GSTIN and ClientId plus
        /// whatever the chosen extractor fills in. It is left unassigned when the first outcome
        /// starts with "Cancelled" or when an exception is thrown before the end of the outer try
        /// block.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr2B>> GetGstr2BFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // TxnOutcome starts empty so the failure branch further down can append with += and
            // end up holding just the first call's outcome.
            TxnRespWithObj<Gstr2B> AllTxnResp = new TxnRespWithObj<Gstr2B> { IsSuccess = true, TxnOutcome = "" };
            try
            {

                // The summary object is created before any request, so every path that reaches the
                // final assignment can return at least its identity fields.
                Gstr2B dsGetGstr2B = new Gstr2B();
                dsGetGstr2B.FilingPeriod = ReturnPeriod;
                dsGetGstr2B.GSTIN = GSTIN;
                // ClientId comes from the control's TaxPayerID member, not from the method's
                // arguments.
                dsGetGstr2B.ClientId = TaxPayerID;
                // FromDate stays empty for the first request and for every page request.
                string FromDate = "";
                ProgressPanel.progressText = "Requesting GSTR-2B Data...";
                // The empty fourth argument requests the return without a file number; the page
                // requests below pass "1", "2" and so on in that same position.
                TxnRespWithObj<GSTR2BJson> txnResp = await GSTR2BAPI.GetAllDetails(ApiSession, "Get GSTR-2B Data", GSTIN, ReturnPeriod, "", LogUploadDownloadJson, FromDate);
                // Logging is wrapped so a failure while building the log entry cannot abort the
                // download; only this first request is logged, page requests are not.
                try
                {
                    LogAPICallingLog(txnResp, "Get GSTR-2B");
                }
                catch { }
                // A successful response whose outcome contains "TOKEN" in any letter case skips
                // both merging and summary extraction: the result stays successful with an empty
                // outcome, and RespObj holds only the identity fields set above.
                if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                {
                    string UserName = txnResp.TxnOutcome;
                }
                else if (txnResp.IsSuccess)
                {

                    // An exception while fetching or merging pages marks the result as failed. The
                    // summary below is then built from whatever was merged before the failure.
                    try
                    {
                        // Paging happens only when the first response has no docdata but a
                        // positive file count fc; a response with inline docdata, or with fc of
                        // zero, is summarised as it stands. For example, fc = 3 triggers three
                        // more requests for files 1, 2 and 3.
                        if (txnResp.RespObj != null && txnResp.RespObj.data != null && txnResp.RespObj.data.docdata == null && txnResp.RespObj.data.fc > 0)
                        {
                            // The first response's docdata is rebuilt with empty lists for the ten
                            // plain categories, so every page has a target to append to; itcrev
                            // and data.docRejdata are left for the page loop to create on demand.
                            txnResp.RespObj.data.docdata = new GSTR2BJson.Data.DocDataJson();
                            txnResp.RespObj.data.docdata.b2b = new List<GSTR2BJson.Data.DocDataJson.B2BJson>();
                            txnResp.RespObj.data.docdata.b2ba = new List<GSTR2BJson.Data.DocDataJson.B2BAJson>();
                            txnResp.RespObj.data.docdata.cdnr = new List<GSTR2BJson.Data.DocDataJson.CDNRJson>();
                            txnResp.RespObj.data.docdata.cdnra = new List<GSTR2BJson.Data.DocDataJson.CDNRAJson>();
                            txnResp.RespObj.data.docdata.impg = new List<GSTR2BJson.Data.DocDataJson.ImpgJson>();
                            txnResp.RespObj.data.docdata.impgsez = new List<GSTR2BJson.Data.DocDataJson.ImpgsezJson>();
                            txnResp.RespObj.data.docdata.isd = new List<GSTR2BJson.Data.DocDataJson.IsdJson>();
                            txnResp.RespObj.data.docdata.isda = new List<GSTR2BJson.Data.DocDataJson.IsdaJson>();
                            txnResp.RespObj.data.docdata.ecom = new List<GSTR2BJson.Data.DocDataJson.EcomDataJsosn>();
                            txnResp.RespObj.data.docdata.ecoma = new List<GSTR2BJson.Data.DocDataJson.EcomaDataJsosn>();

                            // The loop is 1-based and inclusive, matching file numbers 1 to fc. It
                            // carries on after a failed page, so when several pages fail, the
                            // outcome kept is the last one's.
                            for (int i = 1; i <= txnResp.RespObj.data.fc; i++)
                            {
                                // The page number is shown in the progress text so a long
                                // multi-file download visibly advances.
                                ProgressPanel.progressText = $"Requesting GSTR-2B Data for DocData file count {i}...";
                                TxnRespWithObj<GSTR2BJson> txnRespDocCountX = await GSTR2BAPI.GetAllDetails(ApiSession, "Get GSTR-2B Data", GSTIN, ReturnPeriod, i.ToString(), LogUploadDownloadJson, FromDate);
                                // A page that fails or has no docdata is skipped with no retry.
                                // The merged data then lacks that page's documents, and a failed
                                // page marks the result as failed with that page's outcome.
                                if (txnRespDocCountX.IsSuccess && txnRespDocCountX.RespObj != null && txnRespDocCountX.RespObj.data != null && txnRespDocCountX.RespObj.data.docdata != null)
                                {
                                    // Each page's list is appended in order, so merged lists hold
                                    // page 1's entries first, then page 2's, and so on. A null
                                    // category on a page adds nothing. No de-duplication is done,
                                    // so an entry sent on two pages appears twice.
                                    if (txnRespDocCountX.RespObj.data.docdata.b2b != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.b2b)
                                        {
                                            txnResp.RespObj.data.docdata.b2b.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.b2ba != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.b2ba)
                                        {
                                            txnResp.RespObj.data.docdata.b2ba.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.cdnr != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.cdnr)
                                        {
                                            txnResp.RespObj.data.docdata.cdnr.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.cdnra != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.cdnra)
                                        {
                                            txnResp.RespObj.data.docdata.cdnra.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.impg != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.impg)
                                        {
                                            txnResp.RespObj.data.docdata.impg.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.impgsez != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.impgsez)
                                        {
                                            txnResp.RespObj.data.docdata.impgsez.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.isd != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.isd)
                                        {
                                            txnResp.RespObj.data.docdata.isd.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.isda != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.isda)
                                        {
                                            txnResp.RespObj.data.docdata.isda.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.ecom != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.ecom)
                                        {
                                            txnResp.RespObj.data.docdata.ecom.Add(txn);
                                        }
                                    }
                                    if (txnRespDocCountX.RespObj.data.docdata.ecoma != null)
                                    {
                                        foreach (var txn in txnRespDocCountX.RespObj.data.docdata.ecoma)
                                        {
                                            txnResp.RespObj.data.docdata.ecoma.Add(txn);
                                        }
                                    }

                                    // ITC reversal entries are appended into the itcrev containers
                                    // on the first response's docdata, which gets empty containers
                                    // when it has none yet.
                                    if (txnRespDocCountX.RespObj.data.docdata.itcrev != null && txnResp.RespObj.data.docdata.itcrev == null)
                                    {
                                        // Only the four itcrev lists (b2b, b2ba, cdnr, cdnra) are
                                        // merged. The container is created on the first page that
                                        // has itcrev, and later pages reuse it.
                                        txnResp.RespObj.data.docdata.itcrev = new GSTR2BJson.Data.DocDataJson.ItcRevJson { b2b = new List<GSTR2BJson.Data.DocDataJson.B2BJson>(), b2ba = new List<GSTR2BJson.Data.DocDataJson.B2BAJson>(), cdnr = new List<GSTR2BJson.Data.DocDataJson.CDNRJson>(), cdnra = new List<GSTR2BJson.Data.DocDataJson.CDNRAJson>() };
                                    }
                                    // Entries from the page's itcrev go into the container on the
                                    // first response, never into the plain b2b or cdnr lists.
                                    if (txnRespDocCountX.RespObj.data.docdata.itcrev != null)
                                    {
                                        if (txnRespDocCountX.RespObj.data.docdata.itcrev.b2b != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docdata.itcrev.b2b)
                                            {
                                                txnResp.RespObj.data.docdata.itcrev.b2b.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docdata.itcrev.b2ba != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docdata.itcrev.b2ba)
                                            {
                                                txnResp.RespObj.data.docdata.itcrev.b2ba.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docdata.itcrev.cdnr != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docdata.itcrev.cdnr)
                                            {
                                                txnResp.RespObj.data.docdata.itcrev.cdnr.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docdata.itcrev.cdnra != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docdata.itcrev.cdnra)
                                            {
                                                txnResp.RespObj.data.docdata.itcrev.cdnra.Add(txn);
                                            }
                                        }
                                    }
                                    // Rejected documents are appended into the first response's
                                    // docRejdata object, which gets empty lists when it has none
                                    // yet. The same per-category rule applies as for accepted
                                    // documents.
                                    if (txnRespDocCountX.RespObj.data.docRejdata != null && txnResp.RespObj.data.docRejdata == null)
                                    {
                                        // The new docRejdata mirrors docdata, with ten category
                                        // lists plus an itcrev holding its own four lists, so that
                                        // every append below, including the nested itcrev ones,
                                        // has a target.
                                        txnResp.RespObj.data.docRejdata = new GSTR2BJson.Data.DocDataJson { b2b = new List<GSTR2BJson.Data.DocDataJson.B2BJson>(), b2ba = new List<GSTR2BJson.Data.DocDataJson.B2BAJson>(), cdnr = new List<GSTR2BJson.Data.DocDataJson.CDNRJson>(), cdnra = new List<GSTR2BJson.Data.DocDataJson.CDNRAJson>(), impg = new List<GSTR2BJson.Data.DocDataJson.ImpgJson>(), impgsez = new List<GSTR2BJson.Data.DocDataJson.ImpgsezJson>(), isd = new List<GSTR2BJson.Data.DocDataJson.IsdJson>(), isda = new List<GSTR2BJson.Data.DocDataJson.IsdaJson>(), ecom = new List<GSTR2BJson.Data.DocDataJson.EcomDataJsosn>(), ecoma = new List<GSTR2BJson.Data.DocDataJson.EcomaDataJsosn>(),
                                            itcrev = new GSTR2BJson.Data.DocDataJson.ItcRevJson { b2b = new List<GSTR2BJson.Data.DocDataJson.B2BJson>(), b2ba = new List<GSTR2BJson.Data.DocDataJson.B2BAJson>(), cdnr = new List<GSTR2BJson.Data.DocDataJson.CDNRJson>(), cdnra = new List<GSTR2BJson.Data.DocDataJson.CDNRAJson>() } };
                                    }
                                    // Rejected data is merged whenever the page has it,
                                    // independently of which accepted categories that page
                                    // carried.
                                    if (txnRespDocCountX.RespObj.data.docRejdata != null)
                                    {
                                        if (txnRespDocCountX.RespObj.data.docRejdata.b2b != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.b2b)
                                            {
                                                txnResp.RespObj.data.docRejdata.b2b.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.b2ba != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.b2ba)
                                            {
                                                txnResp.RespObj.data.docRejdata.b2ba.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.cdnr != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.cdnr)
                                            {
                                                txnResp.RespObj.data.docRejdata.cdnr.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.cdnra != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.cdnra)
                                            {
                                                txnResp.RespObj.data.docRejdata.cdnra.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.impg != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.impg)
                                            {
                                                txnResp.RespObj.data.docRejdata.impg.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.impgsez != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.impgsez)
                                            {
                                                txnResp.RespObj.data.docRejdata.impgsez.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.isd != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.isd)
                                            {
                                                txnResp.RespObj.data.docRejdata.isd.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.isda != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.isda)
                                            {
                                                txnResp.RespObj.data.docRejdata.isda.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.ecom != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.ecom)
                                            {
                                                txnResp.RespObj.data.docRejdata.ecom.Add(txn);
                                            }
                                        }
                                        if (txnRespDocCountX.RespObj.data.docRejdata.ecoma != null)
                                        {
                                            foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.ecoma)
                                            {
                                                txnResp.RespObj.data.docRejdata.ecoma.Add(txn);
                                            }
                                        }

                                        // Rejected ITC-reversal entries go into the itcrev that
                                        // was built together with docRejdata above.
                                        if (txnRespDocCountX.RespObj.data.docRejdata.itcrev != null)
                                        {
                                            if (txnRespDocCountX.RespObj.data.docRejdata.itcrev.b2b != null)
                                            {
                                                foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.itcrev.b2b)
                                                {
                                                    txnResp.RespObj.data.docRejdata.itcrev.b2b.Add(txn);
                                                }
                                            }
                                            if (txnRespDocCountX.RespObj.data.docRejdata.itcrev.b2ba != null)
                                            {
                                                foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.itcrev.b2ba)
                                                {
                                                    txnResp.RespObj.data.docRejdata.itcrev.b2ba.Add(txn);
                                                }
                                            }
                                            if (txnRespDocCountX.RespObj.data.docRejdata.itcrev.cdnr != null)
                                            {
                                                foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.itcrev.cdnr)
                                                {
                                                    txnResp.RespObj.data.docRejdata.itcrev.cdnr.Add(txn);
                                                }
                                            }
                                            if (txnRespDocCountX.RespObj.data.docRejdata.itcrev.cdnra != null)
                                            {
                                                foreach (var txn in txnRespDocCountX.RespObj.data.docRejdata.itcrev.cdnra)
                                                {
                                                    txnResp.RespObj.data.docRejdata.itcrev.cdnra.Add(txn);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (!txnRespDocCountX.IsSuccess)
                                {
                                    // The outcome is written onto txnResp rather than onto
                                    // AllTxnResp, because the result's TxnOutcome is copied from
                                    // txnResp after the summary is built. Documents merged from
                                    // earlier pages are kept.
                                    AllTxnResp.IsSuccess = false;
                                    txnResp.TxnOutcome = txnRespDocCountX.TxnOutcome;
                                }


                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        AllTxnResp.IsSuccess = false;
                        // The message goes onto txnResp for the same reason, so it reaches the
                        // result through that later copy.
                        txnResp.TxnOutcome = ex.Message;
                    }

                    // The first four characters of FY are read as the starting year, and Month as
                    // a two-digit month. Because && binds tighter than ||, this branch takes any
                    // year from 2025 on, or year 2024 with a month outside 04 to 09. For example,
                    // FY starting 2024 with Month "10" or "02" lands here, while Month "06" falls
                    // to the next test. An FY that is too short or not numeric throws, and the
                    // outer catch turns that into a failed result.
                    if (Convert.ToInt32(FY.Substring(0, 4)) >= 2025 || Convert.ToInt32(FY.Substring(0, 4)) == 2024 && !(Month == "04" || Month == "05" || Month == "06" || Month == "07" || Month == "08" || Month == "09"))
                    {
                        GSTR2BTools.ExtractSummaryFromJSonOct2024Onwards(txnResp.RespObj, dsGetGstr2B);


                    }
                    else if (Convert.ToInt32(FY.Substring(0, 4)) == 2023 && (Month == "01" || Month == "02" || Month == "03") || Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        // Reached for year 2024 with Month 04 to 09, or for year 2023 with Month
                        // 01 to 03, since every other period from 2024 on was taken above. For
                        // example, FY starting 2023 with Month "02" uses this extractor.
                        GSTR2BTools.ExtractSummaryFromJSonJan2024Onwards(txnResp.RespObj, dsGetGstr2B);
                    }
                    else if (Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03") || Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // Reached for year 2023 with any Month other than 01 to 03, or for year
                        // 2022 with Month 01 to 03.
                        GSTR2BTools.ExtractSummaryFromJSonJan2023Onwards(txnResp.RespObj, dsGetGstr2B);
                    }
                    else
                    {
                        // All remaining periods: any year before 2022, and year 2022 with a Month
                        // other than 01 to 03.
                        GSTR2BTools.ExtractSummaryFromJSon(txnResp.RespObj, dsGetGstr2B);

                    }
                    // The outcome copied is whichever was written last: the first response's own
                    // outcome, a failed page's outcome or a caught merge exception's message.
                    AllTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
                else
                {
                    // A first request whose trimmed outcome starts with "Cancelled" returns at
                    // once with that outcome and no Gstr2B attached.
                    if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {

                        AllTxnResp.IsSuccess = false;
                        AllTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return AllTxnResp;


                    }
                    AllTxnResp.IsSuccess = false;
                    // Any other failure appends to the empty starting outcome, so the result
                    // carries exactly the first response's outcome. The Gstr2B assigned next has
                    // no summary, only its identity fields.
                    AllTxnResp.TxnOutcome += txnResp.TxnOutcome;
                }
                AllTxnResp.RespObj = dsGetGstr2B;
            }
            catch (Exception ex)
            {
                // Exceptions outside the merge block, such as a failing extractor or an
                // unparseable FY, are logged with the progress panel and reported as a failed
                // result carrying the message. RespObj is not assigned on this path.
                Logger.APIError(ex, ProgressPanel);
                AllTxnResp.IsSuccess = false;
                AllTxnResp.TxnOutcome = ex.Message;
            }
            return AllTxnResp;
        }


        /// <summary>
        /// Builds one APICallingLog entry from a download response and appends it to
        /// DsAPICallingLog. The category and ActionRequired come first from the error code, and a
        /// successful response then overrides them with "Success". A failed response with a null or
        /// empty error code leaves both unset. Any exception is swallowed, so a failing conversion
        /// or a null collection drops the entry silently.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<GSTR2BJson> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog tmpReq = new APICallingLog();

                // Convert.ToByte maps true to 1 and false to 0.
                tmpReq.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                // RetPeriod comes from the control's FilingPeriod member, not from the return
                // period passed to the download method.
                tmpReq.RetPeriod = FilingPeriod;
                tmpReq.ScheduleName = ScheduleName;
                tmpReq.ErrorCode = txnResp.ErrorCode;
                // The status code is converted to a 16-bit integer and stored as decimal text; for
                // example, a value of 404 becomes "404". A value outside the Int16 range throws,
                // and the entry is dropped through the catch below.
                tmpReq.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();

                tmpReq.Response = txnResp.TxnOutcome;
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    // Error codes containing "GSP" or "GEN5", or exactly equal to "504", are
                    // classed as GSP-GSTN errors with a suggestion to retry; these string checks
                    // are case-sensitive.
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        tmpReq.ResponseCategory = "GSP-GSTN-Error";
                        tmpReq.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        tmpReq.ResponseCategory = "Other-Error";
                        // Every other non-empty error code, including a no-records response, is
                        // classed as Other-Error with general guidance.
                        tmpReq.ActionRequired = "For No record found make sure you have record to upload otherwise ignore. For other error check it.";
                    }

                }
                // Success is checked after the error-code branch, so it wins even when a
                // successful response also carries an error code.
                if (txnResp.IsSuccess)
                {
                    tmpReq.ResponseCategory = "Success";
                    tmpReq.ActionRequired = "No Action Required";
                }
                DsAPICallingLog.Add(tmpReq);
            }
            catch { }
        }

        /// <summary>
        /// Handles a Syncfusion RowValidated event: every validated row sets IsFormDataChanged,
        /// without comparing old and new values.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
    }
}
