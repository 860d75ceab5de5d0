/*
 * Fetches the cash and ITC ledger balance for the current filing period, stores it against the
 * loaded GSTR-3B return and refreshes the ITC balance text boxes. GetBalance drives the flow: it
 * calls the instance overload, which builds a record tagged with the return's Gstr3BId and hands
 * it to the generic static overload, which calls the ledger API and runs the extractor. On success
 * the record replaces the stored one in the database. Then the available and total ITC boxes are
 * recomputed and the return data is reloaded, with InProgress set around the work.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Runs fire-and-forget as async void, so callers cannot await it; exceptions are caught
        /// and logged here instead of propagating.
        /// </summary>
        private async void GetBalance()
        {
            try
            {
                // When Month is "00" nothing is requested or updated, and InProgress is never set.
                if (Month == "00")
                {
                    return;
                }

                InProgress = true;
                var response = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
                // On success this appended text is overwritten below with the bare outcome; on
                // failure the appended form stays.
                ProgressPanel.apiLastAction += $", GetBalance Response : {response.TxnOutcome}";
                if (response.IsSuccess)
                {
                    // Listeners are notified before the database replacement is saved.
                    GetITCCashBalanceCompleted?.Invoke(this, response);
                    ProgressPanel.apiLastAction = response.TxnOutcome;
                    if (response.RespObj != null)
                    {
                        if (DataSource.ItcCashBalDetails != null)
                        {
                            DataSource.ItcCashBalDetails.Remove(ITCCashBalance);
                        }

                        // Replaces the stored row for this return: the first row with the same
                        // Gstr3BId, if any, is removed and the new record added, both saved in one
                        // SaveChangesAsync call.
                        var data = DatabaseContext.dbGstr3BITCCashBalanceDetails.Where(x => x.Gstr3BId == DataSource.Gstr3BId).FirstOrDefault();
                        if (data != null)
                        {
                            DatabaseContext.dbGstr3BITCCashBalanceDetails.Remove(data);
                        }
                        DatabaseContext.dbGstr3BITCCashBalanceDetails.Add(response.RespObj);
                        await DatabaseContext.SaveChangesAsync();
                    }
                }

                // Available ITC shows the rounded net amount only while the return has no
                // acknowledgement number, its status mentions neither "Return Filed" nor "Submit",
                // and the amount is not negative; otherwise "0". For example, NetIGSTAmt 1234.5
                // gives "1235", and -10 gives "0". The CGST, SGST and cess blocks below follow the
                // same rule.
                if (string.IsNullOrEmpty(ReturnAckNo) && !(ReturnStatus?.Contains("Return Filed") ?? false) && !(ReturnStatus?.Contains("Submit") ?? false) && (DataSource?.NetIGSTAmt ?? 0) >= 0)
                {
                    txtAvailITCIGSTBalance.Text = Math.Round(Convert.ToDecimal((DataSource?.NetIGSTAmt ?? 0)), MidpointRounding.AwayFromZero).ToString();
                }
                else
                {
                    txtAvailITCIGSTBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(ReturnAckNo) && !(ReturnStatus?.Contains("Return Filed") ?? false) && !(ReturnStatus?.Contains("Submit") ?? false) && (DataSource?.NetCGSTAmt ?? 0) >= 0)
                {
                    txtAvailITCCGSTBalance.Text = Math.Round(Convert.ToDecimal((DataSource?.NetCGSTAmt ?? 0)), MidpointRounding.AwayFromZero).ToString();
                }
                else
                {
                    txtAvailITCCGSTBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(ReturnAckNo) && !(ReturnStatus?.Contains("Return Filed") ?? false) && !(ReturnStatus?.Contains("Submit") ?? false) && (DataSource?.NetSGSTAmt ?? 0) >= 0)
                {
                    txtAvailITCSGSTBalance.Text = Math.Round(Convert.ToDecimal((DataSource?.NetSGSTAmt ?? 0)), MidpointRounding.AwayFromZero).ToString();
                }
                else
                {
                    txtAvailITCSGSTBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(ReturnAckNo) && !(ReturnStatus?.Contains("Return Filed") ?? false) && !(ReturnStatus?.Contains("Submit") ?? false) && (DataSource?.NetInvCessAmt ?? 0) >= 0)
                {
                    txtAvailITCCessBalance.Text = Math.Round(Convert.ToDecimal((DataSource?.NetInvCessAmt ?? 0)), MidpointRounding.AwayFromZero).ToString();
                }
                else
                {
                    txtAvailITCCessBalance.Text = "0";
                }
                txtITCIGSTBalance.Text = Math.Round(Convert.ToDouble(txtLedgerIGSTITC.Text) + Convert.ToDouble(txtAvailITCIGSTBalance.Text), MidpointRounding.AwayFromZero).ToString();
                txtITCCGSTBalance.Text = Math.Round(Convert.ToDouble(txtLedgerCGSTITC.Text) + Convert.ToDouble(txtAvailITCCGSTBalance.Text), MidpointRounding.AwayFromZero).ToString();
                txtITCSGSTBalance.Text = Math.Round(Convert.ToDouble(txtLedgerSGSTITC.Text) + Convert.ToDouble(txtAvailITCSGSTBalance.Text), MidpointRounding.AwayFromZero).ToString();
                txtITCCessBalance.Text = Math.Round(Convert.ToDouble(txtLedgerCessITC.Text) + Convert.ToDouble(txtAvailITCCessBalance.Text), MidpointRounding.AwayFromZero).ToString();

                LoadGSTR3BData();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Reached after both normal completion and a caught exception, so the progress flag is
            // always cleared once set.
            InProgress = false;
        }

        /// <summary>
        /// Requests the cash and ITC balance for the filing period and maps it into a new balance
        /// record tagged with the loaded return's Gstr3BId; on failure RespObj stays null and the
        /// API's outcome text is passed through.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithObj<ITCCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            // The record is pre-tagged with the loaded return's Gstr3BId so that the extractor
            // only fills balances and the saved row links back to this return.
            return await GetItcCashBalanceDataAsync(ApiSession, ReturnPeriod, ProgressPanel, new ITCCashBalanceDetails { Gstr3BId = DataSource.Gstr3BId }, "Cash and ITC", GSTR3BTools.ExtractCashItcBalanceDetail);
        }

        /// <summary>
        /// The request and mapping above for any return's balance record (GSTR-4 annual too): the
        /// record to fill, the words naming the balances in the messages and the return's extractor.
        /// </summary>
        internal static async System.Threading.Tasks.Task<TxnRespWithObj<T>> GetItcCashBalanceDataAsync<T>(APISession ApiSession, string ReturnPeriod, ProgressControlModel ProgressPanel, T dataITCCashBalance, string balances, Action<EvviTo.JsonModels.CashITCBalanceJson, T> extract)
        {
            // Starts as success with an empty outcome; only a failed API call flips IsSuccess.
            TxnRespWithObj<T> ITCCashBalanceData = new TxnRespWithObj<T> { IsSuccess = true, TxnOutcome = "" };

            ProgressPanel.progressText = "Requesting " + balances + " Balance Details Data...";
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                // The extractor fills the passed record in place, and that same instance becomes
                // RespObj.
                extract(txnResp.RespObj, dataITCCashBalance);
                ITCCashBalanceData.TxnOutcome = "Get / Download " + balances + " Balance Details Data.";
                ITCCashBalanceData.RespObj = dataITCCashBalance;
            }
            else
            {
                ITCCashBalanceData.IsSuccess = false;
                ITCCashBalanceData.TxnOutcome = txnResp.TxnOutcome;
            }
            return ITCCashBalanceData;
        }
    }
}
