/*
 * Fetches the cash and ITC ledger balance for one return period through the ledger API and maps it
 * into a record keyed to the current GSTR7 data source. The result comes back in a response
 * wrapper carrying either the filled record or the API's failure message, and the progress panel
 * text is updated before the remote call.
 */
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using ITCCashBalanceDetails = EvviTo.Core.GSTR7.ITCCashBalanceDetails;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        private async Task<TxnRespWithObj<ITCCashBalanceDetails>> GetCashItcBalanceDetailsDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            // The result starts as a success with an empty outcome, so only the failure branch
            // needs to change IsSuccess.
            var outVal = new TxnRespWithObj<ITCCashBalanceDetails>()
            {
                IsSuccess = true,
                TxnOutcome = ""
            };

            var dbStoreRecordObj = new ITCCashBalanceDetails();

            //Month-Year Filing Period Data
            var dataItem = new GSTR7()
            {
                FilingPeriod = ReturnPeriod,
                GSTIN = this.GSTIN,
                ClientId = this.TaxPayerID,
            };

            // The record's keys come from DataSource, so DataSource must be set before this method
            // runs.
            dbStoreRecordObj.Gstr7Id = this.DataSource.Gstr7Id;
            dbStoreRecordObj.GSTIN = this.DataSource.GSTIN;

            dataItem.ViewMode = "Download Data";

            this.ProgressPanel.progressText = $"Requesting Cash  Balance Details Data...";
            var apiRespObj = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);

            if (apiRespObj.IsSuccess)
            {
                // The extraction fills dbStoreRecordObj in place rather than returning a new
                // record.
                GSTR7Tools.ExtractCashItcBalanceDetail(apiRespObj.RespObj, dbStoreRecordObj);

                outVal.TxnOutcome = $"Get / Download Cash  Balance Details Data.";
                outVal.RespObj = dbStoreRecordObj;
            }
            else
            {
                // On failure RespObj is left unset and the API's own message is passed through
                // unchanged.
                outVal.IsSuccess = false;
                outVal.TxnOutcome = apiRespObj.TxnOutcome;
            }

            return outVal;
        }
    }
}
