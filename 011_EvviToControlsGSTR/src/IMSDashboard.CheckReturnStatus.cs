/*
 * Polls the status of each return request in DataSourceReturnStatus whose CheckedFlag is not 1,
 * and writes the returned status code and remark back onto that request. GEN2B requests are polled
 * through GSTR2BAPI.Get2BGenStatusAsync and every other type through GetReturnSatus. A request is
 * marked checked only when a successful reply carries a status code starting with "P"; otherwise
 * it stays pending and is polled again on the next click. After polling, the handler raises its
 * completion events and saves the list, in a fixed order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{ 
    public partial class IMSDashboard : ApiUCBase
    {  
        /// <summary>
        /// Because the handler is async void, its caller cannot observe failures, so the body
        /// catches and logs every exception itself.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first, so after the run it holds only the outcome of the last non-GEN2B call
            // made during this click, or stays empty if no such call was made.
            ProgressPanel.apiLastAction = "";
            // Set before any await and reset after the catch, so the flag covers the whole run,
            // including the save.
            InProgress = true;
            try
            {
                // When the list is null, no request is polled, but the events below still fire and
                // the save still runs.
                if(DataSourceReturnStatus != null)
                {
                    // With exactly one reference ID listed, only the matching request is polled.
                    // Every other unchecked non-GEN2B request that already holds a status from an
                    // earlier poll is marked checked without a call; one never polled stays open.
                    if(lstReferenceID != null && lstReferenceID?.Count() == 1)
                    {                        
                        foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            // In the single-reference branch, GEN2B requests are polled whatever
                            // their RefID; the reference list narrows only the other request
                            // types.
                            if (RetStatus.TransTypCode == "GEN2B")
                            {
                                // The request is identified by its filing period and RefID.
                                var respObj = await GSTR2BAPI.Get2BGenStatusAsync<GenerateGgstr2BReturnStatusJson>(GstSession, GSTIN, RetStatus.FilingPeriod, RetStatus.RefID, LogUploadDownloadJson);
                                if (respObj.IsSuccess)
                                {
                                    if (respObj.RespObj != null)
                                    {
                                        if (respObj.RespObj.status_cd.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = respObj?.RespObj?.status_cd ?? "";
                                        // The remark joins the error code and message with "- ".
                                        // For example, code "E1" and message "bad" give "E1- bad".
                                        // When both are missing, the remark becomes "- ".
                                        RetStatus.Remark = string.Format("{0}- {1}", respObj?.RespObj?.err_cd ?? "",respObj?.RespObj?.err_msg ?? "");
                                    }
                                }
                                else
                                {
                                    // A failed GEN2B call resets the flag to 0, as for other
                                    // request types, so the next click polls it again.
                                    RetStatus.CheckedFlag = 0;
                                }
                            }
                            else if(RetStatus.RefID == lstReferenceID?.FirstOrDefault())
                            {
                                var TxnObj = await GetReturnSatus(GstSession, GSTIN, RetStatus);
                                // Overwritten on every non-GEN2B call, so with several pending
                                // requests only the last outcome remains visible.
                                ProgressPanel.apiLastAction = TxnObj.TxnOutcome;
                                if (TxnObj.IsSuccess)
                                {
                                    if (TxnObj.RespObj != null)
                                    {
                                        // A successful call with a null RespObj changes nothing,
                                        // and the request stays pending.
                                        if (TxnObj.RespObj.StatusCode.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = TxnObj?.RespObj?.StatusCode ?? "";
                                        RetStatus.Remark = TxnObj?.RespObj?.Remark ?? "";
                                        // Only this branch copies ProcessedCount, and it also
                                        // replaces the stored TransTypCode with the one in the
                                        // response.
                                        RetStatus.ProcessedCount = TxnObj?.RespObj?.ProcessedCount ?? "";
                                        RetStatus.TransTypCode = TxnObj?.RespObj?.TransTypCode ?? "";
                                    }
                                }
                                else
                                {
                                    RetStatus.CheckedFlag = 0;
                                }                                
                             }
                            else if (!string.IsNullOrEmpty(RetStatus.StatusCode))
                            {
                                // Polled requests other than the listed reference are marked
                                // checked, so later clicks skip them even when the reference list
                                // changes.
                                RetStatus.CheckedFlag = 1;
                            }
                        }                        
                    }
                    else
                    {
                        // With zero, or two or more, reference IDs, every pending request is
                        // polled, one awaited call at a time.
                        foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            if (RetStatus.TransTypCode == "GEN2B")
                            {
                                var respObj = await GSTR2BAPI.Get2BGenStatusAsync<GenerateGgstr2BReturnStatusJson>(GstSession, GSTIN, RetStatus.FilingPeriod, RetStatus.RefID, LogUploadDownloadJson);
                                if (respObj.IsSuccess)
                                {
                                    if (respObj.RespObj != null)
                                    {
                                        if (respObj.RespObj.status_cd.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = respObj?.RespObj?.status_cd ?? "";
                                        RetStatus.Remark = string.Format("{0}- {1}", respObj?.RespObj?.err_cd ?? "", respObj?.RespObj?.err_msg ?? "");
                                    }
                                }
                                else
                                {
                                    RetStatus.CheckedFlag = 0;
                                }
                            }
                            else
                            {
                                // Unlike the single-reference branch, this call leaves
                                // ProcessedCount and TransTypCode unchanged.
                                var TxnObj = await GetReturnSatus(GstSession, GSTIN, RetStatus);
                                ProgressPanel.apiLastAction = TxnObj.TxnOutcome;
                                if (TxnObj.IsSuccess)
                                {
                                    if (TxnObj.RespObj != null)
                                    {
                                        if (TxnObj.RespObj.StatusCode.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = TxnObj?.RespObj?.StatusCode ?? "";
                                        RetStatus.Remark = TxnObj?.RespObj?.Remark ?? "";
                                    }
                                }
                                else
                                {
                                    RetStatus.CheckedFlag = 0;
                                }
                            }
                        }
                    }
                }
                // This raises the event with this as the sender, while the two save events below
                // pass a null sender.
                CheckReturnStatusCompleted?.Invoke(this, null);                
                SaveReturnStatusDataBegin?.Invoke(null, null);                
                // The save is awaited between its begin and completed events. If it throws, the
                // completed event is skipped and the exception is logged.
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
             // This runs after both a normal finish and a logged exception, because the catch does
             // not rethrow.
             InProgress = false;
        }
    }
}
