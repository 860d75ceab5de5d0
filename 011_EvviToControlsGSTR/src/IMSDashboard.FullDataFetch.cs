/*
 * Downloads invoice data for one GSTIN from the portal through IMSAPI, one schedule at a time, and
 * gathers it into a single IMSModel that is returned inside a TxnRespWithObj. Each selected
 * schedule goes through the same steps: update the progress text, await GetIMSInvoicesAsync, then
 * sort the reply into a download token, a cancellation, direct data passed to the matching IMSTool
 * extractor, or a failure. In the corporate edition, token replies are also added to
 * DataSourceTokenDetails and followed by a DatabaseContext save. Per-schedule results build up in
 * local state and become one summary message at the end, unless a cancellation or an expired
 * taxpayer token returns first.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data.Entity;
using EvviTo.Core;
using EvviTo.API;
using Newtonsoft.Json;
using System.Dynamic;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Requests each schedule named in lstActionList from the portal, one after another, and
        /// merges the returned data into one IMSModel. Schedules are always tried in a fixed order
        /// (B2B, B2BA, B2B-CDNR, B2B-CDNRA, ECOM, ECOMA, IMPG, IMPGA, IMPGSEZ, IMPGSEZA), whatever
        /// order the list holds. Names are matched exactly and case-sensitively, so an unrecognised
        /// entry is ignored. A cancellation or an expired taxpayer token stops the run early.
        /// </summary>
        public async  Task<TxnRespWithObj<IMSModel>> GetIMSFullDataAsync(APISession ApiSession, string GSTIN, List<string> lstActionList)
        {
            // The result starts as successful with an empty outcome. Any schedule that fails sets
            // IsSuccess to false and appends "NAME (reason), " to TxnOutcome. Token responses also
            // append to TxnOutcome, so the text can hold both kinds of entry.
            TxnRespWithObj<IMSModel> allTxnResp = new TxnRespWithObj<IMSModel> { IsSuccess = true, TxnOutcome = "" };
            // Becomes true as soon as any one schedule succeeds, whether its data came back
            // directly or as a download token. At the end this decides between reporting a partial
            // success and a total failure.
            bool blnSuccess = false;

            // Every request, extractor call and save runs inside this try. Any exception from one
            // of them therefore becomes a failed result in the catch at the end and does not reach
            // the caller, and no later schedule is requested after it.
            try
            {
                string TokenOutcomes = "";
                // Holds the label of each schedule that succeeded, each followed by ", ", in the
                // order the blocks ran. It is read only when at least one schedule failed, to
                // build the mixed-result message. The credit and debit note blocks write labels
                // such as B2B-CDNR-CN rather than their selection names.
                string SuccessSchedule = "";
                // A single model is shared by every schedule. Each Extract call adds its
                // schedule's records into this same object, so results build up across schedules
                // instead of replacing one another.
                IMSModel dsGetIMS = new IMSModel()
                {
                    IMSType = "IN",
                    GSTIN = GSTIN,
                    FilingPeriod = "",
                    ClientId = TaxPayerID,
                    ImsDownloadDate = DateTime.Now,
                };
                #region B2B API Call
                // List.Contains compares whole strings, so an entry such as "B2B " with a trailing
                // space does not select this block. A duplicate "B2B" entry still produces only
                // one request, because each block is checked once.
                if (lstActionList.Contains("B2B"))
                {
                    // The progress text is set before the request is awaited, so the panel shows
                    // which schedule is in progress for as long as the call takes.
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    // The third argument is the schedule code sent with the request, and here it
                    // equals the selection name. The reply's IsSuccess, TxnOutcome and RespObj are
                    // read below, and for token replies so are TokenNumber and EstimatedTime.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "B2B", "", LogUploadDownloadJson, "", "");
                    // A successful outcome containing "TOKEN", in any letter case, means the
                    // portal returned a download token instead of the data. No records are
                    // extracted in that case, but the schedule still counts as successful. This
                    // check comes before the cancellation check, so a successful response
                    // mentioning a token is never treated as cancelled.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // Setting the flag here lets a run with only tokens count as successful at
                        // the end. For example, if B2B returns a token and B2BA fails, the method
                        // returns IsSuccess true with a mixed message.
                        blnSuccess = true;
                        TokenOutcomes += "\nB2B :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B, ";
                        // For an outcome "X" and token 42 this appends "B2B (X) TokenNo=42, ".
                        // Token entries stay in TxnOutcome, so if some other schedule fails they
                        // become part of strOutcome and are listed after "Download Failed for
                        // Schedules:" in the mixed message.
                        allTxnResp.TxnOutcome += string.Format("B2B ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        // Only the corporate edition keeps download tokens. In other editions the
                        // token number appears only in the outcome text.
                        if (IsCorporateVersion)
                        {
                            // The collection is created on first use, so the first token of the
                            // session, in whichever schedule it appears, never hits a null
                            // collection.
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            // Each token becomes one IMSDownloadTokenDetail row with the same
                            // GSTIN, IMSType "IN", empty FilingPeriod and TaxPayerID as the model
                            // built above. It also carries this reply's token number and estimated
                            // time, with the current time as TokenDate.
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            // None of the fields set on the row names the schedule, so rows from
                            // different schedules differ only in token number, estimated time and
                            // TokenDate.
                            objview.TokenNo = txnResp.TokenNumber;
                            // Adding to an ObservableCollection raises its collection-changed
                            // notification, so any view bound to DataSourceTokenDetails picks up
                            // the new row at once.
                            DataSourceTokenDetails.Add(objview);
                            // Changes are saved after each token rather than once at the end. An
                            // early return in a later schedule therefore does not skip saving this
                            // one.
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        // A cancellation replaces everything gathered so far with the cancellation
                        // message and returns at once. Later schedules are not requested, and
                        // RespObj is left unset, so data already extracted is not returned.
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            // blnSuccess is ignored on this path, so the caller gets IsSuccess
                            // false even when earlier schedules succeeded. Token rows that earlier
                            // schedules added to DataSourceTokenDetails stay there. The check
                            // trims leading and trailing spaces but is case-sensitive.
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        // The call succeeded without a token, so the data came back directly. A
                        // null RespObj still counts as success; it just adds no records.
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // The extractor is given the raw reply and the shared dsGetIMS as
                                // its target. It runs before the B2B label is appended, so if it
                                // throws, B2B is not listed as successful and the catch ends the
                                // whole run.
                                IMSTool.ExtractB2BFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2B, ";
                        }
                        else
                        {
                            // A failure does not stop the run. The remaining schedules are still
                            // requested, and this failure is listed in the final message.
                            allTxnResp.IsSuccess = false;
                            // For example, a B2B failure with outcome "Timeout" appends "B2B
                            // (Timeout), ". Only the last ", " is trimmed in the summary, so
                            // entries keep their separators between them.
                            allTxnResp.TxnOutcome += string.Format("B2B ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    // This check runs after both branches. An expired session ends the run even
                    // after a result was recorded, because every later call would fail the same
                    // way. The return skips the final summary, so TxnOutcome keeps its raw "NAME
                    // (reason), " form and RespObj stays unset.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        // The phrase is matched case-sensitively, unlike the upper-cased TOKEN
                        // test above. A successful reply whose outcome held this phrase would also
                        // contain TOKEN, so it would first be recorded as a token and then still
                        // end the run here.
                        return allTxnResp;
                    }
                }
                #endregion

                #region B2BA API Call
                // B2BA repeats the B2B steps with its own request code, label and extractor.
                // Nothing else in the block differs.
                if (lstActionList.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    // This request starts only after the B2B block has finished, including any
                    // token save, because every call is awaited in turn. No two schedules are ever
                    // in progress at the same time.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "B2BA", "", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2BA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";
                        // When both B2B and B2BA return tokens, their entries follow each other in
                        // TxnOutcome, for example "B2B (X) TokenNo=1, B2BA (Y) TokenNo=2, ".
                        allTxnResp.TxnOutcome += string.Format("B2BA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            // As in every token branch, the save is awaited before the next
                            // schedule is requested, so a slow save holds up the remaining
                            // downloads.
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractB2BAFromJSon writes into the same shared model, so its
                                // records sit beside any B2B records already added above.
                                IMSTool.ExtractB2BAFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2BA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // Blocks run in source order, so a B2BA failure is always listed after
                            // any B2B entry, whatever order lstActionList holds.
                            allTxnResp.TxnOutcome += string.Format("B2BA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region B2B-CDNR API Call
                // Only the combined name "B2B-CDNR" selects this block. The labels written to the
                // result are B2B-CDNR-CN and B2B-CDNR-DN, so the final messages report the two
                // halves separately.
                if (lstActionList.Contains("B2B-CDNR"))
                {
                    // This text covers only the credit-note request. It is replaced just before
                    // the DN request below.
                    ProgressPanel.progressText = "Requesting B2B - Credit Notes Data...";
                    // This one selection makes two requests, credit notes ("CN") and then debit
                    // notes ("DN"). Each request has its own cancellation and expiry checks, so an
                    // expiry on CN stops the run before DN is requested.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "CN", "", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\\B2B-CDNR-CN :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B-CDNR-CN, ";
                        // The label written here is B2B-CDNR-CN, not the request code "CN", so a
                        // token on the credit-note half reads for example "B2B-CDNR-CN (X)
                        // TokenNo=7, ".
                        allTxnResp.TxnOutcome += string.Format("B2B-CDNR-CN ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // Credit-note records go through ExtractB2BCNFromJSon into the
                                // shared model, ahead of any debit-note records added later in
                                // this block.
                                IMSTool.ExtractB2BCNFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2B-CDNR-CN, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // A CN failure is recorded and the DN request below still runs, so one
                            // half can succeed while the other fails. Each half is then listed
                            // under its own label in the final message.
                            allTxnResp.TxnOutcome += string.Format("B2B-CDNR-CN ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    // This check must come before txnResp is reused for the DN request below,
                    // otherwise an expiry on CN would be overwritten and missed.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }

                    ProgressPanel.progressText = "Requesting B2B - Debit Notes Data...";
                    // The same txnResp variable is reused, so from here on only the DN outcome is
                    // visible.
                    txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "DN","", LogUploadDownloadJson, "", "");
                    // The DN reply goes through the same four-way decision as CN and does not
                    // depend on the CN result. A CN token does not stop DN from returning data
                    // directly, and the reverse also holds.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\\B2B-CDNR-DN :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B-CDNR-DN, ";
                        allTxnResp.TxnOutcome += string.Format("B2B-CDNR-DN ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractB2BDNFromJSon adds debit-note records to the same
                                // dsGetIMS that already holds any CN records from above.
                                IMSTool.ExtractB2BDNFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2B-CDNR-DN, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("B2B-CDNR-DN ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        // Returning here skips the CDNRA and later blocks even though both halves
                        // of B2B-CDNR have already been handled.
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region B2B-CDNRA API Call
                // Like B2B-CDNR, this selection makes two requests, amended credit notes ("CNA")
                // and then amended debit notes ("DNA"), each checked separately.
                if (lstActionList.Contains("B2B-CDNRA"))
                {
                    ProgressPanel.progressText = "Requesting B2B - Credit Notes Amendment  Data...";
                    // CNA is requested first and DNA second. Their labels, B2B-CDNR-CNA and
                    // B2B-CDNR-DNA, keep the B2B-CDNR prefix even though this block is selected by
                    // "B2B-CDNRA".
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "CNA","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\\B2B-CDNR-CNA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B-CDNR-CNA, ";
                        // An amended credit-note token is reported as for example "B2B-CDNR-CNA
                        // (X) TokenNo=9, ", and the row added below does not say that it came from
                        // CNA.
                        allTxnResp.TxnOutcome += string.Format("B2B-CDNR-CNA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // Amended credit-note records are passed to ExtractB2BCNAFromJSon
                                // with the shared model, so they build up alongside the B2B-CDNR
                                // records.
                                IMSTool.ExtractB2BCNAFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2B-CDNR-CNA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // As in the CN and DN pair, a CNA failure does not prevent the DNA
                            // request that follows.
                            allTxnResp.TxnOutcome += string.Format("B2B-CDNR-CNA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    // This must be checked before txnResp is overwritten by the DNA request.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }

                    ProgressPanel.progressText = "Requesting B2B - Debit Notes Amendment Data...";
                    // txnResp is reassigned, so the expiry and cancellation checks below see only
                    // the DNA reply.
                    txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "DNA","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\\B2B-CDNR-DNA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B-CDNR-DNA, ";
                        allTxnResp.TxnOutcome += string.Format("B2B-CDNR-DNA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            // A cancellation on DNA also discards a CNA result gathered just
                            // above, because the whole message is replaced and RespObj is never
                            // set.
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractB2BDNAFromJSon adds amended debit-note records to the
                                // same model as every earlier extractor.
                                IMSTool.ExtractB2BDNAFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "B2B-CDNR-DNA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("B2B-CDNR-DNA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region ECOM API Call
                // ECOM and the schedules after it follow the same pattern as B2B: token,
                // cancellation, direct data or failure, then the expiry check.
                if (lstActionList.Contains("ECOM"))
                {
                    ProgressPanel.progressText = "Requesting ECOM Data...";
                    // ECOM uses the selection name both as the request code and as the label in
                    // TxnOutcome and SuccessSchedule.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "ECOM", "", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nECOM :" + txnResp.TxnOutcome;
                        SuccessSchedule += "ECOM, ";
                        // An ECOM token entry is appended after any B2B-family entries, for
                        // example "B2B (X) TokenNo=1, ECOM (Y) TokenNo=5, ".
                        allTxnResp.TxnOutcome += string.Format("ECOM ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractEcomFromJSon receives the reply and the shared model. If
                                // it throws, the catch replaces all outcome text gathered so far
                                // with the exception message.
                                IMSTool.ExtractEcomFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "ECOM, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // An ECOM failure leaves IsSuccess false for the rest of the run, and
                            // a later success can only restore it in the final summary through
                            // blnSuccess.
                            allTxnResp.TxnOutcome += string.Format("ECOM ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region ECOMA API Call
                if (lstActionList.Contains("ECOMA"))
                {
                    ProgressPanel.progressText = "Requesting ECOMA Data...";
                    // ECOMA is requested only after the ECOM block has finished, whether or not
                    // ECOM itself was selected.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "ECOMA","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nECOMA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "ECOMA, ";
                        allTxnResp.TxnOutcome += string.Format("ECOMA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractEcomaFromJSon writes into the same dsGetIMS, so ECOM and
                                // ECOMA records are returned together in one model.
                                IMSTool.ExtractEcomaFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "ECOMA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // For example, ECOMA failing with outcome "Timeout" appends "ECOMA
                            // (Timeout), " after any earlier entries.
                            allTxnResp.TxnOutcome += string.Format("ECOMA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region IMPG API Call
                if (lstActionList.Contains("IMPG"))
                {
                    ProgressPanel.progressText = "Requesting IMPG Data...";
                    // IMPG uses the selection name as both the request code and the label, like
                    // ECOM.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "IMPG","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nIMPG :" + txnResp.TxnOutcome;
                        SuccessSchedule += "IMPG, ";
                        allTxnResp.TxnOutcome += string.Format("IMPG ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractIMPGFromJSon adds IMPG records to the shared model, which
                                // by now may hold records from every earlier selected schedule.
                                IMSTool.ExtractIMPGFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "IMPG, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("IMPG ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region IMPGA API Call
                if (lstActionList.Contains("IMPGA"))
                {
                    ProgressPanel.progressText = "Requesting IMPGA Data...";
                    // IMPGA follows the IMPG steps with its own code, label and extractor.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "IMPGA","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nIMPGA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "IMPGA, ";
                        allTxnResp.TxnOutcome += string.Format("IMPGA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractIMPGAFromJSon receives the same dsGetIMS as the IMPG
                                // extractor above.
                                IMSTool.ExtractIMPGAFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "IMPGA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // An IMPGA failure is recorded after any IMPG entry, and the run
                            // continues with IMPGSEZ if that is selected.
                            allTxnResp.TxnOutcome += string.Format("IMPGA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }

                }
                #endregion

                #region IMPGSEZ API Call
                if (lstActionList.Contains("IMPGSEZ"))
                {
                    ProgressPanel.progressText = "Requesting IMPGSEZ Data...";
                    // IMPGSEZ is requested and labelled under its selection name, like the other
                    // single-request schedules.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "IMPGSEZ","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nIMPGSEZ :" + txnResp.TxnOutcome;
                        SuccessSchedule += "IMPGSEZ, ";
                        allTxnResp.TxnOutcome += string.Format("IMPGSEZ ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractIMPGSezFromJSon adds its records to the shared model in
                                // the same way as the other extractors.
                                IMSTool.ExtractIMPGSezFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "IMPGSEZ, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("IMPGSEZ ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                    
                }
                #endregion

                #region IMPGSEZA API Call
                if (lstActionList.Contains("IMPGSEZA"))
                {
                    ProgressPanel.progressText = "Requesting IMPGSEZA Data...";
                    // IMPGSEZA is the last schedule tried, so any success or failure here is the
                    // final entry before the summary.
                    var txnResp = await IMSAPI.GetIMSInvoicesAsync(ApiSession, GSTIN, "IMPGSEZA","", LogUploadDownloadJson, "", "");
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nIMPGSEZA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "IMPGSEZA, ";
                        allTxnResp.TxnOutcome += string.Format("IMPGSEZA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<IMSModel.IMSDownloadTokenDetail>();
                            }
                            IMSModel.IMSDownloadTokenDetail objview = new IMSModel.IMSDownloadTokenDetail();
                            objview.ClientId = TaxPayerID;
                            objview.EstimatedTime = txnResp.EstimatedTime;
                            objview.FilingPeriod = "";
                            objview.IMSType = "IN";
                            objview.GSTIN = GSTIN;
                            objview.TokenDate = DateTime.Now;
                            objview.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(objview);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // ExtractIMPGSezaFromJSon is the last extractor to write into
                                // dsGetIMS before the model is attached to the result.
                                IMSTool.ExtractIMPGSezaFromJSon(txnResp.RespObj, dsGetIMS);
                            }
                            SuccessSchedule += "IMPGSEZA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("IMPGSEZA ({0}), ", txnResp.TxnOutcome);
                        }
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        // Even though no request remains, an expiry here still returns early, so
                        // the summary below is skipped and TxnOutcome keeps its raw entries.
                        return allTxnResp;
                    }
                    
                }
                #endregion

                // The merged model is attached only on this path. Every early return above leaves
                // RespObj unset.
                allTxnResp.RespObj = dsGetIMS;
                // This is true only when no requested schedule failed. It is also true when
                // lstActionList matched no schedule at all; in that case the empty model is
                // returned with the success message.
                if (allTxnResp.IsSuccess == true)
                {
                    // Any token entries gathered in TxnOutcome are overwritten here. On full
                    // success the caller sees neither the token numbers nor which schedules
                    // returned tokens, although in the corporate edition the rows remain in
                    // DataSourceTokenDetails.
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    // IsSuccess is false here only because a failure branch ran, and every failure
                    // branch appended an entry ending in ", ". The text is therefore at least two
                    // characters long and ends in ", ", so the trim below cannot go out of range.
                    string strOutcome = allTxnResp.TxnOutcome;
                    // Drops the trailing ", " left by the last appended entry. For example, "B2B
                    // (ok) TokenNo=12, ECOM (err), " becomes "B2B (ok) TokenNo=12, ECOM (err)".
                    strOutcome = strOutcome.Substring(0, strOutcome.Length - 2);
                    if (blnSuccess)
                    {
                        // If at least one schedule succeeded, the overall result is reported as
                        // successful even though others failed. Callers must read TxnOutcome to
                        // see which schedules failed.
                        allTxnResp.IsSuccess = true;
                        // Every line that sets blnSuccess also appends to SuccessSchedule, so this
                        // is non-empty whenever blnSuccess is true. Its trailing ", " is cut in
                        // the same way, e.g. "B2B, ECOM, " becomes "B2B, ECOM".
                        if (SuccessSchedule.Length > 0)
                        {
                            // Example: B2B returns data and ECOM fails with "Timeout".
                            // SuccessSchedule is "B2B, " and strOutcome is "ECOM (Timeout)", which
                            // gives "Download Successful for B2B and Download Failed for
                            // Schedules: ECOM (Timeout). Check the Activity Logs". Token entries
                            // in TxnOutcome also end up in that failed list, because strOutcome
                            // holds all the accumulated text.
                            allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + strOutcome + ". Check the Activity Logs";
                        }
                    }
                    else
                    {
                        // No schedule succeeded, so IsSuccess stays false and only the list of
                        // failures is reported.
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + strOutcome;
                    }
                }

            }
            catch (Exception exp)
            {
                // The exception is logged and not rethrown. The result is marked as failed with
                // the exception message as its outcome, and RespObj may be left unset.
                Logger.DBError(exp, ProgressPanel);
                // Any exception thrown partway through, from a request, an extractor or a save,
                // lands here. Token rows already added and records already extracted into dsGetIMS
                // stay where they were put.
                allTxnResp.IsSuccess = false;
                // Only the exception message is kept, so entries for schedules that ran before the
                // exception no longer appear in TxnOutcome.
                allTxnResp.TxnOutcome = exp.Message;
            }

            // Reached after a normal run or after the catch. Every early return above leaves the
            // method before this line with RespObj unset.
            return allTxnResp;
        }
    }
}
