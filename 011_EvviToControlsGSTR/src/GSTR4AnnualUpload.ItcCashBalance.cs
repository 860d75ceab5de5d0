using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Wraps the ledger call with the current record's Gstr4AnnualId and GSTIN, as the other
        /// returns' screens do. On failure RespObj stays null and the API's outcome text is passed
        /// through.
        /// </summary>
        public async Task<TxnRespWithObj<GSTR4Annual.ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            var ITCCashBalanceData = new TxnRespWithObj<GSTR4Annual.ItcCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            var dataITCCashBalance = new GSTR4Annual.ItcCashBalanceDetails();
            dataITCCashBalance.Gstr4AnnualId = DataSource.Gstr4AnnualId;
            dataITCCashBalance.GSTIN = DataSource.GSTIN;

            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                GSTR4AnnualTool.ExtractCashItcBalanceDetail(txnResp.RespObj, dataITCCashBalance);
                ITCCashBalanceData.TxnOutcome = "Get / Download Cash  Balance Details Data.";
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
