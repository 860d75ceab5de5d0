/*
 * Handles the API session callbacks and return-filing screens for the selected taxpayer client.
 * DSC registration takes the sign type and acknowledgement field from the client's default
 * authorised person, then passes them to SharedAPI. The OTP, auth, refresh and logout handlers
 * write the session values into the shared TPInfo entity, save it through a fresh MainContext, and
 * copy the token expiry onto the matching TaxPayerList row. A per-form, month-by-month filing grid
 * is built for SelectedFY, and return preferences are saved or fetched while
 * ProgressPanelDashboard shows progress. Most handlers clear MsgStatusBar first and put any caught
 * error text back into it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using NLog;
using RestSharp;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;
using Action = System.Action;
using App = EvviTo.App;
using WinForms = System.Windows.Forms;


namespace EvviTo
{
    public partial class TaxPayerIndexViewModel: Workspace, INotifyPropertyChanged
    {

        #region <Register DSC>


        /// <summary>
        /// Finds the default authorised person for selectedClientID, which is the row with
        /// SetAsDefault true (the first one if there are several). It sends that person's SignType
        /// plus either the AadhaarNo (for "ESIGN") or the PAN to SharedAPI. The response is
        /// returned unchanged. There is no try/catch here, so a failure surfaces through the
        /// returned task to the caller.
        /// </summary>
        public async Task<TxnResp> RegisterDSCAsync(APISession ApiSession, string ReturnPeriod)
        {

            // Only set here, not cleared; the caller owns the status text after the call.
            MsgStatusBar = "Communicating with server...";

            //Reg DSC Start
            string SignType =  TPInfo.AuthPersonDetails
                    .Where(x => x.TPClientId == this.selectedClientID).Where(x => x.SetAsDefault == true)
                    .Select(x => x.SignType).FirstOrDefault();
            // If no default person exists, SignType is null. The null fails the "ESIGN" test, so
            // the PAN query runs and also yields null, and both nulls are passed on.
            string AckField = "";
            // The comparison is exact and case-sensitive, so any other spelling, such as "esign",
            // takes the PAN branch.
            if (SignType == "ESIGN")
                AckField =  TPInfo.AuthPersonDetails
                    .Where(x => x.TPClientId == this.selectedClientID).Where(x => x.SetAsDefault == true)
                    .Select(x => x.AadhaarNo).FirstOrDefault();
            else
                AckField =  TPInfo.AuthPersonDetails
                    .Where(x => x.TPClientId == this.selectedClientID).Where(x => x.SetAsDefault == true)
                    .Select(x => x.PAN).FirstOrDefault();

            // ReturnPeriod is forwarded as given; this method does no formatting of it.
            TxnResp txnResp = await SharedAPI.RegisterDSCAsync(ApiSession, ReturnPeriod,
                SignType, AckField);
            //Reg DSC End

            return txnResp;
        }

        #endregion

        #region <Cancel AuthPerson>
        /// <summary>
        /// Cancels the authorised-person form. Only when a new record was being entered is
        /// AuthPersonInfo reloaded from the database by selectedAuthPersonID, which throws away the
        /// unsaved edits. Both flags are reset in every path that does not throw. Because the
        /// method is async void, all of its work sits inside the try, so errors reach the status
        /// bar instead of the caller.
        /// </summary>
        public async void CancelAuthPersonClick()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered CancelAuthPersonClick");

                //user clicked on cancel - if user was trying to save a new auth record
                //then reload the previously selected record
                if (blnNewAuthPersonRecord)
                {
                    // A short-lived context is opened per call; the loaded entity is not tracked
                    // after the using block ends.
                    using (var db = new MainContext())
                    {
                        // FirstOrDefaultAsync yields null if the record no longer exists, so
                        // AuthPersonInfo can become null here.
                        AuthPersonInfo = await db.dbAuthorizedPersons
                                .Where(x => x.Id == selectedAuthPersonID).Select(p => p)
                                .FirstOrDefaultAsync();

                        // Raised explicitly so bindings re-read the reloaded record.
                        RaisePropertyChanged("AuthPersonInfo");
                    }
                }
                // Reset in both paths, so a later save is not treated as a new record and the form
                // goes back to read-only.
                blnNewAuthPersonRecord = false;
                AuthInfoEnabled = false;
                Logger.Debug("Exited CancelAuthPersonClick");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        #endregion

        #region <GetOtpCompleted>
        /// <summary>
        /// Completion handler for the OTP request. On success, RefOrAckNo is stored as
        /// TPInfo.AppKey and persisted; on failure, nothing is changed apart from clearing the
        /// status bar.
        /// </summary>
        public async void GetOTPCompleted(object sender, TxnRespWithRefAck txnResp)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered GetOTPCompleted");

                if (txnResp.IsSuccess)
                {

                    // TPInfo is attached to a new context and marked Modified. In Entity Framework
                    // this marks every column, so the whole row is written, not just AppKey.
                    using (var db = new MainContext())
                    {
                        //Update App Key in the taxpayerinfo table
                        TPInfo.AppKey = txnResp.RefOrAckNo;
                        db.Entry(TPInfo).State = EntityState.Modified;
                        // If the save throws, the in-memory TPInfo already holds the new AppKey
                        // while the database row does not.
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited GetOTPCompleted");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }
        #endregion

        #region <Logout Completed>

        /// <summary>
        /// Completion handler for logout. On success it blanks the token and session key and sets
        /// the expiry to default(DateTime), which is DateTime.MinValue. It then saves the row and
        /// pushes that expiry into the list row, so the list no longer shows a live token.
        /// </summary>
        public async void LogoutSessionCompleted(object sender, TxnResp txnResp)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered LogoutSessionCompleted");
                if (txnResp.IsSuccess)
                {
                    //Invalidate Authentication Tokens as we have successfully logged out from the session
                    TPInfo.AuthToken = "";
                    TPInfo.SEK = "";
                    // DateTime.MinValue acts as the "no token" value; anything reading TokenExp
                    // sees an expiry far in the past.
                    TPInfo.TokenExp = default(DateTime);
                    using (var db = new MainContext())
                    {
                        //Update TaxpayerInfo table
                        db.Entry(TPInfo).State = EntityState.Modified;
                        // The whole TPInfo row is written, because the State is set to Modified
                        // instead of individual properties.
                        await db.SaveChangesAsync();
                    }

                    //Update Taxpayer list so that Updated Token Exp Date gets reflected
                    TPListItem tl = TaxPayerList.Where(x => x.TPClientId == this.selectedClientID)
                        .FirstOrDefault();
                    // The list row may be missing for the selected client; in that case only
                    // TPInfo and the database are updated.
                    if (tl != null) tl.TokenExp = TPInfo.TokenExp;

                }
                Logger.Debug("Exited LogoutSessionCompleted");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }

        #endregion

        #region <Auth Completed>
        /// <summary>
        /// Completion handler for a fresh login. It copies AuthToken, SessionEK (stored as SEK) and
        /// TokenExp from the returned APISession into TPInfo and saves them. It then mirrors
        /// TokenExp onto the TaxPayerList row. A failed response leaves the stored tokens
        /// untouched.
        /// </summary>
        public async void GetAuthTokenCompleted(object sender, TxnRespWithObj<APISession> txnResp)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered GetAuthTokenCompleted");
                if (txnResp.IsSuccess)
                {
                    // RespObj is assumed non-null when IsSuccess is true; if it is null, the
                    // NullReferenceException ends up in the status bar.
                    var ApiSession = txnResp.RespObj;

                    //Save Authentication Tokens in the database so that they can be used later
                    TPInfo.AuthToken = ApiSession.ApiLoginDetails.AuthToken;
                    // Two names are involved: SessionEK from the API is stored in the SEK column.
                    TPInfo.SEK = ApiSession.ApiLoginDetails.SessionEK;
                    // Assigned before the save, so the list update below uses the value just
                    // persisted.
                    TPInfo.TokenExp = ApiSession.ApiLoginDetails.TokenExp;

                    using (var db = new MainContext())
                    {
                        //Update TaxpayerInfo table
                        db.Entry(TPInfo).State = EntityState.Modified;
                        // Marking the entity Modified on a new context writes all of TPInfo's
                        // columns.
                        await db.SaveChangesAsync();
                    }

                    //Update Taxpayer list so that Updated Token Exp Date gets reflected
                    TPListItem tl = TaxPayerList.Where(x => x.TPClientId == this.selectedClientID)
                        .FirstOrDefault();
                    // Without this copy, the taxpayer list would keep showing the old expiry until
                    // it is reloaded.
                    if (tl != null) tl.TokenExp = TPInfo.TokenExp;

                }
                Logger.Debug("Exited GetAuthTokenCompleted");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }

        /// <summary>
        /// Same persistence steps as GetAuthTokenCompleted, but for a token refresh; it first
        /// awaits a short delay so the rest runs as a continuation. A failed refresh leaves the
        /// previous tokens in TPInfo and the database.
        /// </summary>
        public async void RefreshAuthTokenCompleted(object sender, TxnRespWithObj<APISession> txnResp)
        {
            MsgStatusBar = "";
            try
            {
                // Yields before any work; the status bar has already been cleared.
                await Task.Delay(10);
                Logger.Debug("Entered RefreshAuthTokenCompleted");
                if (txnResp.IsSuccess)
                {
                    // Same null assumption on RespObj as in the login handler; an exception is
                    // caught below.
                    var ApiSession = txnResp.RespObj;

                    //Save Authentication Tokens in the database so that they can be used later
                    TPInfo.AuthToken = ApiSession.ApiLoginDetails.AuthToken;
                    TPInfo.SEK = ApiSession.ApiLoginDetails.SessionEK;
                    // The new expiry overwrites the old one whether it is later or earlier.
                    TPInfo.TokenExp = ApiSession.ApiLoginDetails.TokenExp;

                    using (var db = new MainContext())
                    {
                        //Update TaxpayerInfo table
                        db.Entry(TPInfo).State = EntityState.Modified;
                        // The save covers the whole TPInfo row.
                        await db.SaveChangesAsync();
                    }

                    //Update Taxpayer list so that Updated Token Exp Date gets reflected
                    TPListItem tl = TaxPayerList.Where(x => x.TPClientId == this.selectedClientID)
                        .FirstOrDefault();
                    // Skipped silently when the selected client has no row in TaxPayerList.
                    if (tl != null) tl.TokenExp = TPInfo.TokenExp;

                }
                Logger.Debug("Exited RefreshAuthTokenCompleted");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }

        #endregion

        #region <Load ReturnFiledStatus>
        /// <summary>
        /// Rebuilds ocRetFileDetails from TPInfo.ReturnFileDetails for SelectedFY, with one row per
        /// FormNo and one status/flag/detail set per month. Records for the same form are merged
        /// into the same row. If no record matches, a single placeholder GSTR-3B row is added so
        /// the grid is never empty.
        /// </summary>
        public async Task LoadReturnFiledStatus()
        {
            MsgStatusBar = "";
            try
            {
                await Task.Delay(10);
                Logger.Debug("Entered LoadReturnFiledStatus");

                // The collection below is built from TPInfo in memory; the filing records come
                // from that navigation property, not from a query run on this context.
                using (var db = new MainContext())
                {
                    // A new collection is started on each load, so rows from a previous year or
                    // client never carry over.
                    ocRetFileDetails = new ObservableCollection<RetFileList>();
                    // A null ReturnFileDetails skips the loop and leads straight to the
                    // placeholder row.
                    if (TPInfo.ReturnFileDetails != null)
                    {
                        foreach (RetFileStatus retDetail in
                            TPInfo.ReturnFileDetails.Where(x => x.FY == this.SelectedFY))
                        {
                            //Reuse the row of the same form if it is already in the list
                            bool blnNewRow = false;
                            // Matches an existing row by form name, using "" for a null record or
                            // FormNo. Two records for the same form and different months therefore
                            // fill the same row.
                            RetFileList d = this.ocRetFileDetails
                                .FirstOrDefault(x => x.Form == (retDetail?.FormNo ?? ""));
                            // A reused row is not added again; blnNewRow records whether this
                            // record created it.
                            if (d == null)
                            {
                                d = new RetFileList();
                                blnNewRow = true;
                            }
                            // Only null details are defaulted, so text already written by an
                            // earlier record for the same form is kept.
                            if (d.RetAprDetail == null)
                                d.RetAprDetail = "Return Not Filed by TaxPayer";
                            if (d.RetMayDetail == null)
                                d.RetMayDetail = "Return Not Filed by TaxPayer";
                            if (d.RetJunDetail == null)
                                d.RetJunDetail = "Return Not Filed by TaxPayer";
                            if (d.RetJulDetail == null)
                                d.RetJulDetail = "Return Not Filed by TaxPayer";
                            if (d.RetAugDetail == null)
                                d.RetAugDetail = "Return Not Filed by TaxPayer";
                            if (d.RetSepDetail == null)
                                d.RetSepDetail = "Return Not Filed by TaxPayer";
                            if (d.RetOctDetail == null)
                                d.RetOctDetail = "Return Not Filed by TaxPayer";
                            if (d.RetNovDetail == null)
                                d.RetNovDetail = "Return Not Filed by TaxPayer";
                            if (d.RetDecDetail == null)
                                d.RetDecDetail = "Return Not Filed by TaxPayer";
                            if (d.RetJanDetail == null)
                                d.RetJanDetail = "Return Not Filed by TaxPayer";
                            if (d.RetFebDetail == null)
                                d.RetFebDetail = "Return Not Filed by TaxPayer";
                            if (d.RetMarDetail == null)
                                d.RetMarDetail = "Return Not Filed by TaxPayer";

                            d.Form = retDetail?.FormNo ?? "";
                            // The period is upper-cased, so "jul-sep" and "JUL-SEP" match the same
                            // case. Multi-month periods are shown in their last month: APR-JUN
                            // under Jun, JUL-SEP and APR-SEP under Sep, OCT-DEC under Dec, and
                            // JAN-MAR, OCT-MAR and APR-MAR under Mar.
                            switch (retDetail?.RetPeriod?.ToUpper() ?? "")
                            {
                                case "APR":
                                    // The raw status is always stored. The flag and detail change
                                    // only on an exact, case-sensitive "Success" and are never
                                    // reset, so a later record with another status for the same
                                    // month leaves an earlier success flag in place.
                                    d.RetAprStatus = retDetail?.Status ?? "";
                                    if (d.RetAprStatus == "Success")
                                    {
                                        d.RetApr = true;
                                        // If RetDate has no value, .Value throws and the empty
                                        // catch swallows it. The month is then flagged as filed
                                        // but keeps its previous detail text.
                                        try
                                        {
                                            // The detail reads "Return Filed on : " plus the date
                                            // as dd-MM-yyyy, then " and Ack. No. is. " plus AckNo;
                                            // a null AckNo adds nothing.
                                            d.RetAprDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                                + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "MAY":
                                    d.RetMayStatus = retDetail?.Status ?? "";
                                    if (d.RetMayStatus == "Success")
                                    {
                                        d.RetMay = true;
                                        try
                                        {
                                            d.RetMayDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "JUN":
                                // Both a June monthly record and an April–June quarterly record
                                // write the Jun fields, so whichever comes later sets the status.
                                case "APR-JUN":
                                    d.RetJunStatus = retDetail?.Status ?? "";
                                    if (d.RetJunStatus == "Success")
                                    {
                                        d.RetJun = true;
                                        try
                                        {
                                            d.RetJunDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "JUL":
                                    d.RetJulStatus = retDetail?.Status ?? "";
                                    if (d.RetJulStatus == "Success")
                                    {
                                        d.RetJul = true;
                                        try
                                        {
                                            d.RetJulDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "AUG":
                                    d.RetAugStatus = retDetail?.Status ?? "";
                                    if (d.RetAugStatus == "Success")
                                    {
                                        d.RetAug = true;
                                        try
                                        {
                                            d.RetAugDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "SEP":
                                case "JUL-SEP":
                                // A half-year April–September record shares the Sep fields with
                                // the July–September quarter and September's monthly return.
                                case "APR-SEP":
                                    d.RetSepStatus = retDetail?.Status ?? "";
                                    if (d.RetSepStatus == "Success")
                                    {
                                        d.RetSep = true;
                                        try
                                        {
                                            d.RetSepDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "OCT":
                                    d.RetOctStatus = retDetail?.Status ?? "";
                                    if (d.RetOctStatus == "Success")
                                    {
                                        d.RetOct = true;
                                        try
                                        {
                                            d.RetOctDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "NOV":
                                    d.RetNovStatus = retDetail?.Status ?? "";
                                    if (d.RetNovStatus == "Success")
                                    {
                                        d.RetNov = true;
                                        try
                                        {
                                            d.RetNovDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "DEC":
                                // A quarterly October–December record lands in Dec.
                                case "OCT-DEC":
                                    d.RetDecStatus = retDetail?.Status ?? "";
                                    if (d.RetDecStatus == "Success")
                                    {
                                        d.RetDec = true;
                                        try
                                        {
                                            d.RetDecDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "JAN":
                                    d.RetJanStatus = retDetail?.Status ?? "";
                                    if (d.RetJanStatus == "Success")
                                    {
                                        d.RetJan = true;
                                        try
                                        {
                                            d.RetJanDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "FEB":
                                    d.RetFebStatus = retDetail?.Status ?? "";
                                    if (d.RetFebStatus == "Success")
                                    {
                                        d.RetFeb = true;
                                        try
                                        {
                                            d.RetFebDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;
                                case "MAR":
                                case "JAN-MAR":
                                case "OCT-MAR":
                                // Annual (APR-MAR) and half-year (OCT-MAR) records share the Mar
                                // fields with the January–March quarter and March's monthly
                                // return.
                                case "APR-MAR":
                                    d.RetMarStatus = retDetail?.Status ?? "";
                                    if (d.RetMarStatus == "Success")
                                    {
                                        d.RetMar = true;
                                        try
                                        {
                                            d.RetMarDetail = "Return Filed on : " + retDetail.RetDate.Value.ToString("dd-MM-yyyy")
                                            + " and Ack. No. is. " + retDetail?.AckNo ?? "";
                                        }
                                        catch { }

                                    }
                                    break;

                                // An unrecognised period changes no month, but a new row is still
                                // added with all months marked as not filed.
                                default:
                                    break;

                            }
                            // Added only once per form, after its fields are filled.
                            if (blnNewRow)
                                this.ocRetFileDetails.Add(d);
                        }
                    }
                }

                //Nothing filed for the year - show an empty GSTR-3B row
                if (ocRetFileDetails.Count == 0)
                {
                    // Placeholder row with all twelve months shown as not filed. Unlike rows built
                    // from data, it also has FY set to SelectedFY.
                    RetFileList emptyRow = new RetFileList();
                    if (emptyRow.RetAprDetail == null)
                        emptyRow.RetAprDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetMayDetail == null)
                        emptyRow.RetMayDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetJunDetail == null)
                        emptyRow.RetJunDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetJulDetail == null)
                        emptyRow.RetJulDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetAugDetail == null)
                        emptyRow.RetAugDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetSepDetail == null)
                        emptyRow.RetSepDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetOctDetail == null)
                        emptyRow.RetOctDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetNovDetail == null)
                        emptyRow.RetNovDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetDecDetail == null)
                        emptyRow.RetDecDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetJanDetail == null)
                        emptyRow.RetJanDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetFebDetail == null)
                        emptyRow.RetFebDetail = "Return Not Filed by TaxPayer";
                    if (emptyRow.RetMarDetail == null)
                        emptyRow.RetMarDetail = "Return Not Filed by TaxPayer";
                    // The placeholder is always labelled GSTR-3B, whatever forms the taxpayer
                    // actually files.
                    emptyRow.Form = "GSTR-3B";
                    emptyRow.FY = this.SelectedFY;
                    this.ocRetFileDetails.Add(emptyRow);
                }

                // Raised after the collection is fully built so the grid rebinds to the new
                // instance.
                RaisePropertyChanged("ocRetFileDetails");

                Logger.Debug("Exited LoadReturnFiledStatus");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }

        /// <summary>
        /// The body only awaits a short delay; it reads and changes no state.
        /// </summary>
        public async void SavePreferenceFYSelectionChanged(object sender)
        {
            await Task.Delay(10);
        }

        #endregion

        #region <Save and Get Preference>

        //Widget Save Taxpayer Preference
        public async void SetReturnPreference()
        {
            // Saves the return preference for the current taxpayer. It resets the dashboard panel,
            // builds the JSON request and sends it through SharedAPI, then shows the outcome.
            // inProgress is cleared after the try/catch, so the panel stops in both the success
            // and error paths.
            try
            {
                ProgressPanelDashboard.apiLastAction = "";
                ProgressPanelDashboard.dbLastAction = "";
                ProgressPanelDashboard.inProgress = true;

                // The short delays give the UI a chance to render the progress state between
                // steps.
                await Task.Delay(20);

                // Replaces the shared tpSession field with a session for TPInfo's client.
                tpSession = new TPSession(TPInfo.TPClientId);
                var saveJsonData = new EvviTo.JsonModels.SavePreferenceJson();
                // Every "-20" is replaced by "-", so a year written as YYYY-20YY becomes YYYY-YY.
                // Any other format passes through unchanged.
                saveJsonData.fy = this.SavePreferenceFY.Replace("-20", "-");
                saveJsonData.gstin = TPInfo.GSTIN.Trim();

                // Only the first character of the preference text is sent. When it is null or
                // empty, the preference field is left at the JSON model's default.
                if (!string.IsNullOrEmpty(this.ReturnPreference))
                {
                    saveJsonData.preference = ReturnPreference.Substring(0, 1);
                }
                saveJsonData.quarter = this.SavePreferenceQuarter;


                // The response is not checked for success here; its outcome text is only shown on
                // the panel.
                TxnResp txnResp = await SharedAPI.SavePreferenceAsync(tpSession, saveJsonData);

                ProgressPanelDashboard.apiLastAction = txnResp.TxnOutcome;

                await Task.Delay(20);

                ProgressPanelDashboard.progressText = "";

                await Task.Delay(20);
            }
            catch (Exception exp)
            {
                // Errors are logged against the dashboard panel, and the method carries on to
                // clear inProgress.
                Logger.DBError(exp, ProgressPanelDashboard);
            }
            ProgressPanelDashboard.inProgress = false;
        }

        /// <summary>
        /// Fetches the preference history for the GetPreferenceFY year through the public API and
        /// shows it in TPPreferenceHistory. If public API access is disabled for the session, no
        /// call is made and the session's message becomes the outcome.
        /// </summary>
        public async void GetReturnPreference()
        {
            try
            {
                ProgressPanelDashboard.progressText = "";
                ProgressPanelDashboard.apiLastAction = "";
                ProgressPanelDashboard.dbLastAction = "";
                ProgressPanelDashboard.inProgress = true;

                await Task.Delay(20);

                tpSession = new TPSession(this.TPInfo.TPClientId);

                ProgressPanelDashboard.progressText = "Requesting Get Preference from GSTN...";
                await Task.Delay(20);

                // Pre-created so the disabled branch has a response object to fill with a failure.
                TxnRespWithObj<EvviTo.JsonModels.GetPreferenceJson> txnResp = new TxnRespWithObj<EvviTo.JsonModels.GetPreferenceJson>();

                if (tpSession.IsPublicAPIAccessEnabled)
                {
                    // The FY gets the same "-20" to "-" shortening as in the save. JSON logging is
                    // turned on only when AppSetting exists and enables it.
                    txnResp = await PublicAPI.GetPreferenceAsync(tpSession,
                                  this.TPInfo.GSTIN.Trim(),
                                  this.GetPreferenceFY.Replace("-20", "-"),
                                  App.AppSetting?.LogUploadDownloadJson ?? false);
                }
                else
                {
                    txnResp.IsSuccess = false;
                    // PublicAPIMsg supplies the text the panel shows when access is disabled.
                    txnResp.TxnOutcome = tpSession.PublicAPIMsg;
                }

                ProgressPanelDashboard.apiLastAction = txnResp.TxnOutcome;


                ProgressPanelDashboard.progressText = "";
                await Task.Delay(20);

                // The history is replaced only on success with a non-null response list; otherwise
                // the previous history stays on screen.
                if (txnResp.IsSuccess && txnResp.RespObj != null && txnResp.RespObj.response != null)
                {
                    this.TPPreferenceHistory = new ObservableCollection<EvviTo.JsonModels.GetPreferenceJson.PreferenceDtls>
                                        (txnResp.RespObj.response.ToList());
                }
                ProgressPanelDashboard.progressText = "";

                await Task.Delay(20);

            }
            catch (Exception exp)
            {
                // Caught errors are logged through ProgressPanel.
                Logger.DBError(exp, this.ProgressPanel);
            }
            // Runs after the try/catch, so the dashboard's busy state is cleared whether or not
            // the fetch failed.
            ProgressPanelDashboard.inProgress = false;
        }
        #endregion

    }

}
