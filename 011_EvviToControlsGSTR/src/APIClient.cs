using System;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Client of the GSTR-4 screen's composite API calls: the cash and ITC balance of the period,
    /// fetched from the ledger and mapped into a GSTR-4 balance record.
    /// </summary>
    public class APIClient : IDisposable
    {
        /// <summary>
        /// On success RespObj holds a new balance record (its Gstr4Id is left to the caller); on
        /// failure RespObj stays null and the ledger call's outcome is passed through.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr4.ITCCashBalanceDetails>> APIGetGstr4CashandItcBalanceDetails(APISession ApiSession, string ReturnPeriod)
        {
            var RetVal = new TxnRespWithObj<Gstr4.ITCCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                var balance = new Gstr4.ITCCashBalanceDetails();
                GSTR4Tools.ExtractCashItcBalanceDetail(txnResp.RespObj, balance);
                RetVal.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                RetVal.RespObj = balance;
            }
            else
            {
                RetVal.IsSuccess = false;
                RetVal.TxnOutcome = txnResp.TxnOutcome;
            }
            return RetVal;
        }

        public void Dispose()
        {
        }
    }
}
